/*
 * Moves this UI element between two stored local positions, depending on whether the HP or skill
 * level chosen by skillindex can be upgraded now. It can when the level is below its maximum and
 * the current balance of the cost's currency covers the cost. The two positions are captured in
 * the editor through the context menu entries.
 */
using UnityEngine;

public class UICanlvupAdjustPos : UpcheckBase
{
    public int skillindex;
    public Vector3 unlockPos;
    public Vector3 lockPos;
    public override void Refresh(UIupgrade1 p)
    {
        bool unlock = true;
        int lv1 = 0;
        int lv2 = 0;

        string str = string.Empty;

        if (skillindex == 0)
        {
            lv1 = p.characterdata.curHPLevel;
            lv2 = p.characterdata.maxHPLevel;
            str = p.characterdata.GetHPLvUpCost();
        }
        else if (skillindex == 1)
        {
            lv1 = p.characterdata.curSkillLevel;
            lv2 = p.characterdata.maxSkillLevel;
            str = p.characterdata.GetSkillLvUpCost();
        }
        else
        {
            // Any other skillindex logs an error and leaves both levels at 0, so the check below
            // treats it as not upgradable.
            Debug.LogError("没有做相应的解析：" + skillindex);
        }

        if (lv1 >= lv2)
        {
            unlock = false;
        }
        else
        {
            // Example: level 3 of 5 with a parsed cost of 100 in currency 1 and a Gold balance of
            // 80 leaves unlock false, so lockPos is used.
            int moneyType = 1;
            int cost = 0;
            GameUlti.GetPayTypeInt(str, ref moneyType, ref cost);
            if (PlayerSystem.Instance.moneySys.GetMoney((MoneySystem.MoneyType)moneyType) < cost)
            {
                unlock = false;
            }
        }
        base.transform.localPosition = unlock ? unlockPos : lockPos;
    }

    [ContextMenu("lock pos")]
    void SetThisToLock()
    {
        lockPos = base.transform.localPosition;
    }
    [ContextMenu("unlock pos")]
    void SetThisToUnlock()
    {
        unlockPos = base.transform.localPosition;
    }
}
