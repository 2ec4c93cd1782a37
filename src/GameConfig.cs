/// <summary>
/// 游戏里写死的配置
/// </summary>
public static class GameConfig
{
    /// <summary>
    /// 蜜蜂、蝉骑乘的时间
    /// </summary>
    public static float otherBug_Time = 5f;

    /// <summary>
    /// 瓢虫骑乘时间，下标是坐骑1的等级
    /// </summary>
    public static float[] bug1_Time = { 5f, 6f, 7f, 8f };

    /// <summary>
    /// 骑乘时的重力范围：[0,1]骑乘中，[2,3]快结束，[4]结束
    /// </summary>
    public static int[] bug1_gravity = { -100, -140, -160, -200, -180 };
    /// <summary>
    /// Same five entries and values as bug1_gravity, indexed by the same stages.
    /// </summary>
    public static int[] bug2_gravity = { -100, -140, -160, -200, -180 };
    public static int[] bug3_gravity = { -100, -140, -160, -200, -180 };

    /// <summary>
    /// 蝉能撞碎的石头数，下标是坐骑3的等级
    /// </summary>
    public static int[] bug3_RockTimes = { 2, 3, 4, 5 };

    public static string ui_questItemPath = "UI/QuestItem";

    /// <summary>
    /// 每天看广告能开的蛋，长度就是每天的次数
    /// </summary>
    public static string[] adEggs = { "2", "3", "4" };

    /// <summary>
    /// 无尽模式每1000米出的蛋id
    /// </summary>
    public static int[] EggOutMeter = { 1, 2, 3, 4 };

    /// <summary>
    /// 货币图标，下标是 MoneySystem.MoneyType
    /// </summary>
    public static string[] CostIcon = { "", "cions", "sjs", "sprit", "caomei", "pinguogold", "putaogold", "yintaogold", "pinguo", "putao", "xiangjiao", "yintao" };

    /// <summary>
    /// 无尽模式的分数
    /// </summary>
    public static int CalScoreInClassic(float runMeter, int gold, int nit, int sprite, int other)
    {
        // Distance is truncated, not rounded. For example, 1000.9 m, 30 gold, 5 nit, 2 sprite and
        // 0 other gives 1000 + 60 + 5 + 20 + 0 = 1085.
        return (int)runMeter + gold * 2 + nit + sprite * 10 + other;
    }

    /// <summary>
    /// Picks an icon name from the runtime type of the condition. The checks run in order and the
    /// first match wins. A null condition or any other type returns an empty string.
    /// </summary>
    public static string GetIconNameByStarCond(Data_StarCond cond)
    {
        if (cond is Data_StarCond_NitKilled)
        {
            return "eye001";
        }
        if (cond is Data_StarCond_FirefliesCollect)
        {
            return "cions";
        }
        if (cond is Data_StarCond_SpriteCollect)
        {
            return "goals 1";
        }
        if (cond is Data_StarCond_CollectEnergy)
        {
            return "UIenegryball";
        }
        return string.Empty;
    }
}
