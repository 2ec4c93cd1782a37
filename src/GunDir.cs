/*
 * On each left click, turns this object to face the world point under the cursor, 2.8 units in
 * front of the main camera.
 */
using UnityEngine;

public class GunDir : MonoBehaviour {

    Vector3 Target;

    // Update is called once per frame
    void Update()
    {
        if (GameInput.GetMouseButtonDown(0))

        {
            Vector3 TargetSceen = new Vector3(GameInput.mousePosition .x, GameInput.mousePosition.y, 2.8f);

            Target = Camera.main.ScreenToWorldPoint(TargetSceen);

            Debug.Log(Target);
            transform.LookAt(Target);

        }
    }
    
}
