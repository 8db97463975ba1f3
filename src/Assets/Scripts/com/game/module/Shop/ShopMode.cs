/*
 * Keeps the last shop goods list sent by the server and notifies listeners through DataUpdate
 * codes. UPDATE_INFOS follows a full list replacement, and UPDATE_BUY follows a purchase, with
 * ShopBuyIndex set to the bought row.
 */
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Shop
{
	internal class ShopMode : BaseMode<ShopMode>
	{
		public const int UPDATE_INFOS = 1;
		public const int UPDATE_BUY = 2;

		public enum Type : byte
		{
			Normal = 1,
		}

		private List<PNpcShopGoods> infos;
		public List<PNpcShopGoods> Infos { get { return infos; } }

		public int ShopBuyIndex = 0;

		internal void UpdateShopInfo(List<PNpcShopGoods> list)
		{
			infos = list;
			DataUpdate(UPDATE_INFOS);
		}

		internal void UpdateShopBuy(ushort id)
		{
			// If no entry has the id, ShopBuyIndex keeps its previous value and UPDATE_BUY is
			// still raised.
			for (int i = 0; i < infos.Count; i++)
			{
				if (infos[i].id == id)
				{
					ShopBuyIndex = i;
					break;
				}
			}
			DataUpdate(UPDATE_BUY);
		}
	}
}
