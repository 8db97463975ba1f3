/*
 * Field-only record; grow nests three array levels, and any of them may be null.
 */
namespace com.game.data
{
    public class SysSoul
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint type;
        public uint effect;
        public uint color;
        public uint[][][] grow;
        public uint swallow_exp;
    }
}
