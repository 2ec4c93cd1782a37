/// <summary>
/// 跑的米数
/// </summary>
public class Data_QuestMission_RunMeter : Data_QuestMission_Count
{
    public Data_QuestMission_RunMeter(string[] p)
        : base(p)
    {
    }

    /// <summary>
    /// Reports record.runMeter, through the int cast, as this run's count for GetCur to use.
    /// </summary>
    protected override int GetCurInRun(Data_RecordLevel record)
    {
        return (int)record.runMeter;
    }
}
