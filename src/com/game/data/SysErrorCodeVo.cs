/*
 * A plain record pairing an int id with a desc string; it has no logic.
 */
namespace com.game.data
{
    public class SysErrorCodeVo
    {
        public uint unikey;
        public int id;
        public string desc;
    }
}
