namespace com.game.module.Club
{
    /// <summary>Goods ids of the currencies that the fight views show as an item icon.</summary>
    public class GoodsType
    {
        /// <summary>The reputation that the king fight ranks by (KingFightView's MyRepu): GoodsConst.FAME_GOODS_ID.</summary>
        public const uint MONEY_CONBAT = 900033;
    }
}
