/*
 * Each frame, pins the target UI transform over this world object. It projects the object's
 * position through the game camera to screen space, then back out through the UI camera. The
 * cameras and target are fetched lazily from GRM.instance, and a frame is skipped while any of
 * them is missing.
 */
using UnityEngine;

public class UI_Pos : MonoBehaviour {
    public Transform target;
    Camera gameCam;
    Camera uiCam;
    void Update()
    {
        if (gameCam == null||uiCam==null)
        {
            gameCam = GRM.instance.gameCam;
            uiCam = GRM.instance.uiCam;
        }
        if (gameCam == null || uiCam == null)
            return;
        if (target == null)
        {
            target = GRM.instance.ui_jingdu;
            if (target == null)
                return;
        }
        Vector3 pos = gameCam.WorldToScreenPoint(transform.position);
        pos.z = 0;
        target.position = uiCam.ScreenToWorldPoint(pos);

    }
}
