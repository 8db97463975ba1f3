namespace com.game.module.Mall
{
    /// <summary>Pages of the mall's limited goods that MallMode.ApplyLimitInfo asks for (1 to 5; 2 is the limit page as in MallShopView.OpenType).</summary>
    public class Mall_TotalType
    {
        public const byte limit = 2;
        public const byte moon = 3;
        public const byte week = 4;
        public const byte limitGift = 5;
    }
}
