/*
 * Field-only record of six unsigned values with no logic.
 */
namespace com.game.data
{
    public class SysPolishVo
    {
        public uint unikey;
        public uint id;
        public uint attr;
        public uint star;
        public uint color;
        public uint value;
    }
}
