using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test per job whose code is all in the first commit (J03, J11, J12, J15, J18, J19, J26–J34),
/// each through the game's own classes, on the few scene objects those scripts look up.
/// </summary>
public class PresentJobsTests : GameTest
{
    // ---------------------------------------------------------------- scene helpers

    /// <summary>Finds or makes the object at a path ("/UI Root/TranBlack/tranBlack") and adds the components.</summary>
    static GameObject Make(string path, params Type[] components)
    {
        GameObject go = null;
        foreach (string seg in path.Trim('/').Split('/'))
        {
            Transform t = go == null ? (GameObject.Find("/" + seg) ? GameObject.Find("/" + seg).transform : null) : go.transform.Find(seg);
            if (t == null)
            {
                var made = new GameObject(seg);
                if (go != null) made.transform.SetParent(go.transform, false);
                t = made.transform;
            }
            go = t.gameObject;
        }
        foreach (Type c in components) go.AddComponent(c);
        return go;
    }

    /// <summary>Adds a component whose inspector fields must be set before its Awake (as a scene file would).</summary>
    static T AddWith<T>(GameObject go, Action<T> fields) where T : Component
    {
        go.SetActive(false);
        T c = go.AddComponent<T>();
        fields(c);
        go.SetActive(true);
        return c;
    }

    static PlayerSystem NewPlayer()
    {
        new GameObject("PlayerSystem", typeof(PlayerSystem));
        return PlayerSystem.Instance;
    }

    static UIEventListener Listener(GameObject go)
    {
        return UIEventListener.Get(go);
    }

    GameObject meTemplate, card, winPanel;

