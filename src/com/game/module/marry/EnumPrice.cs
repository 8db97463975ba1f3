namespace com.game.module.marry
{
    /// <summary>Rows of the price table for the wedding's paid actions.</summary>
    public enum EnumPrice : uint
    {
        MarryInvite = 1,
        MarryFireworks,
        MarrySprinkle
    }

    /// <summary>Maps named by the wedding screens; the altar is the wedding map MarryMode sends the couple to.</summary>
    public enum EnumMapId : uint
    {
        MARRY_MAP_ALTAR = 41000
    }
}
