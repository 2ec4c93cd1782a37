/*
 * Fills in the level-complete panel: one score widget per star condition, the day number, star
 * icons, goal texts, earned stars and a total score that counts up after a delay. OnEnable
 * schedules RefreshWinPanelInfo 0.05 s later. That method does nothing further unless LevelManager
 * reports Gameover; otherwise it computes and records the score, sets targetscore and the timing
 * fields, and turns the label's scale and sound effect off. Update then lerps curscore toward
 * targetscore, switching the effect on while counting and off once the count reaches the target.
 */
using System;
using UnityEngine;

public class UIWInPanel : MonoBehaviour
{
    public UIWinPanelScoreNit score_nit;
    public UIWinPanelScoreGold score_gold;
    public UIWinPanelScoreLvrvas score_lvrvas;
    public UIWinPanelScoreSprites score_sprite;
    public UIWinPanelScoreNoDamage score_noDamage;
    public UIWinPanelScoreEnergy score_Energy;

    public Transform[] scoreSlots;

    public UILabel label_day;

    public UILabel label_score;
    public UILabel label_scoreMuti;

    public UISprite[] starsMissionIcons;
    public UILabel[] label_StarMissions;

    public UISprite[] stars;

    /// <summary>
    /// Counting state is shared between RefreshWinPanelInfo, which sets targetscore and
    /// startShowTime, and Update, which advances curscore.
    /// </summary>
    private float curscore;
    private float targetscore;
    private float startShowTime;
    private bool isscalefinish;

    /// <summary>
    /// 分数滚动速度
    /// </summary>
    private float showScoreSpeed = 1.0f;

    /// <summary>
    /// 进入面板开始计算时间
    /// </summary>
    private float waitScoreTime = 2.0f;
    /// <summary>
    /// Update does nothing until Time.time reaches this value. It stays 0 until the first refresh,
    /// so before then Update runs with a target of 0 and shows "0".
    /// </summary>
    private float waitScoreEndTime;

    /// <summary>
    /// True while the label's scale tween and audio are switched on; it keeps Update from
    /// re-enabling them every frame.
    /// </summary>
    private bool isScoreEffectEnable;

    [ContextMenu("test on enable")]
    void OnEnable()
    {
        // Runs the refresh 0.05 s after the panel is enabled rather than inside OnEnable.
        Invoke("RefreshWinPanelInfo", 0.05f);
    }

    void CreateScoreGold(Transform parent)
    {
        if (score_gold != null)
        {
            // Each call instantiates a fresh copy of the template, and earlier copies are not
            // removed, so a second refresh adds another widget to the slot.
            var go = UnityEngine.Object.Instantiate(score_gold.gameObject);
            var comp = go.GetComponent<UIWinPanelScoreGold>();
            comp.UpdateUI(this);
            var tr = go.transform;
            // The copy is reparented after UpdateUI has read the data, then reset to the slot's
            // origin at unit scale.
            tr.parent = parent;
            tr.localPosition = Vector3.zero;
            tr.localScale = Vector3.one;
        }
        else
        {
            Debug.LogError(gameObject.name + ".score_gold is null");
        }
    }

    void CreateScoreNit(Transform parent)
    {
        if (score_nit != null)
        {
            var go = UnityEngine.Object.Instantiate(score_nit.gameObject);
            var comp = go.GetComponent<UIWinPanelScoreNit>();
            comp.UpdateUI(this);
            var tr = go.transform;
            tr.parent = parent;
            tr.localPosition = Vector3.zero;
            tr.localScale = Vector3.one;
        }
        else
        {
            Debug.LogError(gameObject.name + " .score_nit is null");
        }
    }

    void CreateScoreEnergy(Transform parent)
    {
        if (score_Energy != null)
        {
            var go = UnityEngine.Object.Instantiate(score_Energy.gameObject);
            var comp = go.GetComponent<UIWinPanelScoreEnergy>();
            comp.UpdateUI(this);
            var tr = go.transform;
            tr.parent = parent;
            tr.localPosition = Vector3.zero;
            tr.localScale = Vector3.one;
        }
    }

    void CreateScoreSprite(Transform parent)
    {
        if (score_sprite != null)
        {
            var go = UnityEngine.Object.Instantiate(score_sprite.gameObject);
            var comp = go.GetComponent<UIWinPanelScoreSprites>();
            comp.UpdateUI(this);
            var tr = go.transform;
            tr.parent = parent;
            tr.localPosition = Vector3.zero;
            tr.localScale = Vector3.one;
        }
        else
        {
            // 这里有时候空 因为没有任务
            Debug.Log(gameObject.name + ".score_sprite is null");
        }
    }

