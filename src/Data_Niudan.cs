/*
 * Describes one capsule prize from a table row and grants it. The reward "kind:count" is split
 * once at load for the count and again at grant time for the kind, which picks the currency or
 * item counter in PlayerSystem to raise. IsUnlocked only lets the prize appear once a given level
 * has been finished at least once.
 */
using UnityEngine;

/// <summary>
/// 扭蛋：id,prefabname,pinzhi,reward,diWeight,gaoWeight,unlockLevel
/// </summary>
public class Data_Niudan
{
    public string id;
    /// <summary>
    /// Resources/choujiang/ 下的预制体
    /// </summary>
    public string prefabname;
    /// <summary>
    /// 品质，>=5 是高品质
    /// </summary>
    public int pinzhi;
    /// <summary>
    /// 奖励，如 gold:50，和蛋的奖励一样
    /// </summary>
    public string reward;
    public int num;
    /// <summary>
    /// 低奖池权重，0 不在奖池里
    /// </summary>
    public int diWeight;
    /// <summary>
    /// 高奖池权重，0 不在奖池里
    /// </summary>
    public int gaoWeight;
    /// <summary>
    /// 通关这个关卡后才出，空的话一直都有
    /// </summary>
    public string unlockLevel;

    public Data_Niudan(string[] p)
    {
        id = p[0];
        prefabname = p[1];
        pinzhi = int.Parse(p[2]);
        reward = p[3];
        // "gold:50" gives num 50. A reward with no ':' throws at load, and a non-numeric count
        // fails int.Parse.
        num = int.Parse(reward.Split(':')[1]);
        diWeight = int.Parse(p[4]);
        gaoWeight = int.Parse(p[5]);
        unlockLevel = p[6];
    }

    public bool IsUnlocked()
    {
        if (string.IsNullOrEmpty(unlockLevel))
        {
            return true;
        }
        // An unknown level id counts as locked rather than unlocked.
        Data_LevelData level = Data_Util.GetLevelData(unlockLevel);
        return level != null && level.FinishCount > 0;
    }

    public void AddReward()
    {
        // Unknown kinds are logged and grant nothing. Known kinds add the num parsed at load.
        string kind = reward.Split(':')[0];
        MoneySystem moneySys = PlayerSystem.Instance.moneySys;
        ItemSystem itemSys = PlayerSystem.Instance.itemSys;
        switch (kind)
        {
            case "gold":
                moneySys.AddMoney(MoneySystem.MoneyType.Gold, num);
                break;
            case "dim":
                moneySys.AddMoney(MoneySystem.MoneyType.Dim, num);
                break;
            case "bug":
                itemSys.BugNum += num;
                break;
            case "bee":
                itemSys.BeeNum += num;
                break;
            case "chan":
                itemSys.ZhiliaoNum += num;
                break;
            case "hudun":
                itemSys.ShellNum += num;
                break;
            case "jiansu":
                itemSys.SlowTimeNum += num;
                break;
            case "hitsprider":
                itemSys.ZhizhuNum += num;
                break;
            default:
                Debug.LogError("扭蛋奖励不认识:" + reward);
                break;
        }
    }
}
