/*
 * Decides which gems can be cut and which count as perfect, from item table fields, and defines
 * the event codes GemCuttingView listens for.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;

namespace com.game.module.Alchemy.Gem
{
    class GemMode : BaseMode<GemMode>
    {
        public const byte UPDATE_CUT = 1; //切割响应
        public const byte STOP_CUT = 2; //自动切割停止
        public bool canCut(PCustomDataType.PGoods goods)
        {
            return this.canCut(BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId));
        }

        /// <summary>
        /// Returns true only for type 3 items whose value parses to at least 7 and whose
        /// goods_price is below 4. For example, value 7 with goods_price 3 gives true, and
        /// goods_price 4 gives false. A null item gives false.
        /// </summary>
        public bool canCut(SysItemVo itemVo)
        {
            if (itemVo != null && itemVo.type == 3)
            {
                if (byte.Parse(itemVo.value) >= 7)
                {
                    //等级不低于7才能切割
                    if (itemVo.goods_price < 4)
                    {
                        //不是完美宝石才能切割
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsPerfect(PCustomDataType.PGoods goods)
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
            // Perfect means goods_price is exactly 4, the value that canCut rejects.
            return itemVo.goods_price == 4;
        }
        public bool IsPerfect(uint goodsId)
        {
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            return itemVo.goods_price == 4;
        }
    }
}
