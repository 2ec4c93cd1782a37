/// <summary>
/// 骑瓢虫
/// </summary>
public class Data_QuestMission_RideBugNum : Data_QuestMission_Count
{
    public Data_QuestMission_RideBugNum(string[] p)
        : base(p)
    {
    }

    /// <summary>
    /// Gives the counting base class this run's value: the record's count of bug rides.
    /// </summary>
    protected override int GetCurInRun(Data_RecordLevel record)
    {
        return record.curGetBugNum;
    }
}
