/// <summary>
/// Base for rewards built from a string array: element 0 is the id and element 1 is the amount,
/// parsed with int.Parse.
/// </summary>
public abstract class Data_Reward
{
    public string id
    {
        get;
        private set;
    }

    public int num
    {
        get;
        private set;
    }

    public abstract void GaveReward();

    public abstract string GetIcon();

    public abstract void GetReward();

    public Data_Reward(string[] p)
    {
        int index = 0;
        this.id = p[index++];
        this.num = int.Parse(p[index++]);
    }
}
