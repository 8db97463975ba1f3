/*
 * Monster spawn styles numbered 1 to 4; default value 0 names no member.
 */
namespace com.game.module.map
{
    /// <summary>
    /// 妖怪出生类型 
    /// </summary>
    public enum MonsterBornType
    {
        BornFromUnderground = 1,
        BornFromSky = 2,
        BornFromTeleport = 3,
        BornFromSkyBoss = 4
    }
}
