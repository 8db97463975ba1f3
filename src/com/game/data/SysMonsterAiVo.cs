/*
 * Field-only record of signed ints; none is range-checked, so negative values stay as stored.
 */
namespace com.game.data
{
    public class SysMonsterAiVo
    {
        public uint unikey;
        public int id;
        public int walk_time;
        public int stand_time;
        public int attack_interval;
        public int fight_capacity_influence;
        public int move_speed_add;
        public int attack_speed_reduce;
    }
}
