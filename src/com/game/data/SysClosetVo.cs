/*
 * Data row keyed by id; skill, number and ext_effect stay unparsed strings.
 */
namespace com.game.data
{
    public class SysClosetVo
    {
        public uint unikey;
        public int id;
        public string skill;
        public int fragment;
        public string number;
        public int resolve_soul;
        public string ext_effect;
    }
}
