/// <summary>
/// LevelManager.levelType 的取值
/// </summary>
public static class GameLevelType
{
    public const int Normal = 0;
    public const int Endless = 1;
    public const int TimeLimit = 2;
}
