/*
 * End-of-level egg panel, created once under UIRoot by CheckInstance and filled by Init. Init
 * takes the pending ad egg if there is one, otherwise every egg collected this level, and clears
 * the source so the eggs show only once. Each click on the background or any item opens the next
 * item in order. Once all are open, a click after REWARD_DELAY closes the panel and runs onClose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 结算时开蛋：本局得到的蛋，或者看广告得到的蛋。点一下开一个，全部开完领到奖励后再点一下关闭
/// </summary>
public class UIEndUnlockEggs : MonoBehaviour
{
    const string PREFAB_PATH = "UI/endUnlockEggs";
    const string ITEM_PATH = "UI/endUnlockEggItem";
    /// <summary>
    /// UIEndEggUnlockItem 开蛋后过这么久才把奖励加上
    /// </summary>
    const float REWARD_DELAY = 3f;

    public static UIEndUnlockEggs Instance { get; private set; }

    public static void CheckInstance()
    {
        if (Instance == null)
        {
            var prefab = Resources.Load<GameObject>(PREFAB_PATH);
            var root = FindObjectOfType<UIRoot>();
            var go = NGUITools.AddChild(root.gameObject, prefab);
            Instance = go.GetComponent<UIEndUnlockEggs>();
        }
    }

    [Tooltip("蛋的父物体")]
    public GameObject grid;
    [Tooltip("点击继续的背景")]
    public GameObject bg;

    List<UIEndEggUnlockItem> items = new List<UIEndEggUnlockItem>();
    int openedCount;
    /// <summary>
    /// Starting at minus the delay lets a panel with no eggs close on its first click.
    /// </summary>
    float lastOpenTime = -REWARD_DELAY;
    Action onClose;

    void Awake()
    {
        UIEventListener.Get(bg).onClick += ClickNext;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Init(Action onClose)
    {
        this.onClose = onClose;
        var ids = new List<string>();
        var adEgg = Data_record.Instance.adEggUnlockID;
        if (!string.IsNullOrEmpty(adEgg))
        {
            ids.Add(adEgg);
            Data_record.Instance.adEggUnlockID = string.Empty;
        }
        else if (LevelManager.Instance != null)
        {
            ids.AddRange(LevelManager.Instance.eggGetList);
            LevelManager.Instance.eggGetList.Clear();
        }

        var prefab = Resources.Load<GameObject>(ITEM_PATH);
        for (int i = 0; i < ids.Count; i++)
        {
            var item = NGUITools.AddChild(grid, prefab).GetComponent<UIEndEggUnlockItem>();
            UIEventListener.Get(item.gameObject).onClick += ClickNext;
            item.DoRefreshEgg(ids[i]);
            items.Add(item);
        }
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    void ClickNext(GameObject go)
    {
        if (openedCount < items.Count)
        {
            items[openedCount++].DoOpen();
            lastOpenTime = Time.time;
        }
        else if (Time.time > lastOpenTime + REWARD_DELAY)
        {
            // Destroy takes effect at the end of the frame, so onClose still runs.
            Destroy(gameObject);
            if (onClose != null)
            {
                onClose();
            }
        }
    }
}
