/*
 * Base for one item button on the item bar: subclasses supply the count, the lock rule, the use
 * action and the decrement, and this class handles clicks and display. Widget references are
 * looked up once through a UI_Link on the same object. Each frame Update rereads the count and
 * picks the locked, not-enough or can-use look. A click that passes the lock and count checks uses
 * the item, lowers the count only if the use succeeded, hides this button and fires onUse.
 */
using System;
using UnityEngine;

public abstract class UIDaoJuItemBase : MonoBehaviour {
	[NonSerialized] //编辑器不再序列化 
	GameObject go_lock;
	[NonSerialized] //编辑器不再序列化 
	GameObject go_unlock;
	[NonSerialized] //编辑器不再序列化 
	UILabel labelNum;
	[NonSerialized] //编辑器不再序列化 
	UISprite spriteBgColor;
	[NonSerialized] //编辑器不再序列化 
	GameObject btn;
	[NonSerialized] //编辑器不再序列化 
	TweenScale tweenScalePaopao;
	[NonSerialized] //编辑器不再序列化 
	Collider2D btnCollider;
	[NonSerialized] //编辑器不再序列化 
	GameObject go_uselock;
	
	private readonly Color canUseColor = new Color (88F / 255, 248F / 255, 1F);
	private readonly Color lockedColor = new Color (0F, 0F, 0F, 0F);
	private readonly Color notEnoughColor = new Color(1,0,0);
	
	public Action onUse;
	
	protected int num;

	private bool isGetRef;
	
	private void GetRef() {
		if (isGetRef) {
			return;
		}
		isGetRef = true;
		
		UI_Link link = GetComponent<UI_Link>();
		if (link == null) {
			Debug.LogError("no link:" + gameObject.name);
			
		} else {
			link.TryGet("lock", ref go_lock);
			link.TryGet("unlock", ref go_unlock);
			link.TryGet("num", ref labelNum);
			link.TryGet("btn", ref btn);
			// The same "btn" entry is read three times, once each for its GameObject, TweenScale
			// and Collider2D.
			link.TryGet("btn", ref tweenScalePaopao);
			link.TryGet("btn", ref btnCollider);
			link.TryGet("uselock", ref go_uselock);
			
			go_uselock.SetActive(false);
		}
	}

	void Start() {
		GetRef();
		
		if (btn != null){
			UIEventListener.Get(btn).onClick += ClickUse;
		}
		
		num = GetNum();
	}

	void ClickUse(GameObject go) {
		if (IsLocked()) {
			return;
		}

		if (num <= 0) {
			return;
		}

		// Only a successful use calls ReduceNum, so a failed use keeps the count but still hides
		// the button below.
		var ret = UseItem();
		if (ret) {
			ReduceNum();
		}
		
		gameObject.SetActive(false);
		
		if (onUse != null) {
			onUse.Invoke();
		}
	}

	protected abstract int GetNum();
	protected abstract bool UseItem();
	protected abstract void ReduceNum();
	protected abstract bool IsLocked();
	/// <summary>
	/// The lock state wins over the count: a locked item shows the locked look even when it has
	/// items left.
	/// </summary>
	void Update() {
		num = GetNum();
		
		if (IsLocked()) {
			ShowLocked();
		} else {
			if (num <= 0) {
				ShowNotEnough();
			} else {
				ShowCanUse();
			}
		}
		if (labelNum != null) {
			labelNum.text = num.ToString();
		}
	}

	private void ShowCanUse() {
		gameObject.GetComponent<TweenScale>().enabled = true;
		GameUlti.TrySetActive(go_lock, false);
		GameUlti.TrySetActive(go_unlock, true);
		GameUlti.TrySetActive(go_uselock, false);
		if (labelNum != null) {
			labelNum.color = canUseColor; 	
		}
		
		if (spriteBgColor != null) {
			spriteBgColor.color = canUseColor;
		}
		if (tweenScalePaopao != null) {
			tweenScalePaopao.enabled = true;	
		}
		

	}
	

	/// <summary>
	/// Leaves the label and sprite colours as they were and only swaps the lock, unlock and uselock
	/// objects.
	/// </summary>
	private void ShowLocked() {
		gameObject.GetComponent<TweenScale>().enabled = false;
		GameUlti.TrySetActive(go_lock, true);
		GameUlti.TrySetActive(go_unlock, false);
		GameUlti.TrySetActive(go_uselock, true);
		
	}
	
	private void ShowNotEnough() {
		gameObject.GetComponent<TweenScale>().enabled = false;
		GameUlti.TrySetActive(go_lock, false);
		GameUlti.TrySetActive(go_unlock, true);
		GameUlti.TrySetActive(go_uselock, true);
		if (labelNum != null) {
			labelNum.color = notEnoughColor; 	
		}
		
		if (spriteBgColor != null) {
			spriteBgColor.color = notEnoughColor;
		}
		if (tweenScalePaopao != null) {
			tweenScalePaopao.enabled = false;	
		}
		
	}
}
