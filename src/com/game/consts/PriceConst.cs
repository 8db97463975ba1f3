namespace com.game.consts
{
    /// <summary>Diamond prices shown in the breakup confirmations of the love module.</summary>
    public class PriceConst
    {
        public const int NormalPartedCost = 100;
        public const int ForcePartedCost = 500;
    }
}
