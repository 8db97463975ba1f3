/*
 * A plain record with no logic; number is a flat uint array.
 */
namespace com.game.data
{
    public class SysGuildSlayElemVo
    {
        public uint unikey;
        public uint id;
        public uint icon;
        public uint hurt;
        public uint[] number;
    }
}
