/*
 * Keeps a stamina count from 0 to 6 that gains one point per 100 seconds of wall-clock time since
 * lastSetTime. The count, lastSetTime and the infinite flag are loaded from PlayerPrefs in Awake
 * and saved in OnDestroy. In infinite mode the count reads and stays at 6.
 */
using UnityEngine;
using System;

//体力管理器
//scene上就一个，挂在一个gameobject上。
public class TiliManager : MonoBehaviour {
	/// <summary>
	/// Index 0 is the currency type and index 1 the price that BuyTili passes to PlayerSystem.
	/// </summary>
	public static readonly int[] buyTiliConst = new int[]{1, 100};//1:秒石 单价：100
	public static readonly int[] buyTiliwuxianCost = new int[]{2, 2};//2:钻石 单价：2
	
	public static Action onTiliChange;
	/// <summary>
	/// Seconds until the next point, refreshed on the checks in Update; set to 0 when full.
	/// </summary>
	int _recoveryRemainTime;//体力恢复飘字显示用
	public int recoveryRemainTime{
		get{return _recoveryRemainTime;}
	}
	
	public bool isWuxian;
	
	int _curTili;
	public int CurTili{
		get{
			if( isWuxian){
				return 6;
			}
			return _curTili;
		}
		// Dropping from full, or any gain, restarts the 100-second recovery clock. Example:
		// setting 5 while at 6 means the next point comes 100 s later. The value is clamped to
		// 0..6, and onTiliChange fires only when the stored value actually changes.
		set{
			
			if(_curTili >= 6 && value < 6){//现有体力大于6，要设置小于6
				lastSetTime = System.DateTime.Now;//之后就恢复体力了
			}
			else if( value > _curTili){
				lastSetTime = System.DateTime.Now;
			}
			int oldTili = _curTili;
			_curTili = value;
			if(_curTili > 6){
				_curTili = 6;
			}
			else if(_curTili < 0){
				_curTili = 0;
			}
			if(oldTili != _curTili && onTiliChange != null){
				onTiliChange();
			}
		}
	}
	System.DateTime lastSetTime;//保持好用

	public static TiliManager Instance{get; private set;} 
	public static void CreateInstance()
	{
		Debug.Log("create TiliManager");
		GameObject go = new GameObject("tili manager");
		Instance = go.AddComponent<TiliManager>();
	}

	void Awake()
	{
		if(Instance == null)
		{
			Instance = this;
		}
		// 5 is the count when nothing is saved.
		_curTili = 5;
		string tiliKey = GetType() + "_tili";
		string lastSetKey = GetType() + "lastSet";
		string wuxianKey = "tiliwuxian";

		if(PlayerPrefs.HasKey(tiliKey)){
			_curTili = PlayerPrefs.GetInt(tiliKey);
			_curTili = Mathf.Clamp(_curTili, 0, 6);
		}
		if(PlayerPrefs.HasKey(lastSetKey))
		{
			lastSetTime = System.DateTime.Parse(PlayerPrefs.GetString(lastSetKey));
		}else
		{
			lastSetTime = System.DateTime.Now;
		}
		Debug.Log("****读取是否体力无限");
		// Any saved value under this key turns infinite mode on, whatever the number.
		if(PlayerPrefs.HasKey(wuxianKey)){
			int wuxian = PlayerPrefs.GetInt(wuxianKey);
			Debug.Log("****是无限" + wuxian);
			isWuxian = true;
		}else{
			isWuxian = false;
		}
	}
	
	public static void SetWuxianTili()
	{
		Debug.Log("****设置体力无限");
		if(Instance != null)
		{
			Debug.Log("****设置体力无限11111111111111111111111111");
			Instance.isWuxian = true;
		} else
		{
			Debug.Log("****TiliManager instance is null");
		}
		string wuxianKey = "tiliwuxian";
		PlayerPrefs.SetInt(wuxianKey, 1);
	}
	
	void OnDestroy()
	{
		if(Instance == this)
		{
			Instance = null;
		}
		string tiliKey = GetType() + "_tili";
		string lastSetKey = GetType() + "lastSet";
		string wuxianKey = "tiliwuxian";
		PlayerPrefs.SetInt(tiliKey, CurTili);
		// DateTime.ToString and the Parse in Awake both use the current culture.
		PlayerPrefs.SetString(lastSetKey, lastSetTime.ToString());
		if(isWuxian){
			PlayerPrefs.SetInt(wuxianKey, 1);
		}
	}
	
	void Update()
	{
		if(CurTili >= 6){
			return;
		}
		if(isWuxian){
			CurTili = 6;
			return;
		}
		// Recovery is checked only every 20th frame.
		if(Time.frameCount % 20 != 0){
			return;
		}
		System.DateTime now = DateTime.Now;
		System.DateTime lastSet = lastSetTime;
		var ts = now - lastSet;
		double delt = ts.TotalSeconds;
		if(delt > 100){
			// Example: 250 s elapsed adds 2 points and moves lastSetTime forward 200 s, so 50 s
			// carry toward the next point.
			CurTili += (int)delt/100;
			lastSetTime = lastSet.AddSeconds((int)delt/100*100);
			if(CurTili >= 6){
				_recoveryRemainTime = 0;
			}
		}else{
			_recoveryRemainTime = 100 - (int)delt;
		}
		
	}
	
	/// <summary>
	/// When PlayerSystem reports enough currency, the point is added in the payment callback;
	/// otherwise the store is shown.
	/// </summary>
	public void BuyTili()
	{
		System.Action Buy = () => {
			CurTili++;
			Debug.Log("cur tili:" + CurTili);
		};
		int jewelType = buyTiliConst[0];
		int cost = buyTiliConst[1];
		
		if(PlayerSystem.Instance.EnoughMoney(jewelType, cost))
		{
			PlayerSystem.Instance.PayMoney(jewelType, cost, Buy, null);
		}
		else
		{
			UIStore.Instance.Show();
		}
	}
	
}
