/*
 * Keeps a tip object in step with whether any upgrade is available, polling every five seconds
 * while enabled.
 */
using UnityEngine;

public  class UIUpgrateTipActive : MonoBehaviour
{
    public GameObject tip;

    void OnEnable()
    {
        if (tip != null)
        {
            tip.SetActive(false);
        }



        // Cancelling first keeps a second repeating schedule from stacking when the object is
        // enabled again.
        CancelInvoke("Check");
        InvokeRepeating("Check", 0f, 5);
    }


    void Check()
    {
        bool ishavetip = GameUlti.HasUpgrateTip();

        Debug.Log("是否可以升级：" + ishavetip);
        GameUlti.TrySetActive(tip, GameUlti.HasUpgrateTip());
    }
}
