/*
 * Defines level star conditions built from a config row of id, parameter string and description.
 * Each subclass answers IsFinish for the current run and reports progress and target as
 * whole-number percentage strings. Most of them read counts from the Data_RecordLevel instance.
 * The collection conditions compare collected over spawned against a fraction parsed from the
 * parameter. Data_LevelData turns these answers into saved star history.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡条件
/// 这个类肩负着定义关卡条件的逻辑功能和判定、更具数据呈现它的显示（静态数据通过配置决定，动态数据是通过游戏数据认为判定，这个类定义了这两个功能）
/// </summary>
public abstract class Data_StarCond
{
    public string id;
    protected string param;

    public abstract bool IsFinish();
    public abstract string finishProcess();
    public abstract string targetProcess();

    public Data_StarCond()
    {
    }

    /// <summary>
    /// Indexes p directly, so a row needs at least three fields; des is set through the virtual
    /// property.
    /// </summary>
    public Data_StarCond(string[] p)
    {
        id = p[0];
        param = p[1];
        des = p[2];
    }

    public virtual string des { get; set; }

}

public class Data_StarCond_NitKilled : Data_StarCond
{
    public float precent;
    public Data_StarCond_NitKilled()
    {
    }
    public Data_StarCond_NitKilled(string[] p) : base(p)
    {
        // precent is a fraction: 0.8 means 80 percent of spawned targets.
        precent = float.Parse(param);
    }

    public override bool IsFinish()
    {
        // Checks that LevelManager has finished initializing before reading the record's counts,
        // while finishProcess only checks that a manager exists.
        if (LevelManager.Instance==null|| !LevelManager.Instance.IsFinishInit)
        {
            return false;
        }
        int killNum = Data_RecordLevel.Instance.curGetNitNum;
        int maxNum = Data_RecordLevel.Instance.curBornNitNum;

        // Example: 7 killed of 9 spawned gives about 0.78, short of a 0.8 target.
        return (float)killNum / (float)maxNum >= precent;
    }

    public override string finishProcess()
    {
        if (LevelManager.Instance == null)
        {
            return "0";
        }
        int killNum = Data_RecordLevel.Instance.curGetNitNum;
        int maxNum = Data_RecordLevel.Instance.curBornNitNum;

        if (maxNum==0)
        {
            return "0";
        }

        // Rounds to a whole percent, so 7 of 9 gives "78"; no spawns give "0" without dividing.
        return (((float)killNum) / (float)maxNum *100).ToString("F0");
    }

    public override string targetProcess()
    {
        // A precent of 0.8 shows as "80".
        return (precent * 100).ToString("F0");
    }
    
}

/// <summary>
/// Same ratio test as Data_StarCond_NitKilled, but over gold counts, and gated only on the record
/// existing.
/// </summary>
public class Data_StarCond_FirefliesCollect : Data_StarCond
{
    public float precent;
    public Data_StarCond_FirefliesCollect()
    {
    }
    public Data_StarCond_FirefliesCollect(string[] p) : base(p)
    {
        precent = float.Parse(param);
    }

    public override bool IsFinish()
    {
        if (Data_RecordLevel.Instance == null)
        {           
            return false;
        }
        int getNum = Data_RecordLevel.Instance.curGetGoldNum;
        int maxNum = Data_RecordLevel.Instance.curBornGoldNum;

        return (float)getNum / (float)maxNum >= precent;
    }

    public override string finishProcess()
    {
        if (Data_RecordLevel.Instance == null)
        {
            return "0";
        }
        int getNum = Data_RecordLevel.Instance.curGetGoldNum;
        int maxNum = Data_RecordLevel.Instance.curBornGoldNum;

        if (maxNum == 0)
        {
            return "0";
        }

        return (((float)getNum) / (float)maxNum * 100).ToString("F0");
    }

    public override string targetProcess()
    {
        return (precent*100).ToString("F0");
    }
    
}

/// <summary>
/// Same ratio test over sprite counts.
/// </summary>
public class Data_StarCond_SpriteCollect : Data_StarCond
{
    public float precent;
    public Data_StarCond_SpriteCollect()
    {
    }
    public Data_StarCond_SpriteCollect(string[] p) : base(p)
    {
        precent = float.Parse(param);
    }

    public override bool IsFinish()
    {
        if (Data_RecordLevel.Instance == null)
        {        
            return false;
        }
        int getNum = Data_RecordLevel.Instance.curGetSpriteNum;
        int maxNum = Data_RecordLevel.Instance.curBornSpriteNum;

        return (float)getNum / (float)maxNum >= precent;
    }

    public override string finishProcess()
    {
        if (Data_RecordLevel.Instance == null)
        {
            return "0";
        }
        int getNum = Data_RecordLevel.Instance.curGetSpriteNum;
        int maxNum = Data_RecordLevel.Instance.curBornSpriteNum;

        if (maxNum == 0)
        {
            return "0";
        }

        return (((float)getNum) / (float)maxNum * 100).ToString("F0");
    }

    public override string targetProcess()
    {
        return (precent * 100).ToString("F0");
    }

}

public class Data_StarCond_FullHealth : Data_StarCond
{
    public Data_StarCond_FullHealth()
    {
    }
    public Data_StarCond_FullHealth(string[] p) : base(p)
    {

    }

    public override bool IsFinish()
    {
        if (LevelManager.Instance == null)
        {          
            return false;
        }

        if (!LevelManager.Instance.isFinishBattle)
        {          
            return false;
        }
		
        // Met only after the battle finishes, when the current blood equals the character's hp.
        // finishProcess shows their ratio, so 30 of 40 gives "75".
        return PlayerSystem.Instance.curCharacter.hp == GameCenter.instance.nowBlood;
    }

    public override string finishProcess()
    {
        int fill = GameCenter.instance.nowBlood;
        int full = PlayerSystem.Instance.curCharacter.hp;
        if (full==0)
        {
            return "0";
        }
        return (((float)fill) / (float)full * 100).ToString("F0");
    }

    public override string targetProcess()
    {
        return "100";
    }

}

public class Data_StarCond_NoDamage : Data_StarCond
{
    public Data_StarCond_NoDamage()
    {
    }
    public Data_StarCond_NoDamage(string[] p) : base(p)
    {

    }

    public override bool IsFinish()
    {
        if (LevelManager.Instance == null)
        {          
            return false;
        }
        if (!LevelManager.Instance.isFinishBattle)
        {           
            return false;
        }

        // Any recorded hit fails this, whatever its damage.
        return Data_RecordLevel.Instance.curGetHurtTime == 0;
    }

    public override string finishProcess()
    {
        // Progress is all or nothing, and it stays "0" until the battle has finished.
        return IsFinish() ? "100" : "0";
    }

    public override string targetProcess()
    {
        return "100";
    }

}

/// <summary>
/// Same ratio test over energy counts.
/// </summary>
public class Data_StarCond_CollectEnergy : Data_StarCond
{
    public float precent;
    public Data_StarCond_CollectEnergy(string[] p) : base(p)
    {
        precent = float.Parse(param);
    }

    public override string finishProcess()
    {
        if (Data_RecordLevel.Instance == null)
        {
            return "0";
        }
        int getNum = Data_RecordLevel.Instance.curGetEnergyNum;
        int maxNum = Data_RecordLevel.Instance.curBornEnergyNum;

        if (maxNum == 0)
        {
            return "0";
        }

        return (((float)getNum) / (float)maxNum * 100).ToString("F0");
    }

    public override bool IsFinish()
    {
        if (Data_RecordLevel.Instance == null)
        {
            return false;
        }
        int getNum = Data_RecordLevel.Instance.curGetEnergyNum;
        int maxNum = Data_RecordLevel.Instance.curBornEnergyNum;

        return (float)getNum / (float)maxNum >= precent;
    }

	public override string targetProcess ()
	{
        return (precent * 100).ToString("F0");
    }
}
