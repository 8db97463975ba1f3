/*
 * A plain config row, in which att, desc and resolve stay raw strings.
 */
namespace com.game.data
{
    public class SysWingChangeVo
    {
        public uint unikey;
        public int id;
        public string att;
        public string desc;
        public int direction;
        public string resolve;
    }
}
