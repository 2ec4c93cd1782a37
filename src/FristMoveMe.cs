using UnityEngine;

/// <summary>
/// 关卡开始：第一次点击屏幕开始游戏
/// </summary>
public class FristMoveMe : MonoBehaviour
{
    /// <summary>
    /// 点击屏幕开始
    /// </summary>
    public void ClickScreen()
    {
        GameStart1();
    }

    /// <summary>
    /// 冲刺开始：开始后主角由 UIJump 送往 target
    /// </summary>
    public void StartGame(Vector3 target)
    {
        GameStart1();
    }

    /// <summary>
    /// 不冲刺直接开始
    /// </summary>
    public void GameStart1()
    {
        // 开始后 gameState 就不是 Prepare 了
        if (LevelManager.Instance.gameState != GameState.Prepare)
        {
            return;
        }

        GameEvent.OnLevelStart();
        GameCenter.instance.canGo = true;
        GameCenter.instance.StartPlay();

        GameEventSystem eventSys = PlayerSystem.Instance.eventSys;
        if (eventSys.onBreakOut != null)
        {
            eventSys.onBreakOut();
        }
    }
}
