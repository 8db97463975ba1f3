/*
 * A plain record with no logic; ID is written in capitals, unlike the other field names.
 */
namespace com.game.data
{
    public class SysExploration
    {
        public uint unikey;
        public int type;
        public int star;
        public int ID;
        public string name;
        public string desc;
        public int map_id;
        public int res_id;
        public string reward_show;
    }
}
