/*
 * Gives static access to the scene's game camera and UI camera, found by hierarchy path in Awake.
 * The latest Awake replaces the reference, and any OnDestroy clears it.
 */
using UnityEngine;

public class GRM : MonoBehaviour
{
    public static GRM instance { get; private set; }
    public Camera gameCam;
    public Camera uiCam;
    public Transform ui_jingdu;
    void Awake()
    {
        instance = this;
        gameCam = GameObject.Find("MainCamGroup/Cam/CamShake/MainCamera/").GetComponent<Camera>();
        uiCam = GameObject.Find("UI Root/Camera/").GetComponent<Camera>();
    }

    void OnDestroy()
    {
        instance = null;
    }
}
