/*
 * Field-only record; mainid and subid are strings, while maintype and subtype are ints.
 */
namespace com.game.data
{
    public class SysReadyLoadVo
    {
        public uint unikey;
        public int id;
        public int maintype;
        public int subtype;
        public string mainid;
        public string subid;
        public int priority;
        public int job;
    }
}