    /// <summary>
    /// A normal level scene as the level scripts look it up: UI Root (result card, win panel, HUD nodes),
    /// /GameCenter with the hidden Me template, the camera rig, /Level/End, LevelManager; then one frame (Starts).
    /// </summary>
    void BuildLevel(string scene)
    {
        SceneManager.LoadScene(scene);
        NewPlayer();
        Make("/UI Root", typeof(UIRoot));
        Make("/UI Root/TranBlack/tranBlack", typeof(TweenAlpha));
        Make("/UI Root/UIBlood", typeof(Animation));
        Make("/UI Root/Sprit/anm", typeof(Animation));
        Make("/UI Root/Sprit/anm/Num", typeof(UILabel));
        Make("/UI Root/Spridericon/Waring", typeof(TweenPosition));
        Make("/UI Root/Spridericon/Waring/waring", typeof(TweenColor));
        Make("/UI Root/DelatDisNum", typeof(UILabel));
        Make("/UI Root/combo");
        Make("/UI Root/hit");
        Make("/UI Root/rul");
        Make("/UI Root/WinText");

        // result card (J11/J12): WinGetGold holds the gold label and the tappable mission card
        GameObject winGold = Make("/UI Root/WinGetGold");
        winGold.SetActive(false);
        Make("/UI Root/WinGetGold/gold", typeof(UILabel), typeof(AudioSource), typeof(UIShowCollectGold));
        GameObject mission = Make("/UI Root/WinGetGold/card/mission", typeof(Animation));
        GameObject fx = Make("/UI Root/WinGetGold/card/fx", typeof(ParticleSystem));
        fx.SetActive(false);
        card = Make("/UI Root/WinGetGold/card", typeof(BoxCollider2D));
        var items = new UINewMissionFIishItem[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject item = Make("/UI Root/WinGetGold/card/item" + i);
            items[i] = item.AddComponent<UINewMissionFIishItem>();
            items[i].star = Make("/UI Root/WinGetGold/card/item" + i + "/star", typeof(TweenScale));
            items[i].label_missionTip = Make("/UI Root/WinGetGold/card/item" + i + "/tip", typeof(UILabel)).GetComponent<UILabel>();
            items[i].sprite_icon = Make("/UI Root/WinGetGold/card/item" + i + "/icon", typeof(UISprite)).GetComponent<UISprite>();
        }
        var finish = card.AddComponent<UINewMissionFinish>();
        finish.items = items;
        finish.missionGO = mission;
        finish.ps_gold1 = finish.ps_gold2 = finish.ps_gold3 = finish.ps_gold4 = fx.GetComponent<ParticleSystem>();

        winPanel = Make("/UI Root/WinPanel");
        winPanel.SetActive(false);
        var panel = winPanel.AddComponent<UIWInPanel>();
        panel.label_score = Make("/UI Root/WinPanel/score", typeof(UILabel)).GetComponent<UILabel>();
        panel.label_scoreMuti = Make("/UI Root/WinPanel/muti", typeof(UILabel)).GetComponent<UILabel>();

        // GameCenter and the Me template it clones at the start of a run
        Make("/GameCenter/Music", typeof(AudioSource), typeof(SetMusic));
        Make("/GameCenter/Sprider/spEff");
        meTemplate = Make("/GameCenter/Me");
        meTemplate.tag = "Me";
        Make("/GameCenter/Me/LeadEff", typeof(TrailRenderer));
        Make("/GameCenter/Me/SpeedFire", typeof(ParticleSystem));
        GameObject anm = Make("/GameCenter/Me/anm", typeof(Animator));
        GameObject mc = Make("/GameCenter/Me/mc", typeof(ParticleSystem));
        GameObject energy = Make("/GameCenter/Me/energy"), energyFull = Make("/GameCenter/Me/energyFull");
        meTemplate.SetActive(false);
        meTemplate.AddComponent<Rigidbody2D>();
        meTemplate.AddComponent<BoxCollider2D>();
        meTemplate.AddComponent<AudioSource>();
        meTemplate.AddComponent<Me_Gold>().rends = new Renderer[0];
        meTemplate.AddComponent<Me_Audio>();
        meTemplate.AddComponent<Me_CreateEffect>();
        meTemplate.AddComponent<Me_MC>().MCEff = mc.transform;
        var me = meTemplate.AddComponent<Me>();
        me.anmObj = anm;
        me.enegryEff = energy;
        me.energyFullEff = energyFull;
        me.tails = new GameObject[0];
        meTemplate.SetActive(true);
        GameObject center = Make("/GameCenter", typeof(AudioSource), typeof(GameCenter));
        center.GetComponent<GameCenter>().dingerEff = Make("/GameCenter/dinger").transform;

        GameObject shake = Make("/MainCamGroup/Cam/CamShake", typeof(Animator));
        var cam = AddWith<GameCam>(Make("/MainCamGroup/Cam/CamShake/MainCamera"), c => c.parentCam = shake.transform);
        cam.enabled = false; // the camera's follow is not under test; Awake binds what the level calls

        AddWith<WinTrigger>(Make("/Level/End", typeof(BoxCollider2D)), w => w.winEff = Make("/Level/End/eff"));
        Make("/GameBegin/Begin/StartGame");
        Make("/GameBegin/Begin", typeof(FristMoveMe));
        Make("/UI Root/StartPause", typeof(StartPauseColl));
        Make("/LevelManager", typeof(LevelManager));
        Step();
    }

    // ---------------------------------------------------------------- J19 stamina

    /// <summary>The store screen (opened when gold is short) with one product button and a close button.</summary>
    static UIStore Store()
    {
        GameObject panel = Make("/UI Root/Store/panel");
        panel.SetActive(false);
        GameObject btn = Make("/UI Root/Store/panel/1000_gold_coins"), close = Make("/UI Root/Store/close");
        return AddWith<UIStore>(Make("/UI Root/Store"), s => { s.panel = panel; s.productBtns = new[] { btn }; s.btn_close = close; });
    }

    [Fact]
    public void Stamina_ComesBackOnePer100Seconds_SinceTheSavedTime()
    {
        PlayerPrefs.SetInt("TiliManager_tili", 2);
        PlayerPrefs.SetString("TiliManagerlastSet", DateTime.Now.AddSeconds(-250).ToString());
        TiliManager.CreateInstance();

        Step(20);

        Assert.Equal(4, TiliManager.Instance.CurTili);
    }

