/*
 * Trap kinds 1 to 8 equal the SysTrapVo.type numbers, so a value read from the table casts
 * straight to a member.
 */
namespace com.u3d.bases
{
    /// <summary>The kinds of traps (SysTrapVo.type).</summary>
    public enum TrapsTypeEnum
    {
        TRAP_TYPE_DOOR = 1,
        TRAP_TYPE_MONSTER_COLLECT = 2,
        TRAP_TYPE_CHANGE = 3,
        WORLD_BOSS = 4,
        OTHER_WORLD_BOSS = 5,
        CROSS_SOUL_PEAK = 6,
        EXIT_BESIDE_GUILD_BUILD = 7,
        ADD_HP_BESIDE_GUILD_BUILD = 8
    }
}
