/*
 * Item button spending ZhizhuNum, unlocked once L13 is finished. Using it calls GameCenter.JITUI3
 * and always counts as a success.
 */
using UnityEngine;

public class UIDaoJuItemHitSpide : UIDaoJuItemBase {
	protected override int GetNum() {
		return PlayerSystem.Instance.itemSys.ZhizhuNum;
	}

	protected override bool IsLocked() {
		return Data_Util.GetLevelData("L13").FinishCount <= 0;
	}

	protected override void ReduceNum() {
		PlayerSystem.Instance.itemSys.ZhizhuNum--;
		num--;
	}

	protected override bool UseItem() {
		GameCenter.JITUI3();
		return true;
	}
}
