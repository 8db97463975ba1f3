/*
 * A plain record with no logic, holding an id plus five reward fields that are all strings and
 * stay null until assigned.
 */
namespace com.game.data
{
    public class SysGuildBossRewardVo
    {
        public uint unikey;
        public int id;
        public string gold_reward;
        public string wood_reward;
        public string water_reward;
        public string fire_reward;
        public string earth_reward;
    }
}
