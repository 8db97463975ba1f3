namespace com.game.module.GuildBattle
{
    /// <summary>The guild battle mode's update codes (GuildBattleMode.UPDATE_SELF_SCORE, UPDATE_RANK_INFO, UPDATE_WARROLERANK, UPDATE_WARTOTEMRANK, UPDATE_MESSAGE).</summary>
    public enum NotifyType
    {
        Score = 1,
        Ranking = 2,
        RoleRank = 6,
        TotemRank = 7,
        ShowMessage = 10
    }
}
