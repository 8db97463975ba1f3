/*
 * A plain record with no logic; goods is a flat uint array and hurt is a uint.
 */
namespace com.game.data
{
    public class SysGuildSlayRewardVo
    {
        public uint unikey;
        public uint id;
        public uint[] goods;
        public uint hurt;
    }
}
