/*
 * A plain record holding an id, a level, a desc and an hid, with no logic.
 */
namespace com.game.data
{
    public class SysFunctionOpen
    {
        public uint unikey;
        public int id;
        public int level;
        public string desc;
        public int hid;
    }
}
