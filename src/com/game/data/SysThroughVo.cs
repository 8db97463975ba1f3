/*
 * Field-only record; next is a signed int, goods is an unparsed string, and stage and layer are
 * independent ints.
 */
namespace com.game.data
{
    public class SysThroughVo
    {
        public uint unikey;
        public int id;
        public int map_id;
        public string name;
        public int show;
        public int stage;
        public int layer;
        public int next;
        public string goods;
        public int spirit_point;
        public int soul_point;
        public int rec_ability;
    }
}
