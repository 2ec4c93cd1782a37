/*
 * Defines character unlock conditions built from a config row whose first three fields are id, a
 * parameter string and a description. Each subclass parses the parameter in its constructor.
 * CanLock then compares a live value, read from a game singleton, with the parsed threshold.
 * AfterLock does nothing in any subclass here.
 */
using UnityEngine;

/// <summary>
/// 角色解锁条件
/// </summary>
[System.Serializable]
public abstract class Data_LockCond
{
    public string id;
    protected string param;
    public string des;
    public abstract bool CanLock();

    public abstract void AfterLock();


    public Data_LockCond()
    {
    }

    /// <summary>
    /// Indexes p directly, so a row shorter than three fields throws before any subclass parsing
    /// runs.
    /// </summary>
    public Data_LockCond(string[] p)
    {
        id = p[0];
        param = p[1];
        des = p[2];
    }

}


[System.Serializable]
public class Data_LockCond_Money : Data_LockCond
{
    public int moneyType;   
    public int moneyNum;
    public Data_LockCond_Money()
    {
    }
    /// <summary>
    /// param holds "type;amount", so "1;500" gives moneyType 1 and moneyNum 500. A wrong part count
    /// logs an error but parsing goes on, so fewer than two parts then throws on the index.
    /// </summary>
    public Data_LockCond_Money(string[] p) : base(p)
    {
        var strs = param.Split(';');
        if (strs.Length!=2)
        {
            Debug.LogError("数据格式不对：" + param);
        }
        moneyType = int.Parse(strs[0]);
        moneyNum = int.Parse(strs[1]);
    }

    /// <summary>
    /// Passes when the balance reaches the amount (&gt;=), unlike the other conditions here, which
    /// need to exceed their threshold. A shortfall is logged with both numbers.
    /// </summary>
    public override bool CanLock()
    {
        var curNum = PlayerSystem.Instance.moneySys.GetMoney((MoneySystem.MoneyType)moneyType);
        if (PlayerSystem.Instance.moneySys.GetMoney((MoneySystem.MoneyType)moneyType) >= moneyNum)
        {
            return true;
        }

        Debug.LogError(string.Format("钱不够{0}：{1}", moneyNum, curNum));
        return false;
    }

    public override void AfterLock()
    {
    }
}

[System.Serializable]
public class Data_LockCond_CommonLevel : Data_LockCond
{
    public int needLevel;

    /// <summary>
    /// Always 100, so CanLock holds only when needLevel is below 100: 99 passes, 100 fails.
    /// </summary>
    public int curLevel
    {
        get { return 100; }
    }

    public Data_LockCond_CommonLevel()
    {
    }
    public Data_LockCond_CommonLevel(string[] p) : base(p)
    {
        needLevel = int.Parse(param);
    }

    public override void AfterLock()
    {
    }

    public override bool CanLock()
    {
        return curLevel > needLevel;
    }
}

[System.Serializable]
public class Data_LockCond_GetGold : Data_LockCond
{
    public int neednum;

    public int curnum
    {
        get
        {
            return GameCenter.instance.GoldNum;          
        }
    }

    public Data_LockCond_GetGold()
    {

    }
    public Data_LockCond_GetGold(string[] p) : base(p)
    {
        neednum = int.Parse(param);
    }

    public override void AfterLock()
    {

    }

    /// <summary>
    /// Strict comparison: neednum 10 with a gold count of exactly 10 does not pass.
    /// </summary>
    public override bool CanLock()
    {
        return curnum > neednum;
    }
}

[System.Serializable]
public class Data_LockCond_GetAllSprite : Data_LockCond
{
    public int neednum;

    public int curnum
    {
        get
        {
            return Data_record.Instance.all_sprite;
        }
    }

    public Data_LockCond_GetAllSprite()
    {

    }
    public Data_LockCond_GetAllSprite(string[] p) : base(p)
    {
        neednum = int.Parse(param);
    }

    public override void AfterLock()
    {

    }

    public override bool CanLock()
    {
        return curnum > neednum;
    }
}

/// <summary>
/// Same shape as the gold condition, but it reads the record's single-level sprite total.
/// </summary>
[System.Serializable]
public class Data_LockCond_GetSingleLevelSprite : Data_LockCond
{
    public int neednum;

    public int curnum
    {
        get
        {
            return Data_record.Instance.singlelevel_sprite;
        }
    }
    public Data_LockCond_GetSingleLevelSprite()
    {

    }
    public Data_LockCond_GetSingleLevelSprite(string[] p) : base(p)
    {
        neednum = int.Parse(param);
    }

    public override void AfterLock()
    {

    }

    public override bool CanLock()
    {
        return curnum > neednum;
    }
}

[System.Serializable]
public class Data_LockCond_GetEndlessSprite : Data_LockCond
{
    public int neednum;

    public int curnum
    {
        get
        {
            return Data_record.Instance.endless_sprite;
        }
    }
    public Data_LockCond_GetEndlessSprite()
    {

    }
    public Data_LockCond_GetEndlessSprite(string[] p) : base(p)
    {
        neednum = int.Parse(param);
    }

    public override void AfterLock()
    {

    }

    public override bool CanLock()
    {
        return curnum > neednum;
    }
}
