/*
 * Opens and refreshes a single quest panel loaded from Resources. Its grid holds either three
 * random-mission rows or one achievement row per id in Data_Util.ChengJiuIDs. Both kinds of row
 * come from the same item prefab with one of the two row components enabled, and switching mode
 * destroys the rows of the other kind. The static Instance is assigned only when the panel is
 * created under a parent. After game over, Update runs once and schedules a reset for each
 * finishable mission through Finish1–Finish3 at staggered delays.
 */
using UnityEngine;

public class UI_QuestMissionManager : MonoBehaviour {
    public bool isChengjiu;
    UI_Quest_Mission[] missionItem;
    UI_Quest_chengjiu[] chengjiuItems;
    public UIPlayAnimation playAnim;
    int resetcount;
    float timeCounter;
    /// <summary>
    /// Indexed by mission row; a slot stays null when that row could not finish, and
    /// Finish1–Finish3 read slots 0–2.
    /// </summary>
    System.Action[] finishAction;
    /// <summary>
    /// Delays are handed out in order to finishable rows only: with rows 0 and 2 finishable,
    /// Finish1 runs after 1 s and Finish3 after 3 s.
    /// </summary>
    float[] waitTimes = new float[] { 1f, 3f, 5f };

    public static UI_QuestMissionManager Instance { get; private set; }

    public static void ShowQuestPanel(Transform parent, bool ischengjiu = false)
    {
        if (Instance != null)
        {
            // Reopening in the same mode keeps the existing rows; only a mode change rebuilds
            // them.
            bool modeChanged = Instance.isChengjiu != ischengjiu;
            Instance.isChengjiu = ischengjiu;
            Debug.LogError(" is exist");
            Instance.gameObject.SetActive(true);
            if (modeChanged)
            {
                Instance.Refresh();
            }
            UIPlayAnimation playAnimation = Instance.gameObject.GetComponent<UIPlayAnimation>();
            if (playAnimation)
            {
                playAnimation.Play(false, false);
            }
            return;
        }
        GameObject prefab = Resources.Load<GameObject>("UI/Quests");
        if (prefab == null)
        {
            Debug.LogError("UI/Quests has no asset");
            return;
        }
        if (parent != null)
        {
            // The new panel is placed at the parent's origin with unit scale.
            GameObject go = NGUITools.AddChild(parent.gameObject, prefab);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            Instance = go.GetComponent<UI_QuestMissionManager>();
        }
        Instance.isChengjiu = ischengjiu;
        Instance.Refresh();
    }

    void Refresh()
    {
        if (isChengjiu)
        {
            RefreshChengjiu();
        }
        else
        {
            RefreshMission();
        }
    }

    void RefreshChengjiu()
    {
        string[] ids = Data_Util.ChengJiuIDs;
        int count = ids.Length;
        // Mission rows are destroyed and the array is nulled so the next RefreshMission builds new
        // ones.
        if (missionItem != null)
        {
            for (int i = missionItem.Length - 1; i >= 0; i--)
            {
                Destroy(missionItem[i].gameObject);
            }
            missionItem = null;
        }
        chengjiuItems = new UI_Quest_chengjiu[count];
        for (int i = 0; i < count; i++)
        {
            chengjiuItems[i] = CreateChengjiu();
            // The id is set before RefreshUI runs in the loop below.
            chengjiuItems[i].id = ids[i];
        }
        UIGrid grid = GetComponentInChildren<UIGrid>();
        // Asks the grid to lay out the newly added children.
        grid.repositionNow = true;
        for (int i = 0; i < count; i++)
        {
            chengjiuItems[i].RefreshUI();
        }
    }

    void RefreshMission()
    {
        // The loop below reads RandomMissionManager.Instance again rather than this local copy, so
        // a freshly created manager is used.
        RandomMissionManager missionManager = RandomMissionManager.Instance;
        if (missionManager == null)
        {
            RandomMissionManager.CreateInstance();
        }
        // Three rows, matching the three finishAction slots and Finish handlers;
        // endlessMissionDatas must hold at least three entries.
        int count = 3;
        if (chengjiuItems != null)
        {
            for (int i = chengjiuItems.Length - 1; i >= 0; i--)
            {
                Destroy(chengjiuItems[i].gameObject);
            }
            chengjiuItems = null;
        }
        // Existing mission rows are reused and only their data is redrawn.
        if (missionItem == null)
        {
            missionItem = new UI_Quest_Mission[count];
            for (int i = 0; i < count; i++)
            {
                missionItem[i] = CreateQuest();
                // The index ties each row to its slot in endlessMissionDatas.
                missionItem[i].index = i;
            }
            UIGrid grid = GetComponentInChildren<UIGrid>();
            grid.repositionNow = true;
        }
        for (int i = 0; i < count; i++)
        {
            missionItem[i].RefreshUI(RandomMissionManager.Instance.endlessMissionDatas[i]);
        }
    }

