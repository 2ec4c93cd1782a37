/*
 * Drives an egg-opening reward panel. DoRefreshEgg looks up the egg record, swaps the egg sprite,
 * picks one entry at random from the egg's semicolon-separated reward list into rewardInfo, and
 * starts the refresh animation. DoOpen then reads that entry's prefix, shows the matching effect
 * and amount, and credits the amount to the player after three seconds. DoRefreshEgg must
 * therefore run before DoOpen, because rewardInfo is the only state passed between them.
 */
using UnityEngine;
using System.Collections;
using Data;
using System.Collections.Generic;

public class UIEndEggUnlockItem : MonoBehaviour
{
	public string rewardInfo;
	public UILabel label_num;
	[Tooltip("金币特效")]
	public GameObject goldEff;
	[Tooltip("钻石特效")]
	public GameObject dimEff;
	[Tooltip("蜜蜂特效")]
	public GameObject beeEff;
	[Tooltip("蝉特效")]
	public GameObject chanEff;
	[Tooltip("瓢虫特效")]
	public GameObject bugEff;
	[Tooltip("治疗特效")]
	public GameObject bloodEff;
	[Tooltip("护盾特效")]
	public GameObject shellEff;
	[Tooltip("减速特效")]
	public GameObject slowTimeEff;
	[Tooltip("击退蜘蛛的特效")]
	public GameObject hitSpiderEff;

	public UI2DSprite sprite_egg;
	
	/// <summary>
	/// Holds the effect objects that HideAllEff switches off. It is filled in Awake, so that must
	/// run before any reward is shown. The gold and diamond effects are not in the list and are
	/// hidden directly instead.
	/// </summary>
	List<GameObject> effList = new List<GameObject> ();
	

	public void Awake(){
		effList.Add (slowTimeEff);
		effList.Add (shellEff);
		effList.Add (bloodEff);
		effList.Add (bugEff);
		effList.Add (chanEff);
		effList.Add (beeEff);
		effList.Add (hitSpiderEff);
		if (goldEff != null)
			goldEff.TrySetActive (false);
		if (dimEff != null)
			dimEff.TrySetActive (false);
	}

	//开始动画= =
	public void DoOpen(){
		SetShowReward ();
		// The reward is set up before the open animation component runs, so the effect and label
		// are already in place when it plays.
		GetComponent<eggUnlockOpenDO> ().DO ();
	}

	public void DoRefreshEgg(string ID, System.Action onFinish = null){
		Data_egg egg = Data_Util.GetEgg (ID);
		// Loads the sprite from Resources at "egg/" plus the picture name. If nothing loads, the
		// previous sprite stays.
		Sprite sprite = Resources.Load<Sprite> ("egg/" + egg.picture);
		if(sprite != null){
			sprite_egg.sprite2D = sprite;
		}
        //随机获取奖励
        string rewards = egg.reward;
        string[] randomR = rewards.Split(';');
        // The integer Random.Range excludes its upper bound, so the index falls in [0, Length).
        // For example, "gold:100;bee:2" gives two entries, and index 0 or 1 is picked. An empty
        // reward string gives one empty entry, which matches no prefix later.
        rewardInfo = randomR[UnityEngine.Random.Range(0, randomR.Length)];
        eggUnlockEggRefresh refresh = GetComponent<eggUnlockEggRefresh>();

		refresh.DO ();
		// The callback is replaced only when one is given; otherwise whatever the component
		// already holds is kept.
		if(onFinish != null)
			refresh.onFinish = onFinish;
	}


	//显示奖励===
	void SetShowReward(){
		dimEff.TrySetActive (false);
		goldEff.TrySetActive (false);
        Debug.Log("开启蛋:" + rewardInfo);
		// The first matching prefix wins. An entry that matches none shows nothing and grants
		// nothing.
		if(rewardInfo.StartsWith("gold:")){
			SetShowGold ();
		}else if(rewardInfo.StartsWith("dim:")){
			SetShowDim ();
		}else if(rewardInfo.StartsWith("bug:")){
			StartCoroutine (SetShowBug ());
		}else if(rewardInfo.StartsWith("bee:")){
			StartCoroutine (SetShowBee ());
		}else if(rewardInfo.StartsWith("chan:")){
			StartCoroutine (SetShowChan ());
		}else if(rewardInfo.StartsWith("blood:")){
			StartCoroutine (SetShowBlood ());
		}else if(rewardInfo.StartsWith("hudun:")){
			StartCoroutine (SetShowHudun ());
		}else if(rewardInfo.StartsWith("jiansu:")){
			StartCoroutine (SetShowJiansu ());
		}else if(rewardInfo.StartsWith("hitsprider:")){
			StartCoroutine (SetShowHitSprider ());
		}

	}
	//击退蜘蛛
	IEnumerator SetShowHitSprider(){
		// The amount is the text after the prefix; for example, "hitsprider:3" gives "3". It is
		// shown as is and parsed only when credited, so non-numeric text throws after the label is
		// already showing.
		string tmp = rewardInfo.Substring("hitsprider:".Length);
		HideAllEff ();
		hitSpiderEff.TrySetActive (true);
		if (label_num != null)
			label_num.text = tmp;

		// The credit happens only after the wait. If the object is deactivated or destroyed first,
		// the coroutine stops and nothing is added.
		yield return new WaitForSeconds (3f);
		PlayerSystem.Instance.itemSys.ZhizhuNum += int.Parse (tmp);
	}

