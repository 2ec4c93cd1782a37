using UnityEngine;

public class Data_QuestMission_RunMeter : Data_QuestMission
{
    private int num;

    private int cur;

    public Data_QuestMission_RunMeter(string[] p)
        : base(p)
    {
        this.num = int.Parse(this.paramStr);
    }

    public int GetNum()
    {
        return this.num;
    }

    public int lastCur()
    {
        return this.cur;
    }

    public int GetCur()
    {
        if (this.isNewMission)
        {
            return 0;
        }
        int num = 0;
        if (LevelManager.Instance != null && Data_RecordLevel.Instance != null)
        {
            num = (int)Data_RecordLevel.Instance.runMeter;
        }
        if (this.cumulativeStr == "1")
        {
            return num + this.cur;
        }
        return num;
    }

    public override bool CanRandom()
    {
        return true;
    }

    public override bool CanFinish()
    {
        return this.GetCur() >= this.GetNum();
    }

    public override object GetSaveData()
    {
        if (this.cumulativeStr == "1")
        {
            return this.GetCur();
        }
        return null;
    }

    public override void SetSaveData(object p)
    {
        if (this.cumulativeStr == "1")
        {
            this.cur = (int)p;
        }
    }

    public override int GetSaveType()
    {
        return 0;
    }
}