    void CreateScoreLvrvas(Transform parent)
    {
        if (score_lvrvas != null)
        {
            var go = UnityEngine.Object.Instantiate(score_lvrvas.gameObject);
            var comp = go.GetComponent<UIWinPanelScoreLvrvas>();
            comp.UpdateUI(this);
            var tr = go.transform;
            tr.parent = parent;
            tr.localPosition = Vector3.zero;
            tr.localScale = Vector3.one;
        }
    }

    void CreateNoDamage(Transform parent)
    {
        var go = UnityEngine.Object.Instantiate(score_noDamage.gameObject);
        var comp = go.GetComponent<UIWinPanelScoreNoDamage>();
        comp.UpdateUI(this);
        var tr = go.transform;
        tr.parent = parent;
        tr.localPosition = Vector3.zero;
        tr.localScale = Vector3.one;
    }

    /// <summary>
    /// 刷新胜利面板信息
    /// </summary>
    public void RefreshWinPanelInfo()
    {
        //显示天数
        int day = 1;
        // The day comes from the scene name after its first character; for example, a scene named
        // "L12" gives 12. If the remainder is not an integer, the day falls back to 1.
        if (!int.TryParse(Application.loadedLevelName.Substring(1), out day))
        {
            Debug.LogError("这个场景不该用这个方法:" + Application.loadedLevelName);
            day = 1;
        }

        if (label_day != null)
        {
            label_day.text = day.ToString();
        }

        if (LevelManager.Instance == null)
        {
            Debug.LogError("levelmanager isn ull");
            return;
        }
        if (Data_RecordLevel.Instance == null)
        {
            Debug.LogError("data-recordlevel is null");
            return;
        }

        // 只在结束状态显示
        if (LevelManager.Instance.gameState != GameState.Gameover)
        {
            return;
        }

        // This is the index of the next free slot. Each recognised condition takes one slot in
        // order and unrecognised ones take none, so the slots fill without gaps.
        int i = 0;

        if (scoreSlots == null || scoreSlots.Length == 0)
        {
            Debug.LogError(this.gameObject.name + " no score slots");
        }
        else
        {
            foreach (var temp in LevelManager.Instance.leveldata.condStates)
            {
                if (temp.cond is Data_StarCond_CollectEnergy)
                {
                    CreateScoreEnergy(scoreSlots[i++]);
                }
                else if (temp.cond is Data_StarCond_FirefliesCollect)
                {
                    CreateScoreGold(scoreSlots[i++]);
                }
                else if (temp.cond is Data_StarCond_FullHealth)
                {
                    // FullHealth and NoDamage conditions both use the no-damage widget.
                    CreateNoDamage(scoreSlots[i++]);
                }
                else if (temp.cond is Data_StarCond_NitKilled)
                {
                    CreateScoreNit(scoreSlots[i++]);
                }
                else if (temp.cond is Data_StarCond_NoDamage)
                {
                    CreateNoDamage(scoreSlots[i++]);
                }
                else if (temp.cond is Data_StarCond_SpriteCollect)
                {
                    CreateScoreSprite(scoreSlots[i++]);
                }
            }
        }

        // Each pickup type adds points only when the level spawned at least one of it: 100 per
        // Nit, 100 per sprite, 20 per gold and 500 per Lvrvas.
        float score = 0;

        if (Data_RecordLevel.Instance.curBornNitNum != 0)
        {
            score += Data_RecordLevel.Instance.curGetNitNum * 100;
        }
        if (Data_RecordLevel.Instance.curBornSpriteNum != 0)
        {
            score += Data_RecordLevel.Instance.curGetSpriteNum * 100;
        }
        if (Data_RecordLevel.Instance.curBornGoldNum != 0)
        {
            score += Data_RecordLevel.Instance.curGetGoldNum * 20;
        }
        if (LevelManager.Instance.curBornLvrvasNum != 0)
        {
            score += LevelManager.Instance.curGetLvrvasNum * 500;
        }


        int stararg = 0;
        if (LevelManager.Instance != null)
        {
            if (LevelManager.Instance.leveldata != null)
            {
                stararg = LevelManager.Instance.leveldata.GetFinishNum();
                // Example: 3 Nits and 10 gold give 300 + 200 = 500. With 2 conditions finished the
                // score becomes 500 × 3 = 1500, and the multiplier label shows 3.
                score = score * (stararg + 1);
                //纪录分数
                LevelManager.Instance.leveldata.CheckScore((int)score);
            }
            else
            {
                Debug.LogError(this.gameObject.name + " LevelManager.instance.leveldata is null");
            }
        }

        if (label_score != null)
        {
            // Replaces the field default of 1, so Update's count-up uses a rate of 80.
            showScoreSpeed = 80;
            startShowTime = Time.time;
            targetscore = score;
            // Clearing isscalefinish lets Update run the count-up and its effect again for this
            // new target.
            isscalefinish = false;
        }
        else
        {
            Debug.LogError(gameObject.name + ".label_score is null");
        }


        if (label_scoreMuti != null)
        {
            label_scoreMuti.text = (stararg + 1).ToString();
        }
        else
        {
            Debug.LogError(gameObject.name + ".label_scoreMuti is null");
        }

        // 显示星星图标
        if (starsMissionIcons != null && starsMissionIcons.Length == 3)
        {
            // The icon, goal and star arrays are filled only when they have exactly three entries,
            // each entry read from condStates at the same index.
            for (int j = 0; j < starsMissionIcons.Length; j++)
            {
                if (starsMissionIcons[j] == null)
                {
                    Debug.LogError(string.Format("starsMissionIcons[{0}] is null", j));
                }
                else
                {
                    starsMissionIcons[j].spriteName = GameConfig.GetIconNameByStarCond(LevelManager.Instance.leveldata.condStates[j].cond);
                }
            }
        }

        // 显示星星目标信息
        if (label_StarMissions != null && label_StarMissions.Length == 3)
        {
            for (int j = 0; j < label_StarMissions.Length; j++)
            {
                if (label_StarMissions[j] == null)
                {
                    Debug.LogError(string.Format("label_StarMissions[{0}] is null", j));
                }
                else
                {
                    label_StarMissions[j].text = LevelManager.Instance.leveldata.condStates[j].cond.targetProcess();
                }
            }
        }

        //星星显示
        if (stars != null && stars.Length == 3)
        {
            for (int j = 0; j < stars.Length; j++)
            {
                if (stars[j] == null)
                {
                    Debug.LogError(this.gameObject.name + ".stars[" + j + "] is null");
                }
                else
                {
                    // A star is shown only when its condition's isFinish is true.
                    stars[j].gameObject.SetActive(LevelManager.Instance.leveldata.condStates[j].isFinish);
                }
            }
        }

        // 因为下面的条目会显示分数
        // 所以这里延迟时间和开始计算时间可以自由调整
        startShowTime += waitScoreTime;
        // With waitScoreTime at 2, startShowTime and waitScoreEndTime both land 2 s after this
        // refresh, and counting begins then.
        waitScoreEndTime = Time.time + waitScoreTime;

        // 关闭伸缩效果
        DisableScoreNumEffect();
    }

