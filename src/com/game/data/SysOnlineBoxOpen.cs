/*
 * Field-only record of three signed ints and an unsigned unikey.
 */
namespace com.game.data
{
    public class SysOnlineBoxOpen
    {
        public uint unikey;
        public int id;
        public int gold;
        public int time;
    }
}
