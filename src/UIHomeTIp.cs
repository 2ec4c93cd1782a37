/*
 * On every enable, shows hometip only when GameUlti.HasUpgrateTip returns true.
 */
using UnityEngine;

public class UIHomeTIp : MonoBehaviour {
    public GameObject hometip;
    void OnEnable() {
        hometip.TrySetActive(GameUlti.HasUpgrateTip());
    }
}