    /// <summary>
    /// Begins a 0.1 s TweenScale on the label toward (0.8, 0.6, 0.6) and silences its AudioSource.
    /// RefreshWinPanelInfo calls it so the effect stays off during the wait.
    /// </summary>
    void DisableScoreNumEffect()
    {
        isScoreEffectEnable = false;
        var source = label_score.GetComponent<AudioSource>();
        TweenScale.Begin(label_score.gameObject, 0.1f, new Vector3(0.8f, 0.6f, 0.6f));

        if (source != null)
        {
            source.enabled = false;
        }
    }

    /// <summary>
    /// Re-enables the label's existing TweenScale and AudioSource instead of starting a new tween,
    /// so whatever those components are configured to play resumes.
    /// </summary>
    void EnableScoreNumEffect()
    {
        isScoreEffectEnable = true;
        var tween = label_score.GetComponent<TweenScale>();
        var source = label_score.GetComponent<AudioSource>();
        if (tween != null)
        {
            tween.enabled = true;
        }
        if (source != null)
        {
            source.enabled = true;
        }
    }

    void Update()
    {
        if (Time.time < waitScoreEndTime)
        {
            return;
        }

        // Mathf.Lerp clamps its factor to 0–1. Example: at speed 80 and about 0.0167 s per frame,
        // 0.5 s into counting the factor is 0.5 × 0.0167 × 80 ≈ 0.67. It reaches 1 about 0.75 s
        // in, and from then on curscore equals targetscore. Because the factor includes deltaTime,
        // the count speed depends on the frame rate.
        curscore = Mathf.Lerp(0, targetscore, (Time.time - startShowTime) * Time.deltaTime * showScoreSpeed);

        // The effect turns on at the first counting frame and stays on until the target is
        // reached.
        if (!isscalefinish && !isScoreEffectEnable)
        {
            EnableScoreNumEffect();
        }

        // This branch runs only once per refresh. curscore reaches targetscore only when the
        // clamped factor hits 1.
        if (curscore >= targetscore && !isscalefinish)
        {
            isscalefinish = true;

            var tween = label_score.GetComponent<TweenScale>();
            if (tween != null)
            {
                tween.enabled = false;
                // Sets a fixed scale after stopping the tween; the DisableScoreNumEffect call
                // below then begins a new scale tween from it.
                label_score.transform.localScale = new Vector3(1.125f, 1.0f, 1.0f);
            }

            if (isScoreEffectEnable)
            {
                DisableScoreNumEffect();
            }
        }

        // N0 formats with group separators and no decimals; for example, 1500 shows as "1,500" in
        // a culture that groups with commas.
        label_score.text = string.Format("{0:N0}", curscore);
    }
}
