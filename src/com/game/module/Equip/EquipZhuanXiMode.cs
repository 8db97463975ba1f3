/*
 * Holds the cost rules and success broadcast for the equipment change feature. The item cost is
 * always 1 and the gold cost comes from the first gold entry of price row 4608. The cost item
 * depends on goods_price: 22 gives 100080, 26 gives 100081, 38 gives 100186 and any other price
 * gives 100187. EquipZhuanXiPGoods.CanZhuanXi decides which bag equipment qualifies, and
 * onZhuanXiSucc forwards the reply to listeners with UPDATE_ZHUANXI_SUCC.
 */
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.module.Role;
using Com.Game.Module.Role;
using com.game.vo;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.data;

namespace Com.Game.Module.Equip
{
	internal class EquipZhuanXiMode:BaseMode<EquipZhuanXiMode>
	{

		public const byte UPDATE_ZHUANXI_SUCC = 1;
		/// <summary>
		/// Kept on the singleton so the view's auto-buy toggle keeps its value between openings.
		/// </summary>
		public bool AutoBuyItem;
		public bool AutoBuyTips = true;

		public uint GetItemCost(PGoods pGoods)
		{
			return 1;
		}

		public uint GetGoldCost(PGoods pGoods)
		{
			SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4608);
			return priceVo.gold[0];
		}

		public uint GetGoodsCostId(PGoods pGoods)
		{
            SysEquipVo pVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
            if (pVo.goods_price == EquipZhuanXiPGoods.POTENTIAL) { return 100080; }
            else if (pVo.goods_price == EquipZhuanXiPGoods.POTENTIAL_2) { return 100081; }
            else if (pVo.goods_price == EquipZhuanXiPGoods.POTENTIAL_3) { return 100186; }
            else return 100187;
		}

		public void onZhuanXiSucc(SmeltChangeGroupMsg_14_32 data)
		{
			DataUpdateWithParam(UPDATE_ZHUANXI_SUCC, data);
		}
	}
}

internal static class EquipZhuanXiPGoods
    {
        public const byte POTENTIAL = 22;
        public const byte POTENTIAL_2 = 26;
        public const byte POTENTIAL_3 = 38;
        public const byte POTENTIAL_4 = 30;
        public const byte POTENTIAL_5 = 34;

    public static bool CanZhuanXi( this PGoods pGoods)
        {
            if (pGoods == null || !GoodsConst.IsEquip(pGoods.goodsId)) return false;
            com.game.data.SysEquipVo v = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysEquipVo>(pGoods.goodsId);
            // Price 22 or 26, or suit 21 to 23, qualifies on its own; price 38 needs suit 12 to
            // 14; price 30 or 34 needs suit 2 to 4. A price 30 item with suit 3 qualifies and
            // falls back to cost item 100187.
            return (v.goods_price == 22 || v.goods_price == 26 || v.suit_id == 21 || v.suit_id ==22||v.suit_id == 23)||
                    (v.goods_price == 38 && (v.suit_id == 12 || v.suit_id == 13 || v.suit_id == 14 ) )||
                    ((v.goods_price == 30 || v.goods_price == 34) && (v.suit_id == 2 || v.suit_id == 3 || v.suit_id == 4));
        }
    }
