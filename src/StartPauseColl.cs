/*
 * Forwards each press to FristMoveMe.ClickScreen when one exists, and deactivates its own object
 * once LevelManager reports the Playing state. Start resets the static canMoveME.
 */
using UnityEngine;

public class StartPauseColl : MonoBehaviour {
	public static bool canMoveME = false;

	// Use this for initialization
	void Start () {
		canMoveME = false;
	}

	void OnPress(bool p) {
		if (p) {
			FristMoveMe fm = FindObjectOfType<FristMoveMe>();
			if (fm != null) {
				fm.ClickScreen();
			}
		}
	}

	void Update() {
		if (LevelManager.Instance != null && 
		    LevelManager.Instance.gameState == GameState.Playing) {
			gameObject.SetActive(false);
		}
	}
}
