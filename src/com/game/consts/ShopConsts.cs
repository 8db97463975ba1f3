namespace com.game.consts
{
    /// <summary>Mall categories that other screens open the mall at.</summary>
    public enum StoreCategory : byte
    {
        Recommend = 1
    }

    public enum MallClassType : byte
    {
        MallClassTools = 2
    }
}
