/*
 * A plain record of four uint fields with no logic.
 */
namespace com.game.data
{
    public class SysGuildTreasureRefreshVo
    {
        public uint unikey;
        public uint add;
        public uint cost_time;
        public uint accelerate;
        public uint price;
    }
}
