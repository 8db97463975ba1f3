/*
 * Field-only record; reward_daily is a jagged signed array, while daily_gift is a jagged unsigned
 * one.
 */
namespace com.game.data
{
    public class SysRewardTerritoryWarVo
    {
        public uint unikey;
        public int star;
        public int deposit;
        public int reward_daily_id;
        public int[][] reward_daily;
        public int fail_id;
        public uint[][] daily_gift;
    }
}
