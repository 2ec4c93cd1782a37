/// <summary>
/// 收集金币
/// </summary>
public class Data_QuestMission_CollectGold : Data_QuestMission_Count
{
    public Data_QuestMission_CollectGold(string[] p)
        : base(p)
    {
    }

    /// <summary>
    /// Gives the counting base class this run's value: the record's count of gold collected.
    /// </summary>
    protected override int GetCurInRun(Data_RecordLevel record)
    {
        return record.curGetGoldNum;
    }
}
