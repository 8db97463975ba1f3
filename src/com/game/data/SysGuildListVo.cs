/*
 * A plain record with no logic; lvl and time are strings rather than numbers, and icon is an int
 * array.
 */
namespace com.game.data
{
    public class SysGuildListVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int reorder;
        public string name;
        public int[] icon;
        public int goods;
        public string desc;
        public string lvl;
        public string time;
        public int direction;
    }
}
