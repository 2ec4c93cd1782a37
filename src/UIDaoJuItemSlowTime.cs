/*
 * Slow-time item button, unlocked by finishing L9 or by the debug time flag. It triggers
 * UISlowTime.Instance.Slow, and the use fails and keeps the count when that instance does not
 * exist.
 */
using UnityEngine;

public class UIDaoJuItemSlowTime : UIDaoJuItemBase {
	protected override int GetNum() {
		return PlayerSystem.Instance.itemSys.SlowTimeNum;
	}

	protected override bool IsLocked() {
		if (GameDebug.isDaojuTimeUnlock) {
			return false;
		}
		return Data_Util.GetLevelData("L9").FinishCount <= 0;
	}

	protected override void ReduceNum() {
		PlayerSystem.Instance.itemSys.SlowTimeNum--;
		num--;
	}

	protected override bool UseItem() {
		if (UISlowTime.Instance == null) {
			return false;
		}
		
		UISlowTime.Instance.Slow();
		return true;
	}
}
