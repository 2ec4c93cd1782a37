/*
 * Grants an amount of Dim currency. GaveReward adds through the Dim property, while GetReward
 * reads and sets it through MoneySystem.GetMoney/SetMoney and logs the balance before and after.
 * GetIcon returns a fixed sprite name.
 */
using UnityEngine;

public class Data_Reward_Dim : Data_Reward
{
    public Data_Reward_Dim(string[] p)
        : base(p)
    {
    }

    public override void GaveReward()
    {
        PlayerSystem.Instance.moneySys.Dim += this.num;
        Debug.Log("获取了钻石奖励:" + this.num);
    }

    public override string GetIcon()
    {
        return "sjs_l";
    }

    public override void GetReward()
    {
        int money = PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Dim);
        PlayerSystem.Instance.moneySys.SetMoney(MoneySystem.MoneyType.Dim, money + this.num);
        int newMoney = PlayerSystem.Instance.moneySys.GetMoney(MoneySystem.MoneyType.Dim);
        Debug.Log(string.Format("dim:{0}=>{1}", money, newMoney));
    }
}
