using UnityEngine;

public class CUpdateTip : MonoBehaviour {

    public GameObject target;
	// Update is called once per frame
	void Update () {
        // Refreshes only on every 15th frame, which throttles the upgrade-tip check.
        if(Time.frameCount % 15 == 0)
        {
            GameUlti.TrySetActive(target, GameUlti.HasCUpgrateTip());      
        }

        
	}
}
