/*
 * Field-only record; format is a plain string that is not applied here.
 */
namespace com.game.data
{
    public class SysRumor
    {
        public uint unikey;
        public int id;
        public int type;
        public string title;
        public string format;
    }
}
