namespace LU2
{
    /// <summary>
    /// 路的类型，名字用在 lu/wj 表里，数值存在 lu/lu 的 luType 里
    /// </summary>
    public enum LuType
    {
        ci = 0,
        end = 1,
    }
}
