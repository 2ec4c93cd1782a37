/*
 * Runs a prize machine of eggs. Update spawns eggs as physics objects under go_props until eight
 * are listed. A paid roll turns on the force object and speeds up the background spin. Stopping
 * opens the door so one egg can drop onto go_geter, whose CheckGetForEggGetUI records it.
 * StopAfterSeconds freezes that egg above the backdrop, and OnClickBG grants its reward, removes
 * its ID and destroys it so Update can refill. Egg IDs are saved to Data_record on destroy and
 * respawned in Start, while the spawn counter cishu lives in PlayerPrefs and picks the high pool
 * whenever it is a multiple of five.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 位置文件 Class\EggGetUI.cs
/// </summary>
public class EggGetUI : MonoBehaviour
{
    [Tooltip("roll 按钮")]
    public GameObject go_rollBtn;
    [Tooltip("刷新按钮")]
    public GameObject go_refreshBtn;
    [Tooltip("精灵数量label")]
    public UILabel label_sprit;
    [Tooltip("精灵数量label 当钱不够的时候")]
    public UILabel label_sprit_notEnough;
    [Tooltip("滚动的力的go")]
    public GameObject go_force;
    [Tooltip("莲花上的光")]
    public GameObject go_light2;
    [Tooltip("黑板")]
    public GameObject go_bg;
    [Tooltip("检查哪个奖励得到的东西")]
    public GameObject go_geter;
    [Tooltip("门")]
    public GameObject go_door;
    [Tooltip("放扭蛋的parent")]
    public GameObject go_props;
    [Tooltip("生成点")]
    public GameObject go_spawnpoint;
    [Tooltip("返回按钮")]
    public GameObject returnBtn;

    [Tooltip("PlayIcon")]
    public GameObject icon_play;
    [Tooltip("stopIcon")]
    public GameObject icon_stop;
    [Tooltip("门动画")]
    public GameObject anim_door;
    /// <summary>
    /// IDs of the eggs in the machine. Update adds each ID before calling CreateNiudan, OnClickBG
    /// removes the won one, and OnDestroy saves the list as a string joined by semicolons.
    /// </summary>
    public List<string> niudanList = new List<string>();
    public  GameObject GetNum;
    public GameObject  bg;
    /// <summary>
    /// Taken or added on go_geter in Start; its go_get field is polled for the egg that came to
    /// rest on the catcher.
    /// </summary>
    CheckGetForEggGetUI checkGet;
    bool isRolling;
    /// <summary>
    /// Stays 0 until Update, inside a level, first sees at least 10 Sprit with the GetNum panel
    /// low. It then becomes 1, and UIState2 sets it to 2 after 0.1 s.
    /// </summary>
    int uiState;
    /// <summary>
    /// Seconds after changeUIStateTo1Time before restored or new eggs begin to spawn.
    /// </summary>
    const float EggWait = 1f;
    /// <summary>
    /// Set at the end of Start. Until then OnRoll returns at once and Update adds no eggs, so
    /// restored eggs are all created before new ones.
    /// </summary>
    bool isFinishInit;
    private float lastCreateTime;
    /// <summary>
    /// float.MaxValue keeps Time.time below the spawn threshold, so no eggs appear until Start (in
    /// Main_level) or Update (in a level) sets it to the current time.
    /// </summary>
    float changeUIStateTo1Time = float.MaxValue;

    /// <summary>
    /// Counts eggs spawned by Update and is persisted under KEY_cishu; it decides which pool
    /// GetNewEggID draws from.
    /// </summary>
    private int cishu;

    public System.Action onclickBack;
    /// <summary>
    /// Destroys every child of go_props, which holds the spawned egg objects; niudanList is left
    /// unchanged here.
    /// </summary>
    private void DestroyBaishe()
    {
        if (go_props != null)
        {
            var tr = go_props.transform;
            var n = tr.childCount;
            for (var i = n - 1; i >= 0; i--)
            {
                Destroy(tr.GetChild(i).gameObject);
            }
        }
    }
    static string KEY_cishu
    {
        get
        {
            return "choujiangcishu";
        }
    }
    int huan_pinzhi_cishu = 5;
    /// <summary>
    /// True when cishu is a multiple of huan_pinzhi_cishu: with 5, cishu 0, 5 and 10 use the high
    /// pool and 1 to 4 the low pool.
    /// </summary>
    public bool IsHuanJiangchi()
    {
        return this.cishu % huan_pinzhi_cishu == 0;
    }
    void Awake()
    {
        var back = transform.Find("back (1)");
        if (back != null) UIEventListener.Get(back.gameObject).onClick += ClickBackBtn;

        // Inside a level the machine parts start hidden; UIState2 shows them again.
        if (LevelManager.Instance != null)
        {
            go_props.SetActive(false);
            go_refreshBtn.SetActive(false);
            go_force.transform.parent.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        if (GetNum != null && Data_RecordLevel.Instance != null)
        {
            GetNum.GetComponent<UILabel>().text = Data_RecordLevel.Instance.curGetSpriteNum.ToString();
        }
    }
    private void ClickBackBtn(GameObject go)
    {
        if (onclickBack != null)
        {
            onclickBack();
        }
    }
    IEnumerator ShowLight2(bool show, float time = 1f)
    {
        yield return new WaitForSeconds(time);
        if (go_light2)
        {
            var tweenAlpha = go_light2.GetComponent<TweenAlpha>();
            if (tweenAlpha != null)
            {
                // Play takes a forward flag, so show true runs the tween in reverse and show false
                // runs it forward; ResetToBeginning then restarts it from that direction's start.
                tweenAlpha.Play(!show);
                tweenAlpha.ResetToBeginning();
                tweenAlpha.enabled = true;
            }
        }
    }
    void ShowBg(bool show)
    {
        if (go_bg)
        {
            go_bg.SetActive(show);
            var alpha = go_bg.GetComponent<TweenAlpha>();
            if( alpha!=null)
            {
                alpha.Play(show);
                alpha.ResetToBeginning();
                alpha.enabled = true;
            }
        }
    }
    IEnumerator Start()
    {
        // In Main_level spawning may start after EggWait; elsewhere it waits for Update to set
        // this time.
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Main_level"))
        {
            changeUIStateTo1Time = Time.time;
        }
        DestroyBaishe();
        
        if (go_rollBtn != null)
        {
            TweenPosition tweenPosition = go_rollBtn.GetComponent<TweenPosition>();
            tweenPosition.PlayForward();
            tweenPosition.ResetToBeginning();
            tweenPosition.enabled = true;
        }
        GameUlti.TrySetActive(go_force, false);
        GameUlti.TrySetActive(go_light2, false);
        GameUlti.TrySetActive(go_door, true);
        // The door script is added once and given this instance, which it uses to reach anim_door
        // when closing.
        if (go_door.GetComponent<_EggGetUI_Door>() == null)
        {
            var doorUI = go_door.AddComponent<_EggGetUI_Door>();
            doorUI.ui = this;
        }

        var doorc2d = go_door.GetComponent<Collider2D>();
        if(doorc2d!=null)
        {
            // A solid door keeps the eggs inside until OnStop makes it a trigger.
            doorc2d.isTrigger = false;
        }
        if (go_rollBtn)
            UIEventListener.Get(go_rollBtn).onClick = Btn_Play;
        if (go_refreshBtn)
            UIEventListener.Get(go_refreshBtn).onClick = OnRefresh;
        if (go_bg)
            UIEventListener.Get(go_bg).onClick = OnClickBG;
        if (go_geter != null)
        {
            checkGet = go_geter.GetComponent<CheckGetForEggGetUI>();
            if (checkGet == null)
                checkGet = go_geter.AddComponent<CheckGetForEggGetUI>();
        }

        yield return new WaitForSeconds(0.1f);
        // Rebuilds niudanList from the saved string, skipping empty parts, so "a;;b" gives a and
        // b.
        var lastNiudanList = Data_record.Instance.niudanstr;
        Debug.Log("<color=red>" + lastNiudanList + "</color>");
        if (!string.IsNullOrEmpty(lastNiudanList))
        {
            var niudanArr = lastNiudanList.Split(';');
            for (int i = 0; i < niudanArr.Length; i++)
            {
                if (!string.IsNullOrEmpty(niudanArr[i]))
                {
                    this.niudanList.Add(niudanArr[i]);
                }
            }
            // Waits until the spawn delay has passed; outside Main_level this lasts until Update
            // sets changeUIStateTo1Time.
            while (Time.time < changeUIStateTo1Time + EggWait)
            {
                yield return null;
            }
            // Creates the restored eggs one every 0.1 s without adding them again, since they are
            // already listed.
            for (int i = 0; i < niudanList.Count; i++)
            {
                yield return new WaitForSeconds(0.1f);
                if (string.IsNullOrEmpty(niudanList[i]))
                {
                    continue;
                }
                CreateNiudan(niudanList[i]);
                Debug.Log("Start Start Start : " + niudanList[i]);
            }
        }

        // The counter is stored as a string, parsed here and advanced by one. With no saved key it
        // stays 0, so the first new egg comes from the high pool.
        if(PlayerPrefs.HasKey(KEY_cishu))
        {
            cishu = int.Parse(PlayerPrefs.GetString(KEY_cishu));
            cishu++;
        }
        RefreshRollIcon();
        isFinishInit = true;
    }
    void OnDestroy()
    {
        // Joins the IDs with ';', so [a, b] becomes "a;b", and drops one leading ';' if there is
        // one.
        var nastr = string.Join(";", this.niudanList.ToArray());
        if (nastr.StartsWith(";")) nastr = nastr.Substring(1);
        Data_record.Instance.niudanstr = nastr;

        PlayerPrefs.SetString(KEY_cishu, cishu.ToString());
        Debug.Log("<color=red>刷新道具  ： </color>" + cishu);
    }

    /// <summary>
    /// Opens the shortage dialog and hands it ifPayDim to keep as its ifPayThenDo.
    /// </summary>
    void NoEnoughSprit(System.Action ifPayDim)
    {
        UI_NoEnoughSprit.CreateInstance();
        UI_NoEnoughSprit.Instance.ifPayThenDo = ifPayDim;
    }

    /// <summary>
    /// One button toggles between starting and stopping a roll, and RefreshRollIcon swaps its icon.
    /// </summary>
    void Btn_Play(GameObject go)
    {
        if (isRolling)
        {
            OnStop(go);
        }
        else
        {
            OnRoll(go);
        }
    }

    void RefreshRollIcon()
    {
        GameUlti.TrySetActive(icon_play, !isRolling);
        GameUlti.TrySetActive(icon_stop, isRolling);
    }

    void OnRoll(GameObject go)
    {
        if (!isFinishInit) return;
        System.Action go1 = delegate
        {
            GameUlti.TrySetActive(go_force, true);
            GameUlti.TrySetActive(go_light2, true);
            GameUlti.TrySetActive(returnBtn, false);
            StartCoroutine(ShowLight2(true, 0));
            anim_door.transform.parent.GetComponent<Animation>().Play();
            isRolling = true;
            RefreshRollIcon();
        };
        Debug.Log("滚动奖励");

        // A roll costs 10 Sprit. Below that, the start action goes to the shortage dialog instead,
        // and this method deducts nothing on that path.
        if (10 > PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Sprit))
        {
            NoEnoughSprit(go1);
            Debug.Log("<color=red>精灵数量不够，不能滚动</color>");
            return;
        }

        go1();
        PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.Sprit, -10);
        // Duration 1 makes the background spin faster during a roll; OnStop sets it back to 5.
        bg.GetComponent<TweenRotation>().duration = 1;
    }
    void OpenDoorAnim()
    {
        if (anim_door != null)
        {
            var playAnim = anim_door.GetComponent<UIPlayAnimation>();
            if (playAnim == null)
            {
                playAnim = anim_door.AddComponent<UIPlayAnimation>();
            }
            playAnim.PlayForward();
        }
    }
    /// <summary>
    /// Invoked by name from OnStop one second later. Making the door collider a trigger lets an egg
    /// fall through, and _EggGetUI_Door makes it solid again.
    /// </summary>
    void OpenDoorTrigger()
    {
        var c2D = go_door.GetComponent<Collider2D>();
        if (c2D != null)
        {
            c2D.isTrigger = true;
        }
    }
    /// <summary>
    /// Ends a roll: it fades the light after 2 s, reverses the roll button tween, plays the catcher
    /// tween forward, turns off the force, opens the door and hands the catch to StopAfterSeconds
    /// after 3 s.
    /// </summary>
    void OnStop(GameObject go)
    {
        StartCoroutine(ShowLight2(false, 2f));
        if (go_rollBtn)
        {
            var tween = go_rollBtn.GetComponent<TweenPosition>();
            if( tween!=null)
            {
                tween.PlayReverse();
                tween.ResetToBeginning();
            }
        }
        var geterTween = go_geter.GetComponent<TweenPosition>();
        if (geterTween != null)
        {
            geterTween.PlayForward();
            geterTween.ResetToBeginning();
            geterTween.enabled = true;
        }

        Debug.Log("停止滚动");
        GameUlti.TrySetActive(go_force, false);
        GameUlti.TrySetActive(go_light2, false);
        anim_door.transform.parent.GetComponent<Animation>().Stop();
        Invoke("OpenDoorTrigger", 1);
        OpenDoorAnim();

        StartCoroutine(StopAfterSeconds(3));
        isRolling = false;
        RefreshRollIcon();
        bg.GetComponent<TweenRotation>().duration = 5;
    }
    /// <summary>
    /// Shows the backdrop and then checks checkGet every 0.5 s until it holds an egg. A destroyed
    /// egg compares equal to null in Unity, so after OnClickBG destroys the last catch, this loop
    /// waits for a new one.
    /// </summary>
    IEnumerator StopAfterSeconds(float time)
    {
        yield return new WaitForSeconds(time);
        ShowBg(true);
        GameObject getGO = checkGet.go_get;
        while (getGO == null)
        {
            getGO = checkGet.go_get;
            yield return new WaitForSeconds(0.5f);
        }
        if (getGO)
        {
            var widgets = getGO.GetComponentsInChildren<UIWidget>();
            for (int i = 0; i < widgets.Length; i++)
            {
                // Raising each widget's depth by 50 draws the caught egg above the backdrop.
                widgets[i].depth += 50;
            }

        }

        // Freezes the egg at the catcher's origin at scale 0.8 and turns its collider off, so it
        // stops colliding.
        var rig = getGO.GetComponent<Rigidbody2D>();
        rig.isKinematic = true;
        rig.velocity = new Vector2(0, 0);
        getGO.transform.localPosition = new Vector3(0, 0, 0);
        getGO.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        getGO.transform.localRotation = Quaternion.identity;
        var col = getGO.GetComponent<Collider2D>();
        if(col!=null)
        {
            col.enabled = false;
        }
    }

    /// <summary>
    /// Hides the backdrop, grants the caught egg's reward through its niudan data and then destroys
    /// the egg.
    /// </summary>
    public void OnClickBG(GameObject go)
    {
        if (go_rollBtn != null)
        {
            TweenPosition tweenPosition = go_rollBtn.GetComponent<TweenPosition>();
            tweenPosition.PlayForward();
            tweenPosition.ResetToBeginning();
        }

        ShowBg(false);
        GameObject showGet = checkGet.go_get;
        if (showGet)
        {
            var getui = showGet.GetComponent<UINiudan>();
            var id = getui.id;
            var data = Data_Util.GetNiudan(id);
            data.AddReward();
            // Removes only the first entry with this ID, so other eggs with the same ID stay
            // listed; the freed slot lets Update spawn a replacement.
            for (int i = 0; i < this.niudanList.Count; i++)
            {
                if (this.niudanList[i] == data.id)
                {
                    niudanList.RemoveAt(i);
                    break;
                }
            }
            Destroy(showGet);
        }


        GameUlti.TrySetActive(returnBtn, true);

        // Puts the catcher back at its tween start position for the next roll.
        var tw = go_geter.GetComponent<TweenPosition>();
        go_geter.transform.localPosition = tw.from;
    }

    /// <summary>
    /// In the editor the refresh runs at once; otherwise it runs only as the ad callback, and with
    /// no adm instance nothing happens. Once niudanList is cleared, Update spawns a new set of
    /// eight.
    /// </summary>
    void OnRefresh(GameObject go)
    {
        //确定刷新那么就进行广告播放，刷新就删掉已经生成的东西，生成新的东西。然后等玩家自己选择是否刷新
        System.Action go1 = delegate
        {
            niudanList.Clear();
            DestroyBaishe();
            Debug.Log("刷新奖励");
        };
        if (Application.isEditor)
        {
            go1();
        }
        else
        if (adm.Instance != null)
        {
            adm.Instance.ShowAd("NOCKFRDlJr5f0lVFoRY", go1, null);
        }
    }

    /// <summary>
    /// Shows the parts that Awake hid inside a level, once the Sprit threshold is met.
    /// </summary>
    void UIState2()
    {
        uiState = 2;
        label_sprit.enabled = true;
        go_props.SetActive(true);
        go_refreshBtn.SetActive(true);
        go_force.transform.parent.gameObject.SetActive(true);
    }
    void Update()
    {
        // The count is read every frame, but the labels change only on every tenth frame.
        var curSprit = PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Sprit);

        if (Time.frameCount % 10 == 0)
        {
            if (label_sprit != null)
            {
                //在没有关卡的说轮盘机，显示总共的
                if (LevelManager.Instance == null)
                {
                    label_sprit.text = curSprit.ToString();
                }
                //在关卡中持续关卡的
                if (LevelManager.Instance != null)
                {
                    label_sprit.text = curSprit.ToString();
                    // With GetNum's parent above y -400 the label leaves out curGetSpriteNum, so
                    // 25 in total and 8 from the level shows 17. At or below that height the full
                    // total shows, and 10 or more opens the machine.
                    if (GetNum.transform.parent.localPosition.y > -400)
                    {
                        label_sprit.text = (curSprit - Data_RecordLevel.Instance.curGetSpriteNum).ToString();
                    }
                    else
                    {
                        label_sprit.text = curSprit.ToString();
                        label_sprit.GetComponent<TweenScale>().enabled = true;
                        if (curSprit >= 10 && uiState == 0)
                        {
                            uiState = 1;
                            changeUIStateTo1Time = Time.time;
                            Invoke("UIState2", 0.1f);
                        }
                    }
                }
            }
            if (label_sprit_notEnough != null)
            {
                label_sprit_notEnough.text = curSprit.ToString();
                // Shown only while a roll cannot be paid for, that is below 10 Sprit.
                label_sprit_notEnough.enabled = curSprit < 10;
            }
        }
        // Tops the machine up to 8 eggs, at most one per 0.1 s, once the spawn delay has passed
        // and Start has finished. Each new egg advances cishu and with it the pool choice.
        if (Time.time > changeUIStateTo1Time + EggWait && isFinishInit)
        {
            if ((Time.time - lastCreateTime) > 0.1f && niudanList.Count < 8)
            {
                lastCreateTime = Time.time;
                var randID = GetNewEggID();
                niudanList.Add(randID);
                CreateNiudan(randID);
                cishu++;
            }
        }
    }

    /// <summary>
    /// hasgao is set when the machine already holds an egg of pinzhi 5 or more; while it is set,
    /// such draws are thrown away, so new eggs never add a second one.
    /// </summary>
    string GetNewEggID()
    {
        var hasgao = false;
        for (int i = 0; i < niudanList.Count; i++)
        {
            if (string.IsNullOrEmpty(niudanList[i]))
            {
                continue;
            }
            var niudan = Data_Util.GetNiudan(niudanList[i]);
            if (niudan.pinzhi >= 5)
            {
                hasgao = true;
                break;
            }
        }
        while (true)
        {
            string[] jiangchi;
            int[] weights;
            if (IsHuanJiangchi())
            {
                jiangchi = Data_Util.GetGaoNiudanIDs();
                weights = Data_Util.GetGaoNiudan_quanzhong();
            }
            else
            {
                jiangchi = Data_Util.GetDiNiudanIDs();
                weights = Data_Util.GetDiNiudan_quanzhong();
            }
            // Weights are read as cumulative thresholds with the last entry as the total: for {30,
            // 70, 100}, rn 45 picks index 1. A draw blocked by hasgao or by a locked egg repeats
            // the whole draw.
            var maxValue = weights[weights.Length - 1];
            int rn = Random.Range(0, maxValue);
            string randID = jiangchi[0];
            bool retry = false;
            for (int i = 0; i < weights.Length; i++)
            {
                if (rn < weights[i])
                {
                    randID = jiangchi[i];

                    var niudan = Data_Util.GetNiudan(randID);
                    if (hasgao && niudan.pinzhi >= 5)
                    {
                        retry = true;
                        break;
                    }
                    if (!niudan.IsUnlocked())
                    {
                        retry = true;
                        break;
                    }
                    break;
                }
            }
            if (retry)
            {
                continue;
            }

            return randID;
        }
    }
    /// <summary>
    /// Loads the prefab choujiang/ plus prefabname from Resources, puts it under go_props at the
    /// spawn point's world position, initialises its UINiudan with the ID and scales it to 0.3. A
    /// missing prefab creates nothing, though Update has already listed the ID.
    /// </summary>
    void CreateNiudan(string niudanid)
    {
        Debug.Log("CreateNiudan 要创建的扭蛋是，ID：" + niudanid);
        if (go_props != null)
        {
            var niudanData = Data_Util.GetNiudan(niudanid);
            var respPath = "choujiang/" + niudanData.prefabname;
            var prefab = Resources.Load<GameObject>(respPath);
            if (prefab != null)
            {
                var prop = GameObject.Instantiate<GameObject>(prefab);
                prop.transform.parent = go_props.transform;
                if (go_spawnpoint == null)
                {
                    Debug.LogError("go_spawnpoint is null");
                }
                else
                {
                    prop.transform.position = go_spawnpoint.transform.position;
                }

                var nd = prop.GetComponent<UINiudan>();
                if (nd != null)
                {
                    nd.Init(niudanid);
                }
                else
                {
                    Debug.Log("抽奖扭蛋上缺少需要的脚本UINiudan");
                }
                prop.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            }
        }
        else
        {
            Debug.LogError("go_props is null");
        }
    }
}
