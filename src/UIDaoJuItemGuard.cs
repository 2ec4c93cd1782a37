/*
 * Shell item button, unlocked once level L11 is finished. It spawns the My_guarder prefab from the
 * Resources item folder at the player and lowers ShellNum. The use fails and keeps the count when
 * the player or the prefab is missing.
 */
using UnityEngine;

public class UIDaoJuItemGuard : UIDaoJuItemBase {
	protected override int GetNum() {
		return PlayerSystem.Instance.itemSys.ShellNum;
	}

	protected override bool IsLocked() {
		return Data_Util.GetLevelData("L11").FinishCount <= 0;
	}

	protected override void ReduceNum() {
		PlayerSystem.Instance.itemSys.ShellNum--;
		num--;
	}

	protected override bool UseItem() {
		var meGo = GameUlti.GetMeInLevel();
		if (meGo == null) {
			return false;
		}
		
		var prefabPath = "3_Prop/DaoJu/";
	
		
		var go_name = "My_guarder";
		
		


		prefabPath += go_name;
		
		

		var prefab = Resources.Load<GameObject>(prefabPath);
		if (prefab == null) {
			Debug.LogError("没有找到prefab，不能使用坐骑道具功能:" + prefabPath);
			return false;
		}
		
		var instance = Instantiate(prefab);
		
		instance.transform.position = meGo.transform.position;
		return true;
	}
}
