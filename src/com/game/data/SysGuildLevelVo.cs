/*
 * A plain record with no logic, whose fields mix int, ushort and uint.
 */
namespace com.game.data
{
    public class SysGuildLevelVo
    {
        public uint unikey;
        public int level;
        public int need_fund;
        public int need_gold;
        /// <summary>
        /// Being ushort, these two fields cannot go above 65535.
        /// </summary>
        public ushort max_member;
        public ushort max_elite;
        public uint consume_fund;
    }
}
