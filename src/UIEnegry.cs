/*
 * Shows energy as a fraction of GameCenter.maxEnergy and toggles the ready marker. When GameCenter
 * allows, a click spends energy and sets the player's enegryFast to chongpoFast.
 */
using UnityEngine;

/// <summary>
/// 能量条，能量够时点击冲破
/// </summary>
public class UIEnegry : MonoBehaviour
{
    [Tooltip("能量进度")]
    public UISprite bar;

    [Tooltip("可以冲破时显示")]
    public GameObject canChongpoGo;

    [Tooltip("冲破时给主角的加速")]
    public float chongpoFast = 3000f;

    public void Refresh()
    {
        GameCenter gc = GameCenter.instance;
        if (bar != null)
        {
            bar.fillAmount = gc.nowEnegry / GameCenter.maxEnergy;
        }
        if (canChongpoGo != null)
        {
            GameUlti.TrySetActive(canChongpoGo, gc.canChongpo);
        }
    }

    /// <summary>
    /// 点击能量条冲破
    /// </summary>
    void OnClick()
    {
        GameCenter gc = GameCenter.instance;
        if (!gc.canChongpo)
        {
            return;
        }
        GameObject me = GameUlti.GetMeInLevel();
        if (me == null)
        {
            return;
        }
        // Energy is spent only after the player is found, so a missing player costs nothing.
        gc.UseEnegry();
        me.GetComponent<Me>().enegryFast = chongpoFast;
    }
}
