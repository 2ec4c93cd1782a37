/*
 * Runs the end-of-battle result panel and the chain of screens that follow a click on it. OnEnable
 * fills one row per level star condition after a win, except in scene L0, and otherwise hides
 * missionGO. It then fades the panel in and plays its animation. OnClick runs once: it saves
 * endless missions, starts the gold effect and builds a next delegate that opens the lottery or
 * moves on. It then hands next to the first tip that applies, in the order egg unlock, character
 * unlock, classic unlock, or runs next itself. LevelNext plays the win animation backwards and
 * closes the panel, or shows the NEXT sibling after a loss.
 */
using UnityEngine;
using System;

/// <summary>
/// One mission row: UpdateUI sets its star, its text colour and an icon chosen by the condition's
/// runtime type.
/// </summary>
public class UINewMissionFIishItem : MonoBehaviour
{
    public GameObject star;
    public UILabel label_missionTip;
    public UISprite sprite_icon;
    void SetStartActive()
    {
        star.SetActive(true);
        var tw = star.GetComponent<UITweener>();
        // Playing forward and then calling ResetToBeginning makes each activation run the star
        // tween from its start.
        tw.Play(true);
        tw.ResetToBeginning();
    }

    public void UpdateUI(Data_LevelData.CondFinishState starCond, float timewait)
    {
        //星星
        if (star != null)
        {
            // The star is always hidden first and shown again only for a finished condition, after
            // timewait seconds through Invoke.
            star.SetActive(false);
            if (starCond.isFinish)
            {
                Invoke("SetStartActive", timewait);
            }
        }
        else
        {
            Debug.LogError(gameObject.name + ".star is null");
        }

        //文字
        if (label_missionTip != null)
        {
            label_missionTip.text = starCond.cond.des;
            // Finished conditions get the first colour and unfinished ones the second.
            label_missionTip.color = starCond.isFinish ? NGUIMath.HexToColor(0xffdb5dff) : NGUIMath.HexToColor(0x7f7f7fff);
        }
        else
        {
            Debug.LogError(gameObject.name + ".label_missionTip is null");
        }

        //背景图标
        if (sprite_icon != null)
        {
            var cond = starCond.cond;
            // The icon follows the runtime type of cond: full health and no damage hide the icon
            // object, and an unlisted type logs an error and keeps the current sprite.
            if (cond is Data_StarCond_NitKilled)
            {
                sprite_icon.spriteName = "eye001";
            }
            else if (cond is Data_StarCond_FirefliesCollect)
            {
                sprite_icon.spriteName = "cions";
            }
            else if (cond is Data_StarCond_SpriteCollect)
            {
                sprite_icon.spriteName = "goals 1";
            }else if (cond is Data_StarCond_FullHealth)
            {
                sprite_icon.gameObject.SetActive(false);
            }
            else if (cond is Data_StarCond_NoDamage)
            {
                sprite_icon.gameObject.SetActive(false);
            }
            else if (cond is Data_StarCond_CollectEnergy)
            {
                sprite_icon.spriteName = "UIenegryball";
            }
            else
            {
                Debug.LogError(gameObject.name+"没有写对应的icon的设置解析:" + cond.GetType());
            }  
        }
        else
        {
            Debug.LogError(gameObject.name + ".sprite_icon is null");
        }

    }
}

public class UINewMissionFinish : MonoBehaviour
{
    /// <summary>
    /// Matched by index to leveldata.condStates; the rows are only filled when both arrays have the
    /// same length.
    /// </summary>
    public UINewMissionFIishItem[] items;
    public GameObject missionGO;



    /// <summary>
    /// Effects for the four gold tiers, from low to high, picked in GoldEffect.
    /// </summary>
    public ParticleSystem ps_gold1;
    public ParticleSystem ps_gold2;
    public ParticleSystem ps_gold3;
    public ParticleSystem ps_gold4;

    /// <summary>
    /// Searches direct children only and returns the first name match, or null when none matches.
    /// </summary>
    GameObject FindByName(Transform t, string name)
    {
        for (int i = 0, len = t.childCount; i < len; i++)
        {
            var child = t.GetChild(i);
            if (child.name.Equals(name))
            {
                return child.gameObject;
            }
        }
        return null;
    }


