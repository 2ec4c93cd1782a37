/// <summary>
/// 吃虫子
/// </summary>
public class Data_QuestMission_BreakNits : Data_QuestMission_Count
{
    public Data_QuestMission_BreakNits(string[] p)
        : base(p)
    {
    }

    /// <summary>
    /// Gives the counting base class this run's value: the record's count of nits got.
    /// </summary>
    protected override int GetCurInRun(Data_RecordLevel record)
    {
        return record.curGetNitNum;
    }
}
