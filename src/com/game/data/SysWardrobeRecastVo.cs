/*
 * A plain config row of four numeric columns and no behaviour.
 */
namespace com.game.data
{
    public class SysWardrobeRecastVo
    {
        public uint unikey;
        public int lvl;
        public int attr_percent;
        public int exp;
    }
}
