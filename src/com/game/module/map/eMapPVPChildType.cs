namespace com.game.module.map
{
    /// <summary>Kinds of PVP maps (SysMapVo.subtype of eMapType.PVP).</summary>
    public enum eMapPVPChildType
    {
        CRYSTAL_WAR = 1,
        LUANDOU = 2,
        GUILD_PK = 3,
        ARENA_OF_DEVIL = 4,
        WAR_OF_DEVIL = 5,
        MANOR_BUFF_WAR = 6,
        MANOR_WAR = 7,
        STAR_WAR = 8,
        CONVOY = 9
    }
}
