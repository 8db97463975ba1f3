namespace com.game.module.map
{
    /// <summary>5v5 arenas (SysMapVo.subtype of eMapType.ARENA_5V5).</summary>
    public enum eMapArena5Chile
    {
        SMD = 2
    }
}
