namespace com.game.consts
{
    /// <summary>Ids of the functions the main screen's function buttons open (UIGuideConst ids, opened by UIGuideConst.openByUIGuideID).</summary>
    public enum CfgUnLockConst
    {
        SOUL = 177,
        BossBook = 185,
        Constract = 186,
        Medicine = 221,
        Achievement = 226,
        MonsterSoul = 231,
        GuaDSprite = 237,
        SoulFire_Forge = 244,
        MagicLoop = 264,
        FightAwake = 267,
        Ruin = 273,
        CARD = 274
    }
}
