/*
 * Field-only record; summon_reward, first_reward and drop_debris are unparsed strings, and
 * summon_time and live_time are signed ints with no range check.
 */
namespace com.game.data
{
    public class SysSummonBossVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int monster;
        public int map;
        public int type;
        public int summon_price;
        public string summon_reward;
        public string first_reward;
        public int summon_time;
        public int live_time;
        public string drop_debris;
    }
}