    [Fact]
    public void BuyStamina_Costs100Gold_AndTooLittleGoldTakesNothing()
    {
        MoneySystem money = NewPlayer().moneySys;
        PlayerPrefs.SetInt("TiliManager_tili", 3);
        TiliManager.CreateInstance();
        UIStore store = Store();
        money.Gold = 150;

        TiliManager.Instance.BuyTili();
        Assert.Equal(4, TiliManager.Instance.CurTili);
        Assert.Equal(50, money.Gold);

        TiliManager.Instance.BuyTili(); // 50 gold: the store opens instead
        Assert.Equal(4, TiliManager.Instance.CurTili);
        Assert.Equal(50, money.Gold);
        Assert.True(store.panel.activeSelf);
    }

    [Fact]
    public void TiliPurchase_GivesUnlimitedStamina_OnlyOnceApproved()
    {
        NewPlayer();
        TiliManager.CreateInstance();
        Step(1, 5f); // SDKMessage ignores buys within 5 s of the last one (and of the start)

        SDKMessage.GetOrCreateInstance().Buy("tili");
        Assert.False(TiliManager.Instance.isWuxian);

        UnityPurchasing.ApprovePurchase("tili");
        Assert.Equal(6, TiliManager.Instance.CurTili);
        TiliManager.Instance.CurTili--; // a level start
        Assert.Equal(6, TiliManager.Instance.CurTili);
        Assert.Equal(1, PlayerPrefs.GetInt("tiliwuxian"));
    }

    // ---------------------------------------------------------------- J27 IAP store

    [Fact]
    public void StoreBuy_IsRefusedByBilling_AndGrantsOnlyWhenApproved()
    {
        MoneySystem money = NewPlayer().moneySys;
        Step(1, 5f);
        money.Gold = 10;

        SDKMessage.GetOrCreateInstance().Buy("1000_gold_coins"); // what a store button calls
        Assert.Equal(10, money.Gold);

        Assert.Equal(PurchaseProcessingResult.Complete, UnityPurchasing.ApprovePurchase("1000_gold_coins"));
        Assert.Equal(3010, money.Gold);
        Assert.False(PlayerSystem.Instance.isDoubleGold);
    }

    [Fact]
    public void Restore_ReportsFailure_InTheTishiLabel_AndGrantsNothing()
    {
        NewPlayer();
        Make("/UI Root", typeof(UIRoot));

        UISetUp.GetOrCreateInstance().Btn_Restore();

        Assert.Equal("Restore Purchases Failed", UITishi.Instance.label_txt.text);
        Assert.False(PlayerSystem.Instance.isDoubleGold);
        Assert.False(PlayerPrefs.HasKey("tiliwuxian"));
        UITishi.Instance.ClickOk();
        Step();
        Assert.Null(GameObject.FindObjectOfType<UITishi>());
    }

    // ---------------------------------------------------------------- J28 / J12 / J18 ad rewards

    [Fact]
    public void FreeGold_IsGrantedOnlyForACompletedAd()
    {
        MoneySystem money = NewPlayer().moneySys;
        GameObject btn = Make("/UI Root/Store/free", typeof(UIStoreBtnFree));
        money.Gold = 0;

        btn.SendMessage("OnClick");
        Assert.Equal(0, money.Gold);

        adm.CompleteNextAd = true;
        btn.SendMessage("OnClick");
        Assert.Equal(200, money.Gold);
    }

    [Fact]
    public void DoubleLevelGold_IsGrantedOnlyForACompletedAd()
    {
        NewPlayer();
        GameObject win = Make("/UI Root/WinGetGold");
        Make("/UI Root/WinGetGold/get_double", typeof(TweenPosition));
        GameObject vbutton = Make("/UI Root/WinGetGold/get_double/Vboutton");
        var label = Make("/UI Root/WinGetGold/gold", typeof(UILabel), typeof(AudioSource), typeof(UIShowCollectGold)).GetComponent<UIShowCollectGold>();
        win.AddComponent<UIWinGetGold>();
        Step();

        Listener(vbutton).OnClick();
        Step(40);
        Assert.False(label.isDouble);

        adm.CompleteNextAd = true;
        Listener(vbutton).OnClick();
        Step(40);
        Assert.True(label.isDouble);
    }

