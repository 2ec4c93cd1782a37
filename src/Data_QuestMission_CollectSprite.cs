/// <summary>
/// 收集精灵
/// </summary>
public class Data_QuestMission_CollectSprite : Data_QuestMission_Count
{
    public Data_QuestMission_CollectSprite(string[] p)
        : base(p)
    {
    }

    /// <summary>
    /// Gives the counting base class this run's value: the record's count of sprites collected.
    /// </summary>
    protected override int GetCurInRun(Data_RecordLevel record)
    {
        return record.curGetSpriteNum;
    }
}
