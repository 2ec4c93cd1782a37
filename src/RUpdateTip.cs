using UnityEngine;

public class RUpdateTip : MonoBehaviour {
    public GameObject target;
	// Update is called once per frame
	void Update () {
	    // Checks every 14 frames and shows target while HasRUpgrateTip is true.
	    if(Time.frameCount%14==0)
        {
            GameUlti.TrySetActive(target, GameUlti.HasRUpgrateTip());
        }
	}
}