	//减速
	IEnumerator SetShowJiansu(){
		string tmp = rewardInfo.Substring("jiansu:".Length);
		HideAllEff ();
		slowTimeEff.TrySetActive (true);
		if (label_num != null)
			label_num.text = tmp;

		yield return new WaitForSeconds (3f);
		PlayerSystem.Instance.itemSys.SlowTimeNum += int.Parse (tmp);
	}

	//护盾
	IEnumerator SetShowHudun(){
		string tmp = rewardInfo.Substring("hudun:".Length);
		HideAllEff ();
		shellEff.TrySetActive (true);
		if (label_num != null)
			label_num.text = tmp;
		
		yield return new WaitForSeconds (3f);
		PlayerSystem.Instance.itemSys.ShellNum += int.Parse (tmp);
	}

	//治疗
	IEnumerator SetShowBlood(){
		string tmp = rewardInfo.Substring("blood:".Length);
		HideAllEff ();
		bloodEff.TrySetActive (true);
		if (label_num != null)
			label_num.text = tmp;
		
		yield return new WaitForSeconds (3f);
		PlayerSystem.Instance.itemSys.HealNum += int.Parse (tmp);
	}


	//蝉
	IEnumerator SetShowChan(){
		string tmp = rewardInfo.Substring("chan:".Length);
		HideAllEff ();
		chanEff.TrySetActive (true);
		if (label_num != null)
			label_num.text = tmp;
		
		yield return new WaitForSeconds (3f);
		// The chan reward is credited to ZhiliaoNum.
		PlayerSystem.Instance.itemSys.ZhiliaoNum += int.Parse (tmp);
	}


	//蜜蜂
	IEnumerator SetShowBee(){
		string tmp = rewardInfo.Substring("bee:".Length);
		HideAllEff ();
		beeEff.TrySetActive (true);
		if(label_num != null)
			label_num.text = tmp;
		
		yield return new WaitForSeconds (3f);
		PlayerSystem.Instance.itemSys.BeeNum += int.Parse (tmp);
	}


	//飘虫
	IEnumerator SetShowBug(){
		string tmp = rewardInfo.Substring ("bug:".Length);
		HideAllEff ();
		bugEff.TrySetActive (true);
		if(label_num != null)
			label_num.text = tmp;
		
		yield return new WaitForSeconds (3f);
		PlayerSystem.Instance.itemSys.BugNum += int.Parse (tmp);
	}

	//钻石
	void SetShowDim(){
		string tmp = rewardInfo.Substring ("dim:".Length);
		HideAllEff ();
		dimEff.TrySetActive (true);
		if(label_num != null)
			label_num.text = tmp;

		// Money type 2 is used for the diamond reward; the gold reward passes 1.
		StartCoroutine (SetMonwy (3f, 2, int.Parse(tmp)));
	}
	
	/// <summary>
	/// Waits the given seconds, then casts the integer type to MoneySystem.MoneyType and adds the
	/// amount.
	/// </summary>
	IEnumerator SetMonwy(float wait, int type, int money){
		yield return new WaitForSeconds (wait);
		PlayerSystem.Instance.moneySys.AddMoney((MoneySystem.MoneyType)type, money);
	}
	
	//金币
	void SetShowGold(){
		string tmp = rewardInfo.Substring ("gold:".Length);
		HideAllEff ();
		goldEff.TrySetActive (true);
		if(label_num != null)
			label_num.text = tmp;

		StartCoroutine (SetMonwy (3f, 1, int.Parse(tmp)));
	}


	void HideAllEff(){
		for(int i = 0; i < effList.Count; i++){
			effList[i].TrySetActive(false);
		}
	}
}
