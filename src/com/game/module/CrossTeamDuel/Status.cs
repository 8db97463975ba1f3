namespace com.game.module.CrossTeamDuel
{
    /// <summary>States of the cross-server team duel (MultiDuelStateMsg_93_3.state).</summary>
    public enum Status : byte
    {
        INVALID = 0,
        STARTED = 1,
    }
}
