/*
 * Shows the level's collected gold count on the attached UILabel every frame. DoDouble scales the
 * label up and plays a sound at once, doubles the shown count after 0.5 s, and scales the label
 * back down after 2 s.
 */
using UnityEngine;

public class UIShowCollectGold : MonoBehaviour {
	UILabel label_;

	[HideInInspector]
	public bool isDouble;
	// Use this for initialization
	void Awake () {
		label_ = GetComponent<UILabel> ();
		// Disabling the component keeps Update from writing to a missing label.
		if (label_ == null) {
			this.enabled = false;
			Debug.Log (this.gameObject.name + "label_ is null");
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (LevelManager.Instance != null) {
			int val = Data_RecordLevel.Instance.curGetGoldNum;

			// The stored count is not changed; only the shown value doubles.
			if (isDouble) {
				val *= 2;
			}
			label_.text = val.ToString ();
		}
	}

    /// <summary>
    /// 双倍奖励金币。
    /// </summary>
    public void DoDouble()
    {
        Invoke("SetDouble", 0.5f);
        Da();
        Invoke("Xiao", 2f);
    }
    void Da()
    {
        TweenScale.Begin(gameObject, 0.1f, new Vector3(3, 2, 2));
        GetComponent<AudioSource>().Play();
    }
    void Xiao()
    {
        TweenScale.Begin(gameObject, 0.1f, new Vector3(0.7f, 0.5f, 1));
    }
	void SetDouble(){
		isDouble = true;
	}
}
