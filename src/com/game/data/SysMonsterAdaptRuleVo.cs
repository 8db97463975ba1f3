/*
 * Field-only record of signed ints, one per stat, with no logic.
 */
namespace com.game.data
{
    public class SysMonsterAdaptRuleVo
    {
        public uint unikey;
        public int lvl;
        public int fight_capacity;
        public int hp;
        /// <summary>
        /// Nothing here keeps att_p_min from exceeding att_p_max, and the same holds for the att_m
        /// pair.
        /// </summary>
        public int att_p_min;
        public int att_p_max;
        public int att_m_min;
        public int att_m_max;
        public int def_p;
        public int def_m;
        public int hurt_p;
        public int hurt_m;
        public int hurt_final;
        public int exp;
        public int gold;
    }
}