    [Fact]
    public void AdEgg_OpensOnlyForACompletedAd_ThenWaits10Seconds()
    {
        NewPlayer();
        Make("/UI Root", typeof(UIRoot));
        var btn = Make("/UI Root/AdEgg", typeof(UIBtnAdEgg)).GetComponent<UIBtnAdEgg>();

        btn.OpenEgg(); // the button's inspector-bound click
        Assert.Null(UIEndUnlockEggs.Instance);
        Assert.Equal(0, Data_record.Instance.ADEggTimes);

        adm.CompleteNextAd = true;
        btn.OpenEgg();
        Assert.NotNull(UIEndUnlockEggs.Instance);
        Assert.Single(UIEndUnlockEggs.Instance.GetComponentsInChildren<UIEndEggUnlockItem>());
        Assert.Equal(1, Data_record.Instance.ADEggTimes);

        adm.CompleteNextAd = true;
        btn.OpenEgg(); // within the 10 s cooldown: ignored, no ad is even asked for
        Assert.Equal(1, Data_record.Instance.ADEggTimes);
        Assert.True(adm.CompleteNextAd);
    }

    // ---------------------------------------------------------------- J15 sprint start

    [Fact]
    public void SprintStart_TakesTheGoldOnce_AndSetsTheDistance()
    {
        MoneySystem money = NewPlayer().moneySys;
        GameObject btn1 = Make("/UI Root/Jump/btns/btn1"), btn2 = Make("/UI Root/Jump/btns/btn2"), bg = Make("/UI Root/Jump/bg");
        var link = Make("/UI Root/Jump", typeof(UI_Link)).GetComponent<UI_Link>();
        link.Links = new[]
        {
            new UI_Link.Data { name = "btn1", linkObj = btn1 }, new UI_Link.Data { name = "btn2", linkObj = btn2 },
            new UI_Link.Data { name = "bg", linkObj = bg },
        };
        link.gameObject.AddComponent<UIJump>();
        Step();
        money.Gold = 300;

        Listener(btn1).OnClick(); // 1000 m for 50 gold
        Assert.Equal(250, money.Gold);
        Assert.Equal(1000f, PlayerPrefs.GetFloat("chongci_Dis"));
        Assert.True(UIJump.IsCongci);

        Listener(btn2).OnClick(); // 3000 m for 200 gold
        Assert.Equal(50, money.Gold);
        Assert.Equal(3000f, PlayerPrefs.GetFloat("chongci_Dis"));
    }

    // ---------------------------------------------------------------- J29 remove ads, J33 save and load

    [Fact]
    public void RemoveAds_SetsTheFlagAndGives300Gold()
    {
        PlayerSystem player = NewPlayer();
        player.moneySys.Gold = 0;

        player.otherSys.RemoveAD();

        Assert.True(player.otherSys.IsPayRemoveAD);
        Assert.Equal(300, player.moneySys.Gold);
    }

    [Fact]
    public void Progress_SurvivesAPlayerSystemRestart()
    {
        PlayerSystem player = NewPlayer();
        TiliManager.CreateInstance();
        player.moneySys.Gold = 1234;
        player.moneySys.Dim = 56;
        player.moneySys.Sprit = 7;
        player.itemSys.BugNum = 3;
        player.isDoubleGold = true;
        player.otherSys.RemoveAD();
        TiliManager.Instance.CurTili = 2;

        UnityEngine.Object.Destroy(player.gameObject);
        UnityEngine.Object.Destroy(TiliManager.Instance.gameObject);
        Step();
        Assert.Null(PlayerSystem.Instance);

        player = NewPlayer();
        TiliManager.CreateInstance();
        Assert.Equal(1534, player.moneySys.Gold);
        Assert.Equal(56, player.moneySys.Dim);
        Assert.Equal(7, player.moneySys.Sprit);
        Assert.Equal(3, player.itemSys.BugNum);
        Assert.True(player.isDoubleGold);
        Assert.True(player.otherSys.IsPayRemoveAD);
        Assert.Equal(2, TiliManager.Instance.CurTili);
    }

