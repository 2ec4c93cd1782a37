/*
 * HitAgg restarts this object's UITweener from the beginning. Without a tweener it does nothing.
 */
using UnityEngine;

/// <summary>
/// 蜘蛛距离提示，蜘蛛被击退时的反馈
/// </summary>
public class ShowDis : MonoBehaviour
{
    public void HitAgg()
    {
        UITweener tw = GetComponent<UITweener>();
        if (tw != null)
        {
            tw.ResetToBeginning();
            tw.PlayForward();
        }
    }
}
