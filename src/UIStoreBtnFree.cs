/*
 * A click gives 200 gold inside the ad callback when an ad manager instance exists, or gives it at
 * once when there is none.
 */
using System;
using UnityEngine;

/// <summary>
/// 商店 免费领取
/// </summary>
public class UIStoreBtnFree : MonoBehaviour {

    void OnClick()
    {
        Action palyAd = delegate
        {
            Debug.Log("添加200金币");
            PlayerSystem.Instance.moneySys.Gold += 200;
        };

        if (adm.Instance != null)
        {
            adm.Instance.ShowAd("YOUR_AD_ZONE_ID", palyAd);
        }
        else
        {
            palyAd();
        }
    }

}
