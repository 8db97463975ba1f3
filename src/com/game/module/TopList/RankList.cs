namespace Com.Game.Module.TopList
{
    /// <summary>The rank list kinds, the type sent with 20_1 and read back in RankInfoMsg_20_1.</summary>
    public enum RankList
    {
        Ranktype_Role = 1,
        Ranktype_LineupVigor = 2,
        Ranktype_Copy = 3,
        Ranktype_Charm = 4,
        Ranktype_TeamArena = 5,
        Ranktype_TeamArenaSupport = 6,
        Ranktype_TeamAttack = 7,
        Ranktype_Rebel = 8,
        Ranktype_PvpSupport = 9,
        Ranktype_PvpTarget = 10,
        Ranktype_Share = 11,
    }
}
