namespace com.game.module.Constellation
{
    /// <summary>The goods stores (repos) of the constellation equips.</summary>
    public enum BagType : byte
    {
        ConstellationType = 9,
        HolyConstellationType = 14
    }
}
