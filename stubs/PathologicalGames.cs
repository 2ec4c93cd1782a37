// Stand-in for PathologicalGames (PoolManager): only LevelManager.cs's `using` needs the namespace.
namespace PathologicalGames
{
    internal static class PoolManagerNamespace { }
}
