// Stand-in for the PoolManager plug-in's table of spawn pools (SpawnPoolsDict); the game only declares it.
public class SpawnPoolsDict
{
}
