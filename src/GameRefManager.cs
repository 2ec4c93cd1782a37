/*
 * Publishes scene references through a static instance: the game camera, the UI camera, a UI
 * transform and the Me component. Awake finds them by path, and OnDestroy clears the instance.
 */
using UnityEngine;

public class GameRefManager : MonoBehaviour
{
	static public GameRefManager instance {get; private set;}
	
	public Camera gameCam;	
	public Camera uiCam;

	public Transform ui_jingdu;

	public Me me;
	
    void Awake() {
        instance = this;

		// load ref
		gameCam = GameObject.Find("MainCamGroup/Cam/CamShake/MainCamera/").GetComponent<Camera>();
		uiCam = GameObject.Find("UI Root/Camera/").GetComponent<Camera>();
		ui_jingdu = GameObject.Find("UI Root/SpritPerUI/").GetComponent<Transform>();
		me = GameObject.Find("GameCenter/Me").GetComponent<Me>();
    }

    void OnDestroy() {
        instance = null;
    }
}
