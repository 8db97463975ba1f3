/*
 * A plain config row of four unsigned number columns and nothing more.
 */
namespace com.game.data
{
    public class SysmysteryVo
    {
        public uint unikey;
        public uint map;
        public uint num_max;
        public uint boss_id;
    }
}
