/*
 * Grants an amount of Gold. GaveReward adds through the Gold property, while GetReward reads and
 * sets it through MoneySystem.GetMoney/SetMoney and logs the old and new balance. GetIcon returns
 * a fixed sprite name.
 */
using UnityEngine;

public class Data_Reward_Gold : Data_Reward
{
    public Data_Reward_Gold(string[] p)
        : base(p)
    {
    }

    public override void GaveReward()
    {
        PlayerSystem.Instance.moneySys.Gold += this.num;
        Debug.Log("获取了金币奖励:" + this.num);
    }

    public override string GetIcon()
    {
        return "cions";
    }

    public override void GetReward()
    {
        int money = PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Gold);
        PlayerSystem.Instance.moneySys.SetMoney(MoneySystem.MoneyType.Gold, money + this.num);
        int newMoney = PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Gold);
        Debug.Log(string.Format("gold:{0}=>{1}", money, newMoney));
    }
}
