namespace Com.Game.Module.Guild
{
    /// <summary>
    /// Position values of a guild member as the server's manage reply sends them; 0 means the
    /// member holds no position any more (kicked or dismissed).
    /// </summary>
    public static class GuildMemberPosition
    {
        public const byte Member = 0;
    }
}
