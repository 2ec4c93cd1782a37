/*
 * Runs the double-gold offer on the win screen. Each time the panel is enabled after game over, it
 * doubles the reward at once and removes the offer when the player already has double gold.
 * Otherwise it removes the offer when fewer than four coins were collected. Pressing the offer's
 * button shows an ad with doubling as its callback, or doubles directly when no ad manager exists.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class UIWinGetGold : MonoBehaviour {
	[Tooltip("获取双倍奖励的UI")]
	public GameObject go_GetDouble;
	[Tooltip("获取装备奖励的按钮")]
	public GameObject go_VButton;	

	//-----------------------------------------------------------------

	private bool isGetRef;
	private bool isHideGameOver;
	
	//-----------------------------------------------------------------
	
	private void GetRef() {
		if (isGetRef) {
			return;
		}
		isGetRef = true;
		
		// Inspector references win, and only empty fields are filled from the child paths.
		if (go_GetDouble == null) {
			go_GetDouble = transform.Find("get_double").gameObject;
		}
		
		if (go_VButton == null) {
			go_VButton = transform.Find("get_double/Vboutton").gameObject;
		}
		
		if (go_VButton != null){
			UIEventListener.Get(go_VButton).onClick += Btn_Double;
		}
	}
	
	//-----------------------------------------------------------------
	private void Start() {
		GetRef();
	}

	/// <summary>
	/// GetRef is called here too because OnEnable can run before Start.
	/// </summary>
	private void OnEnable() {
		GetRef();
		if (LevelManager.Instance != null&&LevelManager.Instance.gameState == GameState.Gameover) {
			if (PlayerSystem.Instance.isDoubleGold) {
				DoubleDO();
				if (go_GetDouble!=null) {
					Destroy(go_GetDouble);
				}
			} else {
				int currentGoldNum = Data_RecordLevel.Instance.curGetGoldNum;
				//小于4枚金币 去掉金币加倍的UI
				if (currentGoldNum < 4) {
					if (go_GetDouble!=null) {
						Destroy(go_GetDouble);
					}
				}
			}
		}
		
	}
	
	private void Update() {
		if (LevelManager.Instance != null && LevelManager.Instance.gameState == GameState.Gameover) {
			if (!isHideGameOver) {
				isHideGameOver = true;
				if (GameCenter.instance.nowBlood > 0) {
				}
			}
		}
	}
	
	//-----------------------------------------------------------------

	private void Btn_Double(GameObject go) {
		if(adm.Instance != null){
			adm.Instance.ShowAd("YOUR_AD_PLACEMENT_ID", DoubleDO);
		}else{
			DoubleDO();
		}
		
	}

	/// <summary>
	/// 奖励金币翻倍
	/// </summary>
	private void DoubleDO() {
		Debug.Log("金币加倍");
		if (go_GetDouble!=null) {
			TweenPosition TP;
			TP = go_GetDouble.GetComponent<TweenPosition>();
			// Reverses the offer panel's slide tween before asking the gold display to double.
			TP.PlayReverse();
			TP.ResetToBeginning();
		}
		UIShowCollectGold showCollectGold = GameObject.FindObjectOfType<UIShowCollectGold>();
		if (showCollectGold!=null) {
			showCollectGold.DoDouble();
		}
	}

	
}
