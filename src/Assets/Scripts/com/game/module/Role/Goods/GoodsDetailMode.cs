using com.game.module.test;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    /// <summary>Goods detail popup data: the bag views call UpdateGoodsDetail after opening GoodsDetailView with a goods.</summary>
    public class GoodsDetailMode : BaseMode<GoodsDetailMode>
    {
        public const int UPDATE_GOODS_DETAIL = 1;

        /// <summary>Tells the listeners that the shown goods changed.</summary>
        public void UpdateGoodsDetail()
        {
            DataUpdate(UPDATE_GOODS_DETAIL);
        }
    }
}
