/*
 * A plain record pairing an int id with a goods string; it has no logic.
 */
namespace com.game.data
{
    public class SysGuildWarRewardVo
    {
        public uint unikey;
        public int id;
        public string goods;
    }
}
