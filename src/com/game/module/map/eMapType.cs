/*
 * Map kinds 1 to 9 match the SysMapVo.type numbers; a type of 0, or one above 9, has no name here.
 */
namespace com.game.module.map
{
    /// <summary>Kinds of maps (SysMapVo.type).</summary>
    public enum eMapType
    {
        CITY = 1,
        COPY = 2,
        FB = 3,
        PVP = 4,
        ARENA_5V5 = 5,
        BOSS = 6,
        GUILD_WAR = 7,
        WEDDING = 8,
        PARTY = 9
    }
}
