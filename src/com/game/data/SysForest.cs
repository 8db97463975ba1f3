/*
 * A plain record of one desc string and several int fields, with no logic.
 */
namespace com.game.data
{
    public class SysForest
    {
        public uint unikey;
        public int type;
        public string desc;
        public int icon;
        public int pro;
        public int repu;
        public int gold;
        public int time;
    }
}
