namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// Values jump from 63 to 100, and no member uses 64 to 99. Similar names hold different
    /// numbers: vertigo is 56 and dizzy 100, charm_attr is 59 and charm 110, silence_attr is 57 and
    /// silence 101. All values are explicit, so reordering members keeps their numbers.
    /// </summary>
    public enum PropertyConst
    {
        /**生命 */
        hp = 1,
        /**法力 */
        mp = 2,
        /**物理攻击下限 */
        att_p_min = 3,
        /**物理攻击上限 */
        att_p_max = 4,
        /**魔法攻击下限 */
        att_m_min = 5,
        /**魔法攻击上限 */
        att_m_max = 6,
        /**运气 */
        luck = 7,
        /**物理防御力 */
        def_p = 8,
        /**魔法防御 */
        def_m = 9,
        /**双防 */
        def_re = 10,
        /**命中 */
        hit = 11,
        /**闪避 */
        dodge = 12,
        /**暴击 */
        crit = 13,
        /**柔韧 */
        flex = 14,
        /**物理伤害减免 */
        hurt_re_p = 15,
        /**魔法伤害减免 */
        hurt_re_m = 16,
        /**双减伤 */
        hurt_re = 17,
        /**物理加成 */
        hurt_p = 18,
        /**魔法加成 */
        hurt_m = 19,
        /**双加成 */
        hurt = 20,
        /**最终伤害减免 */
        hurt_final = 21,
        /**移动速度 */
        speed = 22,
        /**攻击速度	 */
        att_speed = 23,
        /**火墙加成 */
        ratio_fire_wall = 24,
        /**雷电加成 */
        ratio_thunder = 25,
        /**冰霜加成 */
        ratio_ice_frost = 26,
        /**火墙伤害加成 */
        hurt_fire_wall = 27,
        /**雷电伤害加成 */
        hurt_thunder = 28,
        /**冰霜伤害加成 */
        hurt_ice_frost = 29,
        /**当前血 */
        hp_cur = 30,
        /**当前蓝 */
        mp_cur = 31,
        /** 伤害值下限 */
        att_min = 32,
        /** 伤害值上限 */
        att_max = 33,
        /**防御力 */
        def = 34,
        /** 攻击力 */
        att = 35,
        /**反击率 */
        revenge = 36,
        /**连击率 */
        combo = 37,
        /**降CD1 */
        cd_reduce_1 = 38,
        /**降CD2 */
        cd_reduce_2 = 39,
        /**降CD3 */
        cd_reduce_3 = 40,
        /**降CD4 */
        cd_reduce_4 = 41,
        /**无视防御 */
        def_ignore = 42,
        /**魔法回馈 */
        mp_feedback = 43,
        /**魔法燃烧 */
        mp_burning = 44,
        /**技能伤害加成 */
        skill_hurt_rate = 45,
        /**暴伤加成 */
        crit_hurt = 46,
        /** 晕眩防御 */
        def_vertigo = 47,
        /** 元素伤害 */
        hurt_element = 48,
        /** 火墙防御 */
        def_fire_wall = 49,
        /** 雷电防御 */
        def_thunder = 50,
        /** 冰霜防御 */
        def_ice_frost = 51,
        /** 元素防御 */
        def_element = 52,
        /** 附加伤害 */
        hurt_add = 53,
        /** 物理附加伤害 */
        hurt_add_p = 54,
        /** 魔法附加伤害 */
        hurt_add_m = 55,
        /** 晕眩 */
        vertigo = 56,
        /** 沉默属性  与silence 101区分*/
        silence_attr = 57,
        /** 沉默防御 */
        def_silence = 58,
        /** 魅惑 */
        charm_attr = 59,
        /** 魅惑防御 */
        def_charm = 60,
        /** 冰冻 */
        freeze = 61,
        /** 冰冻防御*/
        def_freeze = 62,
        /** 魔法暴击率 */
        ratio_element = 63,
        /**晕眩 */
        dizzy = 100,
        /**沉默 */
        silence = 101,
        /**睡眠 */
        sleep = 102,
        /**僵直 */
        petrifact = 103,
        /**伤害反射  去掉*/
        hurt_reflect = 104,
        /**隐身 */
        hidden = 105,
        /**无敌 */
        god = 106,
        /**束缚 */
        bondage = 107,
        /**被动护盾 */
        pasv_shield = 108,
        /**自动护盾 */
        auto_shield = 109,
        /**魅惑 */
        charm = 110,
        /**吸血 */
        suck_blood = 111,
        /**伤害吸收 */
        hurt_absorb = 112,
        /**伤害分摊 */
        damage_share = 113,
        /**免疫 */
        immunity = 114,
        /**场景的缩放属性*/
        modeScale = 115,
        /**气血环数量*/
        ring_hp = 116,
        
    }
}
