namespace com.game.module.map
{
    /// <summary>Boss maps (SysMapVo.subtype).</summary>
    public enum eMapBossChildType
    {
        CROSS_BOSS = 6
    }
}
