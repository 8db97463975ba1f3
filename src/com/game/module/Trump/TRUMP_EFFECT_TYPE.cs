namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Special effect ids of trump talent skills (SysSkillBaseVo.spcID), the keys of
    /// TrumpVo.trumpSpecialEffects. 12 (rate buff by target) and 14 (mana burn) match the keys
    /// TrumpTalentSkillController reads; the rest avoid its other keys.
    /// </summary>
    public enum TRUMP_EFFECT_TYPE
    {
        LAST_HIT_ADD_BUFFER = 1,
        CALL_EVIL_HIT = 2,
        EXCHANGE_SKILL = 3,
        START_GRID_ADD_BUFF = 4,
        START_PLAY_SP_EFFECT = 5,
        PET_ELEMENT_SPDEF_ADD = 6,
        CLEAR_FIRE_ADD_BUFF = 7,
        DAMAGE_ADD_BUFF = 8,
        PET_ATT_SPDEF_MULTIPL = 9,
        RATFIRE_ADD_BUFF = 10,
        ENEMY_BUFF_LOST = 11,
        RATE_ADD_BUFFER = 12,
        MP_BURNING = 14,
        ADD_HP_MULTIPL_VALUE = 22,
        MP_FEEDBACK = 24,
        REVENGE = 25,
        SKILL_HURT_RATE = 26,
        RATE_ADD_BUFF_NotMutex = 27,
        DEF_VERTIGO = 29,
        MP_RECOVER_FOR_TURN = 32,
    }
}
