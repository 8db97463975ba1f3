namespace Com.Game.Module.Chat
{
    /// <summary>The u8 type of a praise request (10.52) and of its reply: 2 is a pet (trump).</summary>
    public enum ShowType : byte
    {
        showNpt = 2,
    }
}
