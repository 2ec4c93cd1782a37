/// <summary>
/// 任务面板显示在哪里（结算、经典开始前、限时开始前）
/// </summary>
public static class SetQuestsChildrenActive
{
    public enum Enum_Use
    {
        gameEnd,
        endlessStart,
        outlastStart
    }

    /// <summary>
    /// Shared static setting that defaults to gameEnd, the first enum value.
    /// </summary>
    public static Enum_Use useFor;
}
