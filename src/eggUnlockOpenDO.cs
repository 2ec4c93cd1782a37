/*
 * DO stops the lock's tweens, resets its pose and plays the eggopen clip from the start.
 */
using UnityEngine;

public class eggUnlockOpenDO : MonoBehaviour {
	public Animation anim;
	public GameObject lock_go;
	public TweenPosition tp;
	
	private float needTime = 0;
	private float openTime = 0;

	public bool IsOpening {
		get {
			// Example: opened at 10 s with a 2 s clip, this is true strictly between 10 and 12.
			// Before any DO it is false, since both times are zero.
			return Time.time > openTime && Time.time < openTime + needTime;
		}
	}

	public void DO() {
		tp.enabled = false;
		var tweeners = lock_go.GetComponents<UITweener>();
		foreach (var tweener in tweeners) {
			tweener.enabled = false;
		}
		lock_go.transform.localScale = Vector3.one;
		lock_go.transform.rotation = Quaternion.identity;
		
		anim.enabled = true;
		
		anim["eggopen"].time = 0;
		anim.Play();
		
		openTime = Time.time;
		needTime = anim["eggopen"].length;
	}
}
