namespace com.game.module.FightAwake
{
    /// <summary>The codes FightAwakeMode raises with dataUpdatedWithParam.</summary>
    public enum DataCode
    {
        FIGHTSPIRIT_LIST = FightAwakeMode.UPDATE_FIGHT_SPIRIT_LIST,
        FIGHTSPIRIT_SKILL = FightAwakeMode.UPDATE_SKILL,
    }
}
