/*
 * These are plain int constants, not an enum, so they compare with subtype without a cast.
 */
namespace com.u3d.bases
{
    /// <summary>Sub-kinds of maps (SysMapVo.subtype).</summary>
    public class MapSubType
    {
        public const int KINGWAR_FINALS_LOW = 1;
        public const int KINGWAR_FINALS_HIGH = 2;
    }
}
