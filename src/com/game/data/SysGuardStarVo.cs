/*
 * A plain record of int fields, including probability and value, with no logic.
 */
namespace com.game.data
{
    public class SysGuardStarVo
    {
        public uint unikey;
        public int id;
        public int attr;
        public int quality;
        public int probability;
        public int value;
    }
}