    private void OnEnable()
    {
        // Before the battle has finished, enabling does nothing at all, not even the fade-in.
        if (LevelManager.Instance == null)
        {
            return;
        }
        if (!LevelManager.Instance.isFinishBattle)
        {
            return;
        }
        bool isLevelZero = Application.loadedLevelName.Equals("L0");
        bool isWin = GameCenter.instance.nowBlood > 0;

        if ((isWin && !isLevelZero))
        {
            Data_LevelData dl = LevelManager.Instance.leveldata;
            if (dl != null)
            {
                var itemsStates = LevelManager.Instance.leveldata.condStates;
                // The finish states are refreshed by CheckFinishState before the rows are drawn.
                LevelManager.Instance.leveldata.CheckFinishState();

                if (!isLevelZero)
                {
                    if (itemsStates.Length == items.Length)
                    {
                        for (int i = 0; i < itemsStates.Length; i++)
                        {
                            // Staggers the stars by one second per row: row 0 at once, row 1 after
                            // 1 s, row 2 after 2 s.
                            items[i].UpdateUI(itemsStates[i], i * 1);
                        }
                    }
                    else
                    {
                        Debug.Log(string.Format("数据有：{0}个，UI有：{1}个", itemsStates.Length, items.Length));
                    }
                }
            }
            else
            {
                Debug.LogError("tmp_leveldata is null");
            }

        }
        else
        {
            if (missionGO != null)
            {
                missionGO.SetActive(false);
            }
        }
        // The fade and the animation run on every path that gets past the early returns, win or
        // loss.
        TweenAlpha.Begin(gameObject, 0.3f, 1f);
        var anim = GetComponent<Animation>();
        if (anim != null)
        {
            anim.enabled = true;
            anim.Play();
        }
    }

    /// <summary>
    /// Set in GoldEffect and read by AddGold 0.8 s later.
    /// </summary>
    int curGold;
    void AddGold()
    {
        GameCenter.instance.AddGlod(curGold);
    }

    void GoldEffect()
    {

        //计算特效
        curGold = Data_RecordLevel.Instance.curGetGoldNum;

        var collectGold = FindObjectOfType<UIShowCollectGold>();
        if (collectGold.isDouble)
        {
            // Doubling comes before the tier choice; for example, 30 gold becomes 60, which falls
            // in the 50 to 200 tier and turns on ps_gold3.
            curGold *= 2;
        }

        Invoke("AddGold", 0.8f);

        // A value of zero or less turns on no effect, but AddGold is still scheduled with it.
        if (curGold > 0 && curGold <= 10)
        {
            ps_gold1.gameObject.SetActive(true);
        }
        else if (curGold > 10 && curGold <= 50)
        {
            ps_gold2.gameObject.SetActive(true);
        }
        else if (curGold > 50 && curGold <= 200)
        {
            ps_gold3.gameObject.SetActive(true);
        }
        else if (curGold > 200)
        {
            ps_gold4.gameObject.SetActive(true);


        }



    }

    

    public Transform renwuMenu;
    int clickcount = 0;
    void LevelNext()
    {
        if (LevelManager.Instance != null)
        {
            bool isWin = GameCenter.instance.nowBlood > 0;
            if (isWin)
            {
                LevelManager.Instance.ShowWin();
                Animation anim = missionGO.GetComponent<Animation>();
                if (anim != null)
                {

                    // Setting speed to -1 and time to the clip length plays LevelMission backwards
                    // from its end; the panel's parent is turned off 1.3 s later.
                    anim["LevelMission"].speed = -1;
                    float time = anim["LevelMission"].length;
                    anim["LevelMission"].time = time;
                    anim.Play("LevelMission");
                    Invoke("SetActiveFalse", 1.3f);
                }
            }
            else
            {
                Invoke("ShowFailNext", 0.2f);
            }

        }
        else
        {
            Debug.LogError(gameObject.name + " LevelManager.instance is null");
        }
    }


    void ShowFailNext()
    {
        // Looks among the panel's siblings, because it searches transform.parent.
        var go = FindByName(transform.parent, "NEXT");
        if (go != null)
        {
            go.SetActive(true);
        }
    }


    void SetActiveFalse()
    {
        transform.parent.gameObject.SetActive(false);
    }



