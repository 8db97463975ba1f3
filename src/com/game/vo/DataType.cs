namespace com.game.vo
{
    /// <summary>Codes of MeVo.DataUpdate for changes of the player's own data; they follow MeVo's own codes (101-105).</summary>
    public enum DataType
    {
        NAME = 106,
    }
}
