/*
 * A plain record with no logic; goods is a three-level jagged uint array.
 */
namespace com.game.data
{
    public class SysGiftVo
    {
        public uint unikey;
        public int id;
        public int type;
        public uint[][][] goods;
    }
}