    void OnClick()
    {
        // This counter and the disabled collider together let only the first click go through.
        if (clickcount > 0)
        {
            return;
        }
        Action next = null;
        var level = LevelManager.Instance;
        int leveltype = level.levelType;
        if (RandomMissionManager.Instance != null)
        {
            if (leveltype == GameLevelType.Endless)
            {
                RandomMissionManager.Instance.Save();
                Debug.Log(" save mission item");
            }
        }
        GetComponent<Collider2D>().enabled = false;

        clickcount++;
        GoldEffect();

        if (Application.loadedLevelName == "endless")
        {
            Destroy(renwuMenu.gameObject);
        }
        next = () =>
        {
            // In a Normal level, the first clear of L1 (FinishCount 1) gives 20 Sprit and forces
            // the lottery; otherwise the lottery opens only when Sprit is above 10, and LevelNext
            // follows in both cases.
            if (leveltype == GameLevelType.Normal)
            {
                //关卡的抽奖
                bool need = false;
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("L1"))
                {
                    need = LevelManager.Instance.leveldata.FinishCount == 1;
                    if (need)
                    {
                        PlayerSystem.Instance.moneySys.AddMoney(MoneySystem.MoneyType.Sprit, 20);
                    }
                }

                if (PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Sprit) > 10 || need)
                {
                    FindObjectOfType<BattleUI>().OpenChoujiang(LevelNext);
                }
                else
                {
                    LevelNext();
                }
            }
            else
            {
                //无尽模式的抽奖

                Action showWin = () =>
                {
                    Invoke("ShowEndLessWin", 1);
                };

                if (PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Sprit) > 10)
                {
                    FindObjectOfType<BattleUI>().OpenChoujiang(showWin);
                }
                else
                {
                    showWin();
                }
            }
        };

        #region 更加优秀的结算页面
        bool havegg = LevelManager.Instance.eggGetList.Count != 0;
        int tipcharacterid = GameUlti.CharacterUnlockUntiped();
        // Stored even when CharacterUnlockUntiped returns -1, which means there is no character to
        // announce.
        Data_record.Instance.unLockCharacterID = tipcharacterid;
        bool tips_classicOpenLevel = !Data_record.Instance.HasTipClassicOpenLevelEnd && GameUlti.IsClasicOpen();

        if (havegg)
        {
            UIEndUnlockEggs.CheckInstance();
            UIEndUnlockEggs.Instance.Init(next);
        }
        else
        {
            if (tipcharacterid != -1)
            {

                Data_record.Instance.NeedTipClickCharacter = true;//完成教学步骤
                // next is a multicast delegate, so handlers added here run after the lottery
                // logic, in the order they were added.
                next += delegate
                {
                    TeachCharacterUnlock1.CreateInstance();//点击任意地方
                };
                var tipUnlockCharacter = Resources.Load<GameObject>("UI/characterUnlock");
                UIRoot root = FindObjectOfType<UIRoot>();
                // Without a UIRoot no tip is created and next is not run on this path.
                if (root != null)
                {
                    var go = NGUITools.AddChild(root.gameObject, tipUnlockCharacter);
                    go.transform.localPosition = new Vector3(41, 62, 0);
                    var tip = go.GetComponent<UICharacterUnlockTip>();
                    tip.UpdateUI(tipcharacterid, next);
                }
            }
            else
            {
                if (tips_classicOpenLevel)
                {
                    Data_record.Instance.NeedTipClickClassic = true;//完成教学步骤
                    next += delegate
                    {
                        TeachClassicUnlock1.CreateInstance();//点击任意地方
                    };
                    //显示解锁经典
                    var tipUnlockClassic = UIEndlessTIp_END.Create();
                    // The flag is written only when next runs, that is after the classic tip hands
                    // control back.
                    next += delegate
                    {
                        Data_record.Instance.HasTipClassicOpenLevelEnd = true;
                    };
                    tipUnlockClassic.Init(next);
                }
                else
                {
                    if (next != null)
                    {
                        next();
                    }
                }
            }
        }
        #endregion
    }

    void ShowEndLessWin()
    {
        var prefab = Resources.Load<GameObject>("UI/endlessWin");
        NGUITools.AddChild(FindObjectOfType<UIRoot>().gameObject, prefab);
    }
}
