/*
 * Tracks whether the remove-ads purchase was made and starts that purchase through PlayerSystem,
 * with route and price taken from removeIdCost. On success the flag is set in memory and 300 Gold
 * is added; the flag reaches PlayerPrefs only through SaveData.
 */
using System;
using UnityEngine;

/// <summary>
/// 记录付费的各种数据
/// </summary>
public class OtherSystem : I_System
{
    #region fields

    bool _ispayRemoveAD;

    //去除广告的价格
    public readonly int[] removeIdCost = new int[] { 2, 6 };
    #endregion

    #region properties

    public bool IsPayRemoveAD
    {
        get
        {
            return _ispayRemoveAD;
        }
    }

    public void RemoveAD()
    {
        Action buySucceed = () =>
        {
            Debug.Log("购买去除广告成功");
            _ispayRemoveAD = true;
            PlayerSystem.Instance.moneySys.Gold += 300;
        };

        // removeIdCost[0] picks the route: 1 pays removeIdCost[1] through PayMoney, and 2 pays it
        // through PayRMB. With {2, 6} this calls PayRMB(6, ...); any other first value does
        // nothing.
        if (removeIdCost[0] == 1)
        {
            PlayerSystem.Instance.PayMoney(removeIdCost[1], buySucceed, null);
        }
        else if (removeIdCost[0] == 2)
        {
            PlayerSystem.Instance.PayRMB(removeIdCost[1], buySucceed);
        }
    }
    #endregion

    #region functions

    public void SaveData()
    {
        PlayerPrefs.SetInt(this.GetType() + "_isRemoveAD", _ispayRemoveAD ? 1 : 0);
    }

    public void LoadData()
    {
        if (PlayerPrefs.HasKey(this.GetType() + "_isRemoveAD"))
        {
            _ispayRemoveAD = PlayerPrefs.GetInt(this.GetType() + "_isRemoveAD") == 1 ? true : false;
        }
    }
    #endregion

}
