/*
 * DO starts the lock object's TweenRotation and makes the egg sprite visible. Both references are
 * set in the inspector.
 */
using System;
using UnityEngine;

public class eggUnlockEggRefresh : MonoBehaviour {
	public GameObject lock_go;
	public UI2DSprite eggSprite;

	public Action onFinish;
	
	// Use this for initialization
	void Start() {
		
	}

	public void DO() {
		var tween = lock_go.GetComponent<TweenRotation>();
		
		tween.enabled = true;
		eggSprite.enabled = true;

	}

	
	
}