    // ---------------------------------------------------------------- J11 win, J03 leave/retry/advance

    [Fact]
    public void WinNormalLevel_BanksGoldOnce_CountsTheFinish_SavesStarsAndBestScore()
    {
        BuildLevel("L4"); // stars: nits 50%, fireflies 50%, full health
        MoneySystem money = PlayerSystem.Instance.moneySys;
        int gold = money.Gold;
        GameEvent.OnBornNit(10);
        GameEvent.OnGetNit(6);
        GameEvent.OnBornGold(10);
        GameEvent.OnGetGold(3);
        GameObject.Find("/UI Root/StartPause").SendMessage("OnPress", true);
        Step(10);

        GameObject.Find("/Level/End").SendMessage("OnTriggerEnter2D", GameObject.FindObjectOfType<Me>().GetComponent<Collider2D>());
        Step(100, 0.05f); // the result card opens
        Assert.True(card.activeInHierarchy);
        card.SendMessage("OnClick");
        card.SendMessage("OnClick"); // a quick double tap
        Step(100, 0.05f);

        Assert.Equal(gold + 3, money.Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("Data_LevelData:L4finish count"));
        Assert.Equal(1, PlayerPrefs.GetInt("Data_LevelData:L4s_nit50"));
        Assert.Equal(1, PlayerPrefs.GetInt("Data_LevelData:L4s_full"));
        Assert.False(PlayerPrefs.HasKey("Data_LevelData:L4s_gold50"));
        Assert.True(winPanel.activeSelf);
        Assert.Equal("3", winPanel.GetComponent<UIWInPanel>().label_scoreMuti.text); // 2 stars + 1
        Assert.Equal((6 * 100 + 3 * 20) * 3, PlayerPrefs.GetInt("Data_LevelData:L4best score"));
        Assert.Null(EngineLoop.LastException);
    }

    [Theory]
    [InlineData("BackToMenu", "Main_level")]
    [InlineData("SelectLevelPanel", "Main_level")]
    [InlineData("LoadthisLevel", "L4")]
    public void LeaveOrRetry_SetsGlobalAndLoadsTheLoader(string button, string target)
    {
        BuildLevel("L4");
        GameSpeed.otherTimeScale = 0.2f;

        typeof(LevelManager).GetMethod(button).Invoke(LevelManager.Instance, null); // an NGUI button's bound method
        Step(3);

        Assert.Equal("loading", SceneManager.GetActiveScene().name);
        Assert.Equal(target, Global.loadName);
        Assert.Null(LevelManager.Instance);
        Assert.Null(Data_RecordLevel.Instance);
        if (target == "Main_level")
        {
            Assert.Equal("L4", Global.lastBattleLevelName);
            Assert.Equal(1f, GameSpeed.otherTimeScale);
            Assert.True(button == "BackToMenu" ? Global.needShowLevelModel : Global.needShowNextLevel);
        }
    }

    // ---------------------------------------------------------------- J26 modes and badges, J30 HUD

    [Fact]
    public void ClassicMode_OpensAfterL5_AndNewCharacterShowsTheBadge()
    {
        NewPlayer();
        GameObject tip = Make("/UI Root/home/tip");
        Make("/UI Root/home", typeof(UIWinPanelHomeBtnTip)).GetComponent<UIWinPanelHomeBtnTip>().tip = tip;
        Step(10);
        Assert.False(GameUlti.IsClasicOpen());
        Assert.False(tip.activeSelf);

        Data_Util.GetLevelData("L5").FinishCount++; // as a first clear of L5 does
        Step(100);
        Assert.True(GameUlti.IsClasicOpen());
        Assert.True(tip.activeSelf);

        Data_record.Instance.HasTipClassicOpenMainlevel = true;
        Data_Util.GetCharacter("2").UnlockCharacter();
        Assert.True(GameUlti.HasNewCharacter());
        Data_Util.GetCharacter("2").Save(); // the card was seen
        Assert.False(GameUlti.HasNewCharacter());
        Step(100);
        Assert.False(tip.activeSelf);
    }

