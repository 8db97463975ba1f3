/*
 * The values have a gap (1, then 12) because each must equal the subtype number it is compared
 * with, so they cannot be renumbered.
 */
namespace com.game.module.map
{
    /// <summary>Adventure maps (SysMapVo.subtype).</summary>
    public enum eMapAdventureChildType
    {
        JUEZHAN_YIJI = 1,
        STAR_MAZE = 12
    }
}
