/*
 * Completes when the longest stretch of the current run without being hurt reaches the meters
 * given in the mission parameter. It keeps no saved progress. A mission that was just swapped in
 * reports zero, so it cannot complete in that run.
 */
using UnityEngine;

/// <summary>
/// 一局中不受伤跑满多少米
/// </summary>
public class Data_QuestMission_NoHarm : Data_QuestMission
{
    private int num;

    public Data_QuestMission_NoHarm(string[] p)
        : base(p)
    {
        this.num = int.Parse(this.paramStr);
    }

    public int GetNum()
    {
        return this.num;
    }

    /// <summary>
    /// 本局两次受伤之间（或到现在）最长的距离
    /// </summary>
    public float GetMaxNoHarmRunmeter()
    {
        // Reports 0 without a running level or run record, so CanFinish is false outside a run.
        if (this.isNewMission || LevelManager.Instance == null || Data_RecordLevel.Instance == null)
        {
            return 0;
        }
        var record = Data_RecordLevel.Instance;
        float last = 0;
        float max = 0;
        // Measures the gaps between consecutive hurt positions. With hurts at 100 and 250 and
        // runMeter 400, the gaps are 100 and 150, then 150 since the last hurt, so the result is
        // 150.
        var hurts = record.curGetHurtRunMeterArray;
        for (int i = 0; hurts != null && i < hurts.Length; i++)
        {
            max = Mathf.Max(max, hurts[i] - last);
            last = hurts[i];
        }
        // The stretch since the last hurt also counts; with no hurts at all the result is
        // runMeter.
        return Mathf.Max(max, record.runMeter - last);
    }

    public override bool CanRandom()
    {
        return true;
    }

    public override bool CanFinish()
    {
        return this.GetMaxNoHarmRunmeter() >= this.GetNum();
    }

    public override object GetSaveData()
    {
        return null;
    }

    public override void SetSaveData(object p)
    {
    }

    public override int GetSaveType()
    {
        return 0;
    }
}