    [Fact]
    public void WalletAndRunMeter_LabelsFollowTheGame()
    {
        BuildLevel("L4");
        var bar = Make("/UI Root/bar", typeof(UI_MoneyBar)).GetComponent<UI_MoneyBar>();
        bar.label_gold = Make("/UI Root/bar/gold", typeof(UILabel)).GetComponent<UILabel>();
        bar.label_dim = Make("/UI Root/bar/dim", typeof(UILabel)).GetComponent<UILabel>();
        var meter = Make("/UI Root/meter", typeof(UILabel), typeof(UI_RunMeter)).GetComponent<UILabel>();
        PlayerSystem.Instance.moneySys.Gold = 42;
        PlayerSystem.Instance.moneySys.Dim = 7;

        GameObject.Find("/UI Root/StartPause").SendMessage("OnPress", true); // the first tap clones Me into the run
        Me me = GameObject.FindObjectOfType<Me>();
        me.enabled = false; // the steering is not under test: the run's position is set here
        me.transform.position = new Vector3(0, 100, 0);
        Step(2);

        Assert.Equal("42", bar.label_gold.text);
        Assert.Equal("7", bar.label_dim.text);
        Assert.Equal("51", meter.text); // 100 units × 0.51 m
    }

    // ---------------------------------------------------------------- J31 settings, J32 story

    [Fact]
    public void Settings_SoundToggles_AndSensitivitySliderSaves()
    {
        NewPlayer();
        Make("/UI Root", typeof(UIRoot));
        PlayerPrefs.SetInt("sensitive", 25);
        UISetUp setUp = UISetUp.GetOrCreateInstance();
        var slider = setUp.GetComponentInChildren<UISlider>();
        Assert.Equal(0.75f, slider.value);
        Step();

        Listener(setUp.soundbutton).OnClick();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("audioOffOn"));
        Assert.True(setUp.soundOff.activeSelf);
        Listener(setUp.soundbutton).OnClick();
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("audioOffOn"));
        Assert.True(setUp.soundOn.activeSelf);

        slider.value = 1f;
        slider.GetComponent<GetSliderValue>().SetValve(); // the slider's onChange
        Assert.Equal(30, PlayerPrefs.GetInt("sensitive"));

        Listener(setUp.backbutton).OnClick();
        Step();
        Assert.True(UISetUp.GetInstance() == null); // destroyed
    }

    [Fact]
    public void Story_ShowsOnlyOnTheFirstRun()
    {
        GameObject story = new GameObject("story");
        Make("/start1", typeof(StratStory)).GetComponent<StratStory>().story = story;
        Step();
        Make("/start2", typeof(StratStory)).GetComponent<StratStory>().story = story;
        Step();

        Assert.Single(Array.FindAll(GameObject.FindObjectsOfType<Transform>(), t => t.name == "story(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("storyon"));
    }

    // ---------------------------------------------------------------- J34 debug panel

    [Fact]
    public void DebugPanel_MoneyButtons_AndClearStaminaInALevel()
    {
        BuildLevel("L4");
        TiliManager.CreateInstance();
        MoneySystem money = PlayerSystem.Instance.moneySys;
        money.Gold = 0;
        money.Dim = 4;
        Make("/debug", typeof(GameDebug));

        EngineLoop.Click("显示货币相关");
        Step();
        EngineLoop.Click(">>>>>>>Gold  100");
        EngineLoop.Click("----- Dim  100");
        EngineLoop.Click("清空体力");
        Step();

        Assert.Equal(100, money.Gold);
        Assert.Equal(0, money.Dim);
        Assert.Equal(0, TiliManager.Instance.CurTili);
    }
}
