/*
 * Mount item button. Its kind, picked in the inspector, selects which count it reads and lowers,
 * which finished level unlocks it and which prefab it spawns at the player.
 */
using UnityEngine;

public class UIDaoJuItemBug : UIDaoJuItemBase {
	public enum BugTypa {
		Bug,//甲壳虫
		Bee,//蜜蜂
		Chan,//皱儿
	}
	
	[Tooltip("坐骑类型")]
	public BugTypa bugType;
	
	//-----------------------------------------------------------------

	protected override int GetNum() {
		switch (bugType) {
			case BugTypa.Bug:
				return PlayerSystem.Instance.itemSys.BugNum;
			case BugTypa.Bee:
				return PlayerSystem.Instance.itemSys.BeeNum;
			case BugTypa.Chan:
				return PlayerSystem.Instance.itemSys.ZhiliaoNum;
			default:
				return 0;
		}
	}
	
	protected override bool IsLocked() {
		switch (bugType) {
			case BugTypa.Bug:
				// A debug flag unlocks each kind regardless of progress. Otherwise the item stays
				// locked until its level has been finished at least once.
				if (GameDebug.isDaojuBugUnlock) {
					return false;
				}
				return Data_Util.GetLevelData("L3").FinishCount <= 0;
			case BugTypa.Bee:
				if (GameDebug.isDaojuBeeUnlock) {
					return false;
				}
				return Data_Util.GetLevelData("L15").FinishCount <= 0;
			case BugTypa.Chan:
				if (GameDebug.isDaojuZhiliaoUnlock) {
					return false;
				}
				return Data_Util.GetLevelData("L8").FinishCount <= 0;
			default:
				return false;
		}
	}
	
	protected override bool UseItem() {
		var meGo = GameUlti.GetMeInLevel();
		// Without the player in the level there is no spawn point, so the use fails and ClickUse
		// keeps the count.
		if (meGo == null) {
			Debug.LogError("ME已经不在了，不能使用这个坐骑道具功能");
			return false;
		}
		
		var prefabPath = "3_Prop/DaoJu/";
		string go_name = string.Empty;
		
		switch (bugType) {
			case BugTypa.Bug:
				go_name = "buger1";
				break;
			case BugTypa.Bee:
				go_name = "bee";
				break;
			case BugTypa.Chan:
				go_name = "chan";
				break;
			default:
				break;
		}
		
		// Example: Bee builds the path 3_Prop/DaoJu/bee, which is then loaded from a Resources
		// folder.
		prefabPath += go_name;
		
		

		var prefab = Resources.Load<GameObject>(prefabPath);
		if (prefab == null) {
			Debug.LogError("没有找到prefab，不能使用坐骑道具功能:" + prefabPath);
			return false;
		}
		
		var instance = Instantiate(prefab);
		
		// The mount appears at the player's current position, and no parent is set.
		instance.transform.position = meGo.transform.position;
		return true;
	}

	protected override void ReduceNum() {
		switch (bugType) {
			case BugTypa.Bug:
				PlayerSystem.Instance.itemSys.BugNum--;
				break;
			case BugTypa.Bee:
				PlayerSystem.Instance.itemSys.BeeNum--;
				break;
			case BugTypa.Chan:
				PlayerSystem.Instance.itemSys.ZhiliaoNum--;
				break;
			default:
				break;
		}
		// num is lowered too, so the label stays right until Update rereads the count.
		num--;
	}
}
