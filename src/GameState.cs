/// <summary>
/// LevelManager.gameState 的取值
/// </summary>
public static class GameState
{
    public const int Prepare = 0;
    public const int Playing = 1;
    public const int Gameover = 2;
}
