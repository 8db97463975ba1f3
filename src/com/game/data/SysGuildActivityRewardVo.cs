/*
 * A plain record holding an id and a two-level jagged uint array goods.
 */
namespace com.game.data
{
    public class SysGuildActivityRewardVo
    {
        public uint unikey;
        public int id;
        public uint[][] goods;
    }
}
