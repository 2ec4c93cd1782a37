/// <summary>
/// 随机任务的数据（任务表的一行：id,type,param,cumulative,icon,des,reward）
/// </summary>
public abstract class Data_QuestMission
{
    /// <summary>
    /// Column 1 of the row, the type, is not read here.
    /// </summary>
    public string id;
    public string paramStr;
    /// <summary>
    /// "1" 表示进度累计
    /// </summary>
    public string cumulativeStr;
    public string iconStr;
    public string Des;
    public Data_Reward reward;
    /// <summary>
    /// 刚换上的任务，本局的进度不算
    /// </summary>
    public bool isNewMission;

    public Data_QuestMission(string[] p)
    {
        id = p[0];
        // paramStr is kept raw; a subclass such as NoHarm parses it itself.
        paramStr = p[2];
        cumulativeStr = p[3];
        iconStr = p[4];
        Des = p[5];
        var r = p[6].Split(':');
        // Only "dim" gives a diamond reward. Any other kind, including a misspelled one, becomes a
        // gold reward.
        if (r[0] == "dim")
        {
            reward = new Data_Reward_Dim(r);
        }
        else
        {
            reward = new Data_Reward_Gold(r);
        }
    }

    /// <summary>
    /// Each subclass decides when it may be drawn, when it is complete, and what progress it saves.
    /// </summary>
    public abstract bool CanRandom();

    public abstract bool CanFinish();

    public abstract object GetSaveData();

    public abstract void SetSaveData(object p);

    public abstract int GetSaveType();
}
