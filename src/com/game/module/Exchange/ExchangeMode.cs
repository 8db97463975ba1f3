/*
 * Holds the client's exchange state: PVP and tower points, the activity exchange list with its
 * paging, and the ids of every goods item used as a cost. Each setter fires DataUpdate with one of
 * the UPDATE_ codes, and ActExchangeView listens for these through dataUpdated. RequestActExchange
 * and DoExchange send module 16 requests, and their replies come back through ExchangeControl.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.vo;
using System.IO;
using Com.Game.Module.CommonNewItemsAlert;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Exchange
{
	public class ExchangeMode : BaseMode<ExchangeMode>
	{
		public static readonly byte Type_PVP = 1;
		public static readonly byte Type_TOWER = 2;

		public static readonly int UPDATE_PVP_POINT = 3;
		public static readonly int UPDATE_TOWER_POINT = 4;
		public static readonly int UPDATE_ACT_EXCHANGE = 5;
		public static readonly int UPDATE_DO_ACT_EXCHANGE = 6;

		public int DoActExchangeId = 0;
		//PVP兑换更新时间
		public uint PVPRefreshTime { get; private set; }

		//爬塔兑换更新时间
		public uint TowerRefreshTime { get; private set; }

		public uint PvpPoint { get; private set; }
		public uint TowerPoint { get; private set; }

		public List<PCustomDataType.PExchange> pvpExchange = new List<PCustomDataType.PExchange>();
		public List<PCustomDataType.PExchange> towerExchange = new List<PCustomDataType.PExchange>();

		public List<PCustomDataType.PExchange> ActExchanges = new List<PCustomDataType.PExchange>();
		public int ActSumPage = 0;
		public int ActCurPage = 1;
		public static readonly int Act_Per_Page_Num = 10;

		/// <summary>
		/// The slice of ActExchanges for ActCurPage, where the last page takes the remainder: 23
		/// entries give 3 pages, and page 3 is GetRange(20, 3). It expects ActSumPage above 0 and
		/// ActCurPage in 1..ActSumPage, which UpdateActExchange checks before reading it.
		/// </summary>
		public List<PCustomDataType.PExchange> CurPageExchanges
		{
			get
			{
				int count = Act_Per_Page_Num;
				if (ActCurPage == ActSumPage)
				{
					count = this.ActExchanges.Count - (this.ActCurPage - 1) * Act_Per_Page_Num;
				}
				return this.ActExchanges.GetRange((this.ActCurPage - 1) * Act_Per_Page_Num, count);
			}	
		}

        public HashSet<uint> ExchangeGoodsIds = new HashSet<uint>();

		public enum LimitType
		{
			No =0,
			Day =1,
			Time =2
		}

		/// <summary>
		/// Routes a point message by its type to PvpPoint or TowerPoint; other types are ignored.
		/// </summary>
		public void SetPoint(RolePointMsg_3_51 point)
		{
			if (point.type == Type_PVP)
			{
				PvpPoint = point.point;
				DataUpdate(UPDATE_PVP_POINT);
			}
			else if (point.type == Type_TOWER)
			{
				TowerPoint = Type_TOWER;
				TowerPoint = point.point;
				DataUpdate(UPDATE_TOWER_POINT);
			}
		}

		/// <summary>
		/// Replaces the list reference, rebuilds ExchangeGoodsIds from every cost entry, and sets
		/// the page count by rounding up; 11 entries give 2 pages and an empty list gives 0.
		/// </summary>
		public void SetActExchanges(List<PCustomDataType.PExchange> exchanges)
		{
			this.ActExchanges = exchanges;
			ExchangeGoodsIds.Clear();
			if (this.ActExchanges.Count > 0)
			{
				this.ActSumPage = Mathf.CeilToInt((float) this.ActExchanges.Count/ Act_Per_Page_Num);
			}
			else
			{
				this.ActSumPage = 0;
			}
			for (int i = 0; i < this.ActExchanges.Count; i++)
			{
				PCustomDataType.PExchange item = this.ActExchanges[i];
				for (int j = 0; j < item.costList.Count; j++)
				{
					ExchangeGoodsIds.Add(item.costList[j].key);
				}
			}
            
			DataUpdate(UPDATE_ACT_EXCHANGE);
		}

		/// <summary>
		/// Shows the reward alert for the first matching exchange as its per-exchange num times the
		/// quantity (5 each, exchanged 3 times, gives 15). It then lowers count on matching entries
		/// by the quantity before notifying listeners.
		/// </summary>
		public void UpdateDoActExchange(ushort id, ushort num)
		{
			DoActExchangeId = id;
			for (int i = 0; i < this.ActExchanges.Count; i++)
			{
				if (this.ActExchanges[i].id == id)
				{
					Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(this.ActExchanges[i].goodsId,
					                                                        (uint)(this.ActExchanges[i].num*num));
					Singleton<CommonNewItemsAlertView>.Instance.addComplete();
					break;
				}
			}
			for (int i = 0; i < this.ActExchanges.Count; i++)
			{
				if (this.ActExchanges[i].id == id)
				{
					this.ActExchanges[i].count -= num;
				}
			}
			DataUpdate(UPDATE_DO_ACT_EXCHANGE);
		}

		public void RequestActExchange()
		{
			MemoryStream stream = new MemoryStream();
			Module_16.write_16_1(stream);
			AppNet.gameNet.send(stream, 16, 1);
		}

		/// <summary>
		/// 兑换活动物品
		/// </summary>
		/// <param name="id"></param>
		/// <param name="num"></param>
		public void DoExchange(ushort id, ushort num)
		{
			MemoryStream stream = new MemoryStream();
			Module_16.write_16_2(stream, id,num);
			AppNet.gameNet.send(stream, 16, 2);
		}
	}
}
