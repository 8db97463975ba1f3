/*
 * Field-only record; type is a byte, so it holds only 0 to 255.
 */
namespace com.game.data
{
    public class SysLoveRewardVo
    {
        public uint unikey;
        public uint id;
        public string desc;
        public byte type;
        public uint[][] reward;
        public uint intimate;
    }
}
