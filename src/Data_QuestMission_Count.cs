/// <summary>
/// 数数量的任务：本局的数量，累计的任务再加上以前存下的
/// </summary>
public abstract class Data_QuestMission_Count : Data_QuestMission
{
    /// <summary>
    /// Target count, parsed from paramStr by the constructor; int.Parse throws there if paramStr is
    /// not an integer.
    /// </summary>
    private int num;

    /// <summary>
    /// Count stored from earlier runs by SetSaveData.
    /// </summary>
    private int cur;

    public Data_QuestMission_Count(string[] p)
        : base(p)
    {
        this.num = int.Parse(this.paramStr);
    }

    /// <summary>
    /// 本局的数量
    /// </summary>
    protected abstract int GetCurInRun(Data_RecordLevel record);

    public int GetNum()
    {
        return this.num;
    }

    public int LastCur()
    {
        return this.cur;
    }

    /// <summary>
    /// A new mission counts 0. Otherwise the count is this run's count plus, when cumulativeStr is
    /// "1", the stored cur, so a stored 200 and 150 this run give 350. This run's count stays 0
    /// unless both LevelManager.Instance and Data_RecordLevel.Instance exist.
    /// </summary>
    public int GetCur()
    {
        if (this.isNewMission)
        {
            return 0;
        }
        int curInRun = 0;
        if (LevelManager.Instance != null && Data_RecordLevel.Instance != null)
        {
            curInRun = GetCurInRun(Data_RecordLevel.Instance);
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

    /// <summary>
    /// Cumulative missions save the total from GetCur, so passing it back through SetSaveData makes
    /// cur 350 in the example above; other missions save null.
    /// </summary>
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
