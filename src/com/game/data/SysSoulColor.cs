/*
 * Field-only record of four unsigned values with no logic.
 */
namespace com.game.data
{
    public class SysSoulColor
    {
        public uint unikey;
        public uint color;
        public uint cost;
        public uint icon;
    }
}
