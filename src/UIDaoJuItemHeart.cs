/*
 * Heal item button, unlocked by finishing L5 or by the debug time flag, that adds one HP to the
 * player. The use fails and keeps the count when no player exists or blood is already full.
 */
using UnityEngine;

public class UIDaoJuItemHeart : UIDaoJuItemBase {
	protected override int GetNum() {
		return PlayerSystem.Instance.itemSys.HealNum;
	}

	protected override bool IsLocked() {
		if (GameDebug.isDaojuTimeUnlock) {
			return false;
		}
		return Data_Util.GetLevelData("L5").FinishCount <= 0;
	}

	protected override void ReduceNum() {
		PlayerSystem.Instance.itemSys.HealNum--;
		num--;
	}

	protected override bool UseItem() {
		var meGo = GameUlti.GetMeInLevel();
		if (meGo != null) {
			var me = meGo.GetComponent<Me>();
			if (GameCenter.instance.IsFullBlood()){
				return false;
			}else{
				me.AddHP(1, 0);
				return true;
			}
			
			
		}
		
		return false;
	}
}
