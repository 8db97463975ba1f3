/*
 * Decides which goods may take a job change. The test is goods_price from the equip config table
 * matching one of four values. Null and non-equip goods are rejected before the table lookup.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;

namespace Com.Game.Module.Equip
{
	internal static class EquipZhuanZhiPGoods
	{
		/// <summary> 
		/// 潜能
		/// </summary>
		public const byte POTENTIAL = 22;
		public const byte POTENTIAL_2 = 26;
		public const byte POTENTIAL_3 = 30;
        public const byte POTENTIAL_4 = 34; // 源极装备

        /// <summary>
        /// The table lookup runs only after GoodsConst.IsEquip passes.
        /// </summary>
        public static bool CanZhuanZhi(this PCustomDataType.PGoods pGoods)
		{
			if (pGoods == null
			   || !GoodsConst.IsEquip(pGoods.goodsId))
			{
				return false;
			}

			SysEquipVo sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);

			return sysEquipVo.goods_price == POTENTIAL
			       || sysEquipVo.goods_price == POTENTIAL_2
				   || sysEquipVo.goods_price == POTENTIAL_3
                   || sysEquipVo.goods_price == POTENTIAL_4;
		}
	}
}
