/*
 * Field-only record; rank is a uint array kept separately from the scalar rank_id.
 */
namespace com.game.data
{
    public class SysPetDuelRankVo
    {
        public uint unikey;
        public uint section;
        public uint figure;
        public uint rank_id;
        public uint[] rank;
        public uint[][] reward;
    }
}
