/*
 * Hides winEff at start, or logs an error when it is unassigned. When a collider tagged Me enters,
 * it calls LevelManager.Gameover and then shows the effect.
 */
using UnityEngine;

public class WinTrigger : MonoBehaviour {
	public GameObject winEff;

	// Use this for initialization
	void Start () {
		if (winEff != null) {
			winEff.SetActive(false);
		} else {
			Debug.LogError("go name:" + gameObject.name + ". wineff is null");
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.tag == "Me") {
			LevelManager.Instance.Gameover();
			if (winEff != null) winEff.SetActive(true);
		}
	}
}
