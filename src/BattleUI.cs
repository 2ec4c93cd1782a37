/*
 * Holds the in-level pause state and the lottery panel, reachable through Instance while the
 * object exists. Pause and Resume set IsPause and show or hide the pause panel. OpenChoujiang
 * shows the lottery panel and wires its back button to hide the panel and then run the caller's
 * callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 关卡内的界面：暂停、抽奖
/// </summary>
public class BattleUI : MonoBehaviour
{
    public static BattleUI Instance { get; private set; }

    public bool IsPause;

    [Tooltip("暂停界面")]
    public GameObject pausePanel;

    [Tooltip("关卡内的抽奖界面")]
    public EggGetUI choujiang;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 暂停按钮
    /// </summary>
    public void Pause()
    {
        IsPause = true;
        if (pausePanel != null)
        {
            pausePanel.SetActive(true);
        }
    }

    /// <summary>
    /// 继续按钮
    /// </summary>
    public void Resume()
    {
        IsPause = false;
        if (pausePanel != null)
        {
            pausePanel.SetActive(false);
        }
    }

    /// <summary>
    /// 打开抽奖，关闭时回调
    /// </summary>
    public void OpenChoujiang(Action onClose)
    {
        if (choujiang == null)
        {
            Debug.LogError("没有抽奖界面");
            // Without a lottery panel the callback still runs at once, so the caller's flow
            // carries on after the logged error.
            onClose();
            return;
        }
        // The handler is replaced on each open, so only the most recent onClose runs when the
        // panel is closed.
        choujiang.onclickBack = () =>
        {
            choujiang.gameObject.SetActive(false);
            onClose();
        };
        choujiang.gameObject.SetActive(true);
    }
}
