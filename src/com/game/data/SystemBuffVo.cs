/*
 * A plain config row of integer and string columns, with no behaviour.
 */
namespace com.game.data
{
    public class SystemBuffVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string name;
        public string desc;
    }
}
