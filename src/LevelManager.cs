/*
 * Per-scene singleton that sets up a level, tracks its state and handles the level's end. Awake
 * claims Instance, subscribes to GameEvent level start and end, and caches and hides the win and
 * gold-collect UI. Start runs Init, which picks the level type from the scene name and creates the
 * level's managers, then fades in the black overlay. OnLevelStart and OnLevelEnd switch gameState
 * and keep the best run distance up to date. Gameover runs the end sequence, and the navigation
 * methods load their target scene through a "loading" scene named in Global.loadName.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System.Collections.Generic;
using System;

public class LevelManager : MonoBehaviour {
    public static LevelManager Instance { get; private set; }

    public Data_LevelData leveldata;

    /// <summary>
    /// Returns 0 when no Data_RecordLevel instance exists.
    /// </summary>
    public float runMeter {
        get {
            if (Data_RecordLevel.Instance != null) return Data_RecordLevel.Instance.runMeter;
            return 0.0f;
        }
    }

    /// <summary>
    /// Returns the larger of the current and stored best distance for the mode. For example, a run
    /// of 120 against a best of 300 gives 300. Normal levels return the current run.
    /// </summary>
    public float maxRunMeter {
        get {
            float f = runMeter;
            if (levelType == GameLevelType.Endless) {
                int t = Data_record.Instance.BestRunMeterClassic;
                return Mathf.Max(f, t);
            }
            else if (levelType == GameLevelType.TimeLimit) {
                int t = Data_record.Instance.BestRunMeterOutlast;
                return Mathf.Max(f, t);
            }
            return f;
        }
    }

    public bool IsNewRunMeter { get; private set; }

    public bool IsFinishInit { get; private set; }

    private int thisSceneID;
    private GameObject ui_collectGold;
    private GameObject ui_win;

    [HideInInspector]
    public GameObject newMissionFinish;

    private GameObject enegryUI;
    private Transform tranBlack;

    private EggManager eggManager;
    public List<string> eggGetList = new List<string>();

    // Use this for initialization
    private void Init() {
        //gamestate is used to control behaviour
        string sceneName = Application.loadedLevelName;
        // Any scene whose name contains "endless" becomes Endless. Every other scene is Normal and
        // loads level data keyed by the scene name. Init never assigns TimeLimit.
        if (sceneName.Contains("endless")) {
            levelType = GameLevelType.Endless;
        }
        else {
            levelType = GameLevelType.Normal;
            string levelName = Application.loadedLevelName;
            leveldata = Data_Util.GetLevelData(levelName);
        }

        gameState = GameState.Prepare;
        // Runs before the Endless-only spawns. Each manager is created only if none exists yet.
        CreateManageItem();

        if (levelType == GameLevelType.Endless) {
            SpawnBugCreater();
            this.gameObject.AddComponent<EndlessLuConfigSet>();
        }

        IsFinishInit = true;
    }

    private void SpawnBugCreater() {
        GameObject go = new GameObject("bug creater");
        go.AddComponent<BugCreater>();
    }

    void CreateManageItem() {
        if (Data_RecordLevel.Instance == null) Data_RecordLevel.CreateInstance();
        if (GameSpeed.Instance == null) GameSpeed.CreateInstance();
    }

    void DestroyManageItem() {
        if (Data_RecordLevel.Instance != null) Data_RecordLevel.DestroyInstance();
        if (GameSpeed.Instance != null) GameSpeed.DestroyInstance();
    }

    public int gameState { get; set; }

    /// <summary>
    /// Creates TiliManager if needed and spends one tili on every level start.
    /// </summary>
    public void OnLevelStart() {
        if (TiliManager.Instance == null) TiliManager.CreateInstance();
        gameState = GameState.Playing;
        TiliManager.Instance.CurTili--;
    }

    /// <summary>
    /// Normal levels record no distance. Any type other than Normal or Endless updates the outlast
    /// best. The value is truncated when stored: a run of 250.7 against a best of 250 saves 250 but
    /// still sets IsNewRunMeter.
    /// </summary>
    public void OnLevelEnd() {
        if (levelType == GameLevelType.Normal) {

        }
        else if (levelType == GameLevelType.Endless) {
            int bestRm = Data_record.Instance.BestRunMeterClassic;
            if (runMeter > bestRm) {
                Data_record.Instance.BestRunMeterClassic = (int)runMeter;
                IsNewRunMeter = true;
            }
            else {
                IsNewRunMeter = false;
            }
        }
        else {
            int bestRm = Data_record.Instance.BestRunMeterOutlast;
            if (runMeter > bestRm) {
                Data_record.Instance.BestRunMeterOutlast = (int)runMeter;
                IsNewRunMeter = true;
            }
            else {
                IsNewRunMeter = false;
            }
        }
        gameState = GameState.Gameover;
    }

    //使用类来判断levelindex需要初始化的问题可能更容易让人容易理解
    public int levelType { get; private set; }
    public bool isFinishBattle { get { return gameState == GameState.Gameover; } }

    public bool isStartBattle { get { return gameState == GameState.Playing; } }

    /// <summary>
    /// A duplicate destroys only this component, not its GameObject, and returns early. Its Start
    /// also exits because Instance is not this.
    /// </summary>
    void Awake() {
        if (Instance == null) {
            Instance = this;
            GameEvent.onLevelStart += OnLevelStart;
            GameEvent.onLevelEnd += OnLevelEnd;
        }
        else {
            Debug.LogError(name + "有多余一个的instance");
            Destroy(this);
            return;
        }

        eggManager = gameObject.AddComponent<EggManager>();

        thisSceneID = Application.loadedLevel;

        bool isL0 = IsL0();

        // The UI lookups below need a UIRoot in the scene.
        UIRoot root = GameObject.FindObjectOfType<UIRoot>();
        if (root == null) {
            Debug.LogError("UI Root is null");
        }
        Transform uiRoot = root.transform;

        Transform trans = GameUlti.FindChild(uiRoot, "WinGetGold");
        if (trans) {
            ui_collectGold = trans.gameObject;
        }//eif

        if (ui_collectGold != null) {
            ui_collectGold.SetActive(false);
        }
        else {
            Debug.LogError("ui_collectGold == null");
        }

        Transform winText = GameUlti.FindChild(uiRoot, "WinText");
        Transform winPanel = GameUlti.FindChild(uiRoot, "WinPanel");

        if (winText) {
            winText.gameObject.SetActive(false);
        }

        if (winPanel) {
            winPanel.gameObject.SetActive(false);
        }
        else {
            Debug.LogError("没找到WinPanel，这会导致普通关卡无法结算");
        }

        // In scene "L0" the WinText object serves as the win UI. Everywhere else WinPanel does.
        if (isL0) {
            if (winText) {
                ui_win = winText.gameObject;
            }
        }
        else {
            if (winPanel) {
                ui_win = winPanel.gameObject;
            }
            else {
                Debug.LogError("没找到WinPanel，这会导致普通关卡无法结算");
            }
        }

        // Found by absolute path. Start and LoadMyLevel drive its TweenAlpha to fade in and out.
        tranBlack = transform.Find("/UI Root/TranBlack/tranBlack");

        string ln = Application.loadedLevelName;
        //如果是Lv开头的，比如Lv0_0之类的，则我们可以进行相应的处理
        if (ln.StartsWith("L")) {
            string lvString = ln.Substring(1);
            Data_LevelData lvData = Data_Util.GetLevelData(lvString);
        }//eif
    }

    /// <summary>
    /// Only the registered instance tears down the managers and unsubscribes, so destroying a
    /// duplicate leaves the live level untouched.
    /// </summary>
    void OnDestroy() {
        if (Instance == this) {
            DestroyManageItem();
            Instance = null;
            GameEvent.onLevelStart -= OnLevelStart;
            GameEvent.onLevelEnd -= OnLevelEnd;
        }
    }

    public int curBornLvrvasNum {
        private set;
        get;
    }

    public int curGetLvrvasNum {
        private set;
        get;
    }

    void Start() {

        if (Instance != this) {
            return;
        }

        // Init runs in Start rather than Awake, so other objects' Awake calls see IsFinishInit as
        // false.
        Init();

        enegryUI = GameObject.Find("/UI Root/enegry");
        tranBlack.GetComponent<TweenAlpha>().PlayForward();

    }

    /// <summary>
    /// The order matters. OnLevelEnd runs through the GameEvent subscription and records the best
    /// distance before ProcessData, the win or fail handling (nowBlood above 0 means a win), and
    /// the UI. L0 shows the win screen after 1 second, and other levels show the gold-collect UI
    /// after 1 second through Invoke.
    /// </summary>
    public void Gameover() {
        var setMusic = FindObjectOfType<SetMusic>();
        if (setMusic == null) {
            Debug.LogError("没有找到SetMusic，无法降低音量");
        }
        else {
            setMusic.VolumeDown();
        }

        GameEvent.OnLevelEnd();

        ProcessData();

        bool successGame = GameCenter.instance.nowBlood > 0;
        if (successGame) {
            GameCenter.instance.DoSthWhenWin();
        }
        else {
            GameCenter.instance.DoSthWhenFail();
        }

        bool isL0 = IsL0();

        if (isL0) {
            ShowWin();
        }
        else {
            Action func = () => {
                Invoke("ShowSellectGold", 1);
            };//ef

            func();
        }
    }
    /// <summary>
    /// Only the first win of a Normal level unlocks content. FinishCount going from 0 to 1 calls
    /// CheckUnlockAdd, and going from 1 to 2 does nothing.
    /// </summary>
    void ProcessData() {

        if (Instance.levelType == GameLevelType.Normal) {
            bool successGame = GameCenter.instance.nowBlood > 0;
            if (successGame) {
                //记录关卡完成情况
                if (++Instance.leveldata.FinishCount == 1) {
                    //记录新关卡解锁
                    PlayerSystem.Instance.itemSys.CheckUnlockAdd(Instance.leveldata.id);
                }//eif
            }//eif
        }
    }

    void ShowSellectGold() {
        if (ui_collectGold != null) {
            ui_collectGold.gameObject.SetActive(true);
        }
        else {
            Debug.Log("ui_collectGold is null");
        }
    }

    public void ShowWin() {
        StartCoroutine(ShowWin1());
    }

    /// <summary>
    /// WaitForSeconds follows Time.timeScale, so the delay stretches or shrinks with game speed.
    /// </summary>
    IEnumerator ShowWin1() {
        yield return new WaitForSeconds(1.0f);
        ui_win.SetActive(true);
        Debug.LogError("胜利界面：" + ui_win);
        bool isL0 = IsL0();
        if (!isL0) {

            Animation ani = ui_win.GetComponent<Animation>();
            if (ani != null) {
                ani.Play("WinAnm 1");
            }
        }
    }

    bool IsL0() {
        return Application.loadedLevelName.Equals("L0");
    }

    #region public events
    /// <summary>
    /// Resets both time scales and records the current scene so the menu can reopen it, then loads
    /// the menu through the loading scene.
    /// </summary>
    public void BackToMenu() {
        Debug.Log("返回主界面，并纪录上次打的关卡");
        GameSpeed.otherTimeScale = 1.0f;
        Time.timeScale = 1.0f;
        Global.needShowLevelModel = true;
        Global.lastBattleLevelName = Application.loadedLevelName;
        Debug.Log("上次纪录是：" + Global.lastBattleLevelName);
        StartCoroutine(LoadMyLevel("Main_level"));



    }
    /// <summary>
    /// Unlike BackToMenu, this sets needShowNextLevel and leaves Time.timeScale as it is.
    /// </summary>
    public void SelectLevelPanel() {
        Debug.Log("返回主界面，并纪录上次打的关卡");
        GameSpeed.otherTimeScale = 1.0f;
        Global.needShowNextLevel = true;
        Global.lastBattleLevelName = Application.loadedLevelName;
        Debug.Log("上次纪录是：" + Global.lastBattleLevelName);
        StartCoroutine(LoadMyLevel("Main_level"));
    }


    public void LoadNextLevel() {
        int curid = Application.loadedLevel;
        Application.LoadLevel(curid + 1);
    }

    public void LoadthisLevel() {
        StartCoroutine(LoadMyLevel(Application.loadedLevelName));
    }


    /// <summary>
    /// Starts the fade-out, waits one frame, stores the target in Global.loadName for the loading
    /// scene, then loads "loading" without waiting for the fade to end.
    /// </summary>
    IEnumerator LoadMyLevel(string LevelName) {
        tranBlack.GetComponent<TweenAlpha>().PlayReverse();
        yield return null;
        Global.loadName = LevelName;
        LoadLevelAsync("loading");
    }

    public void ShowSetUP() {
        UISetUp.GetOrCreateInstance();
    }

    /// <summary>
    /// Goes to the menu with the upgrade view requested and skips the fade.
    /// </summary>
    public void Mainmenu_Upgrade() {
        Global.needOpenUpgrade = true;
        Global.loadName = "Main_level";
        LoadLevelAsync("loading");
    }
    #endregion

    /// <summary>
    /// Returns the AsyncOperation, which the callers here ignore.
    /// </summary>
    public static AsyncOperation LoadLevelAsync(string scenename) {
        return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scenename);
    }
}
