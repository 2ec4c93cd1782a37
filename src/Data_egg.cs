/// <summary>
/// 蛋的配置：id,touchNum,picture,reward
/// </summary>
public class Data_egg
{
    public string id;
    /// <summary>
    /// 敲开要点几下
    /// </summary>
    public int touchNum;
    /// <summary>
    /// Resources/egg/ 下的图
    /// </summary>
    public string picture;
    /// <summary>
    /// 奖励，如 gold:100;dim:5，随机取一个
    /// </summary>
    public string reward;

    public Data_egg(string[] p)
    {
        id = p[0];
        touchNum = int.Parse(p[1]);
        picture = p[2];
        reward = p[3];
    }
}
