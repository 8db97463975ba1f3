/*
 * Holds the warehouse contents and capacity. Goods are keyed by goods id in AllGoods and exposed
 * by position through GoodsPosDic. Changes raise UPDATE_GOODS or UPDATE_BAG_COUNT through
 * DataUpdate so the warehouse panels redraw. ReqUnLockBag prices extra slots from a price table
 * row and sends the unlock request only after the player confirms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.net;
using com.net.interfaces;
using Proto;

namespace com.game.module.Warehouse
{
	class WarehouseMode: BaseMode<WarehouseMode>
	{
		public const int UPDATE_GOODS = 100;

		public const int UPDATE_BAG_COUNT = 101;

		public const int CapacityStart = 20;

		public const int CapacityMax = 80;

		private bool isUpdate = false;

		public int capacity = CapacityStart;

	    // 当前仓库中所有物品id
		public Dictionary<uint, PCustomDataType.PGoods> AllGoods = new Dictionary<uint, PCustomDataType.PGoods>();

        // 物品按位置排序
		private Dictionary<int, PCustomDataType.PGoods> goodsPosDic = new Dictionary<int, PCustomDataType.PGoods>();

		public Dictionary<int, PCustomDataType.PGoods> GoodsPosDic
		{
			get
			{
				// Once any UpdateGoodsInfo has run, every read rebuilds the position map from
				// AllGoods; before that it returns the empty map. If two goods share a pos,
				// whichever is enumerated last is kept.
				if (isUpdate)
				{
					goodsPosDic.Clear();
					foreach (PCustomDataType.PGoods pGoods in AllGoods.Values)
					{
						goodsPosDic[(int)pGoods.pos] = pGoods;
					}
				}
				return goodsPosDic;
			}
		}

		public void UpdateGoodsInfo(List<PCustomDataType.PGoods> goodsInfo)
		{
			isUpdate = true;
			foreach (var goods in goodsInfo)
			{
				AllGoods.Remove(goods.id);
				if (goods.count > 0)
				{
					AllGoods[goods.id] = goods;
				}
			}
			DataUpdate(UPDATE_GOODS);
		}

		public void UpdateWarehoseCount(byte count)
		{
			capacity = count;
			DataUpdate(UPDATE_BAG_COUNT);
		}

		public void ReqUnLockBag(int pos)
		{
			// Positions up to CapacityStart are never charged.
			if (pos <= CapacityStart) return;
			uint[] diam = BaseDataMgr.instance.GetDataById<SysPriceVo>(4771).diam;
			int sumDiam = 0;
			int len = pos - capacity;
			for (int i = capacity + 1; i <= pos; i++)
			{
				// Each slot i from capacity+1 to pos costs diam[0] + (i - 20) * diam[1]. With
				// capacity 20, pos 22 and diam {10, 2}, slots 21 and 22 cost 12 and 14, so sumDiam
				// is 26 and len is 2.
				sumDiam += (int)(diam[0] + (i - CapacityStart) * diam[1]);
			}
			string content = LanguageManager.GetWord("WarehouseMode_100") + ColorConst.GreenText(sumDiam.ToString()) + LanguageManager.GetWord("WarehouseMode_200") + ColorConst.GreenText(len.ToString()) +
			LanguageManager.GetWord("WarehouseMode_300");
			ConfirmMgr.Instance.ShowOkCancelAlert(content, "OK_CANCEL", () =>
				{
					MemoryStream msms = new MemoryStream();
					// Sent only when the player confirms; len goes out as a byte.
					Module_5.write_5_16(msms, 3, (Byte)len);
					AppNet.gameNet.send(msms, 5, 16);
				}, NGUIText.Alignment.Automatic);
		}

		public void DeleteGoods(List<uint> ids)
		{
			foreach (var id in ids)
			{
				AllGoods.Remove(id);
			}
			DataUpdate(UPDATE_GOODS);
		}
	}
}
