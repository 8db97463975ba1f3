/*
 * Holds the numbers behind equipment job change and relays its result. Costs come from fixed
 * values and config tables. GetGoodsCostId picks the item consumed from the equip's goods_price.
 * onZhuanZhiSucc forwards the server reply to listeners such as EquipZhuanZhiView. The static
 * helper class below decides which goods qualify.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Equip
{
    class EquipZhuanZhiMode : BaseMode<EquipZhuanZhiMode>
    {
        public const byte UPDATE_ZHUANZHI_SUCC = 1;

        public bool AutoBuyItem;
        public bool AutoBuyTips = true;

        public EquipZhuanZhiMode()
        {
        }

        /// <summary>
        /// The item cost is a constant 1 for every equip.
        /// </summary>
        public uint GetItemCost(PCustomDataType.PGoods pGoods)
        {
			// 洗练石个数
            return 1;
        }

        /// <summary>
        /// The gold cost is the first gold entry of price row 4777, the same for every equip.
        /// </summary>
        public uint GetGoldCost(PCustomDataType.PGoods pGoods)
        {
			// 灵符费用
            SysPriceVo sysPriceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4777u);

            return sysPriceVo.gold[0];
        }

		/// <summary>
		/// Maps the equip's goods_price to a consumed item. 22 gives 100092, 26 gives 100093, and
		/// any other value gives 100094.
		/// </summary>
		public uint GetGoodsCostId(PCustomDataType.PGoods pGoods)
		{
			SysEquipVo sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pGoods.goodsId);
            
            if (sysEquipVo.goods_price == EquipZhuanZhiPGoods.POTENTIAL)
            {
				return 100092u;
            }
            else if (sysEquipVo.goods_price == EquipZhuanZhiPGoods.POTENTIAL_2)
            {
				return 100093u;
            }
            else // 30、34(源极洗练石)
            {
				return 100094u;
            }
		}

        /// <summary>
        /// 转职的结果
        /// </summary>
        public void onZhuanZhiSucc(SmeltChangeJobMsg_14_36 data)
        {
            DataUpdateWithParam(UPDATE_ZHUANZHI_SUCC, data);
        }
    }
}

internal static class EquipZhuanZhiPGoods
{
    /// <summary>
    /// 潜能
    /// </summary>
	public const byte POTENTIAL = 22;

	public const byte POTENTIAL_2 = 26;

	public const byte POTENTIAL_3 = 30;

	/// <summary>
	/// Extension check. It returns false for null or non-equip goods. Otherwise it returns true
	/// only when goods_price is 22, 26 or 30.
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
			|| sysEquipVo.goods_price == POTENTIAL_3;
	}
}
