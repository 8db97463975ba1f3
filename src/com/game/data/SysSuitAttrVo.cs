/*
 * Field-only record; id is unsigned while suit_id is signed, and attr is a uint array.
 */
namespace com.game.data
{
    public class SysSuitAttrVo
    {
        public uint unikey;
        public uint id;
        public int suit_id;
        public string name;
        public int need;
        public uint[] attr;
        public int skill;
    }
}