    public UI_Quest_Mission CreateQuest()
    {
        // Returns null when there is no child named Grid or the prefab at
        // GameConfig.ui_questItemPath fails to load.
        Transform grid = transform.Find("Grid");
        GameObject prefab = Resources.Load<GameObject>(GameConfig.ui_questItemPath);
        if (grid != null && prefab != null)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
            go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            // The prefab carries both row components; only the mission one stays enabled.
            go.GetComponent<UI_Quest_chengjiu>().enabled = false;
            go.GetComponent<UI_Quest_Mission>().enabled = true;
            return go.GetComponent<UI_Quest_Mission>();
        }
        return null;
    }

    public UI_Quest_chengjiu CreateChengjiu()
    {
        Transform grid = transform.Find("Grid");
        GameObject prefab = Resources.Load<GameObject>(GameConfig.ui_questItemPath);
        if (grid != null && prefab != null)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
            go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            go.GetComponent<UI_Quest_Mission>().enabled = false;
            go.GetComponent<UI_Quest_chengjiu>().enabled = true;
            return go.GetComponent<UI_Quest_chengjiu>();
        }
        return null;
    }

    public static void HideQuestPanel()
    {
        Debug.Log("hide quest panel");
        if (Instance != null)
        {
            Instance.Hide();
        }
    }

    /// <summary>
    /// Only plays the panel animation; the panel object stays active.
    /// </summary>
    public void Hide()
    {
        if (playAnim != null)
        {
            playAnim.Play(false, false);
            Debug.Log("hide");
        }
        Debug.Log("???");
    }

    void Awake()
    {
        if (RandomMissionManager.Instance != null)
        {
            RandomMissionManager.Instance.CheckMissions();
        }
    }

    /// <summary>
    /// Editor reset callback; fills playAnim from this object when it is not assigned.
    /// </summary>
    void Reset()
    {
        if (playAnim == null)
        {
            playAnim = GetComponent<UIPlayAnimation>();
        }
    }

    void Update()
    {
        // Nothing shown lowers resetcount, so the game-over handling runs at most once per
        // component.
        if (resetcount > 0)
        {
            return;
        }
        if (LevelManager.Instance != null && LevelManager.Instance.gameState == GameState.Gameover && missionItem != null)
        {
            resetcount++;
            finishAction = new System.Action[3];
            for (int i = 0; i < missionItem.Length; i++)
            {
                if (missionItem[i].data_.CanFinish())
                {
                    // A per-iteration copy, so each closure keeps its own row index instead of the
                    // shared loop variable.
                    int tmpindex = i;
                    finishAction[i] = () =>
                    {
                        // Passing false skips the ad and clears the mission at once.
                        missionItem[tmpindex].ResetMission(false);
                        NotificationCenter.Instance.PostNotification(this, "CameraShake");
                        GameObject camera = GameObject.Find("UI Root/Camera");
                        if (camera != null)
                        {
                            UIPlaySound sound = camera.GetComponent<UIPlaySound>();
                            if (sound != null)
                            {
                                sound.Play();
                            }
                        }
                    };
                }
            }
            int waitIndex = 0;
            for (int i = 0; i < finishAction.Length; i++)
            {
                if (finishAction[i] != null)
                {
                    // Calls by name: if only row 1 can finish, this invokes Finish2 after 1 s.
                    Invoke("Finish" + (i + 1), waitTimes[waitIndex++]);
                }
            }
        }
    }

    void Finish1()
    {
        if (finishAction[0] != null)
        {
            finishAction[0]();
        }
    }

    void Finish2()
    {
        if (finishAction[1] != null)
        {
            finishAction[1]();
        }
    }

    void Finish3()
    {
        if (finishAction[2] != null)
        {
            finishAction[2]();
        }
    }
}
