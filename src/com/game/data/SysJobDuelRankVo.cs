/*
 * A plain record with no logic; fight is a ulong, wider than the uint fields beside it.
 */
namespace com.game.data
{
    public class SysJobDuelRankVo
    {
        public uint unikey;
        public uint section;
        public uint rank;
        public ulong fight;
        public uint[][] reward;
    }
}
