/*
 * Counts Zhiliao rides toward a target parsed from paramStr. Progress is the run's
 * curGetZhiliaoNum, plus the saved cur when cumulativeStr is "1"; CanFinish compares that sum with
 * the target.
 */
using UnityEngine;

public class Data_QuestMission_RideZhiliaoNum : Data_QuestMission
{
    private int num;

    private int cur;

    public Data_QuestMission_RideZhiliaoNum(string[] p)
        : base(p)
    {
        // int.Parse throws FormatException if paramStr is not a whole number, so the mission
        // parameter must be plain digits.
        this.num = int.Parse(this.paramStr);
    }

    public int GetNum()
    {
        return this.num;
    }

    public int LastCur()
    {
        return this.cur;
    }

    public int GetCur()
    {
        if (this.isNewMission)
        {
            return 0;
        }
        int curInRun = 0;
        // When LevelManager or the record is missing, the run part stays 0 and only any saved
        // count is reported.
        if (LevelManager.Instance != null && Data_RecordLevel.Instance != null && !this.isNewMission)
        {
            curInRun = Data_RecordLevel.Instance.curGetZhiliaoNum;
        }
        if (this.cumulativeStr == "1")
        {
            return curInRun + this.cur;
        }
        return curInRun;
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
