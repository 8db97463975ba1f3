namespace com.game.Public.PoolManager
{
    /// <summary>
    /// The spawn pools by name (PoolManager.Pools). Nothing adds a pool yet.
    /// </summary>
    public class SpawnPoolsDict
    {
    }
}
