/*
 * A plain record of two uint values, point and multi, with no logic.
 */
namespace com.game.data
{
    public class SysGuildRiftPointVo
    {
        public uint unikey;
        public uint point;
        public uint multi;
    }
}
