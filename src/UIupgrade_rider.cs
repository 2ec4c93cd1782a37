/*
 * Ride upgrade panel. On Start it collects its UpcheckBase_rider children, looks up rideData by
 * rideid, and has each child refresh against this panel.
 */
using UnityEngine;

/// <summary>
/// 坐骑升级面板（UIupgrade1 的坐骑版）
/// </summary>
public class UIupgrade_rider : MonoBehaviour {

    [Tooltip("坐骑id")]
    public string rideid;

    [HideInInspector]
    public Data_Ride rideData;

    UpcheckBase_rider[] checkList;

    void Start()
    {
        // Passing true includes inactive children, so hidden checks still refresh.
        checkList = base.gameObject.GetComponentsInChildren<UpcheckBase_rider>(true);
        rideData = Data_Util.GetRide(rideid);
        RefreshUI();
    }

    /// <summary>
    /// 刷新ui
    /// </summary>
    public void RefreshUI()
    {
        for (int i = 0; i < checkList.Length; i++)
        {
            var v = checkList[i];
            if (v == null)
            {
                continue;
            }
            v.Refresh(this);
        }
    }
}
