/*
 * Field-only record; normal_gains and rate_gains are unparsed strings, and mature_time is a signed
 * int with no range check.
 */
namespace com.game.data
{
    public class SysSeedVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string desc;
        public int lvl;
        public string normal_gains;
        public string rate_gains;
        public int exp_reward;
        public int mature_time;
    }
}
