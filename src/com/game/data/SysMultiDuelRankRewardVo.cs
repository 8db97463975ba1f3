/*
 * Field-only record; reward is jagged, so each row may vary in length.
 */
namespace com.game.data
{
    public class SysMultiDuelRankRewardVo
    {
        public uint unikey;
        public uint rank;
        public uint[][] reward;
    }
}
