namespace com.game.module.CrossTeamDuel
{
    /// <summary>Kinds of match (49_2): 1 alone, 2 as a team.</summary>
    public enum MatchType : byte
    {
        Single = 1,
        Team = 2
    }
}
