using UnityEngine;

public class UIShowSelectSprite : MonoBehaviour {
	UILabel label_;

	// Use this for initialization
	void Awake () {
		label_ = GetComponent<UILabel> ();
		// Without a UILabel the component disables itself, so Update never writes to a null label.
		if (label_ == null) {
			this.enabled = false;
			Debug.Log (this.gameObject.name + "label_ is null");
			return;
		}
	}

	// Update is called once per frame
	void Update () {
		if (LevelManager.Instance != null) {
			label_.text = Data_RecordLevel.Instance.curGetSpriteNum.ToString();
		}
	}
}
