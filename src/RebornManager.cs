/*
 * Offers an ad-based revive after death, limited by maxRebornNum and counted in rebornNum. At the
 * limit, or with no adm.Instance, end runs at once. Otherwise, after offerDelay, a finished ad
 * counts the revive and runs reborn, and the other outcome runs end.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 复活：主角爆炸后，每局可以看一次广告复活
/// </summary>
public class RebornManager : MonoBehaviour
{
    [Tooltip("每局可复活次数")]
    public int maxRebornNum = 1;

    [Tooltip("死亡后多久(真实时间)弹出复活")]
    public float offerDelay = 1f;

    int rebornNum;

    public void CheckReborn(Action reborn, Action end)
    {
        if (rebornNum >= maxRebornNum || adm.Instance == null)
        {
            end();
            return;
        }
        StartCoroutine(Offer(reborn, end));
    }

    IEnumerator Offer(Action reborn, Action end)
    {
        // Real time keeps the wait working even when timeScale is zero.
        float t = Time.realtimeSinceStartup + offerDelay;
        while (Time.realtimeSinceStartup < t)
        {
            yield return null;
        }
        // 广告接口：看完复活，没看完结束
        adm.Instance.ShowAd("YOUR_AD_PLACEMENT_ID", () =>
        {
            rebornNum++;
            reborn();
        }, end);
    }
}
