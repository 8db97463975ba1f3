/*
 * A plain record of public fields with no logic; val is kept as a string while the other values
 * are ints.
 */
namespace com.game.data
{
    public class SysDeedVo
    {
        public uint unikey;
        public int id;
        public int lvl;
        public int lvl_limit;
        public int item_id;
        public string name;
        public int type;
        public string val;
        public int vip_lvl;
        public int money;
    }
}
