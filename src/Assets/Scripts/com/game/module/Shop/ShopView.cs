/*
 * Shows the NPC shop as a grid of goods rows and handles purchases. Opening the view asks
 * ShopControl for the Normal shop. ShopMode's UPDATE_INFOS then rebuilds the grid by reusing,
 * adding or hiding rows, and UPDATE_BUY redraws only the bought row. Clicking a row stores its
 * index and opens FastBuyView, whose callback sends the buy request for that stored index. A row
 * is marked as task goods when an accepted collection or daily task, or a silk-road record, still
 * needs more of that item in the bag.
 */
using System.Collections.Generic;
using UUnityEngine = UnityEngine;
using com.game.module.test;
using com.game.data;
using Proto;
using PCustomDataType;
using com.game.module.Task;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using System;
using Assets.Scripts.com.game.module.SilkRoad;
using Assets.Scripts.com.game.module.FastBuy;

namespace Assets.Scripts.com.game.module.Shop
{
	internal class ShopView : BaseView<ShopView>
	{
		private UIGrid grid;
		private UUnityEngine.GameObject template;
		/// <summary>
		/// Row index of the goods being bought. It is set by onItem or CheckGuideOpenItem and read
		/// later by onBuy, so it must point into the current Infos list.
		/// </summary>
		private byte index;
		/// <summary>
		/// When BuyItem is non-zero, CheckGuideOpenItem opens the purchase dialog for that goods id
		/// after the next list rebuild, using BuyCount as the preset amount.
		/// </summary>
		public uint BuyItem;
		public byte BuyCount;

		private List<uint> taskGoods = new List<uint>();

		public override string url
		{
			get
			{
				return "UI/Shop/ShopView.assetbundle";
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		public override int panelID
		{
			get
			{
				return 155;
			}
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = (UUnityEngine.GameObject o) =>
			{
				CloseView();
			};
			grid = FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
			grid.onReposition = FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer").ResetPosition;
			template = FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/0");
			NGUITools.FindChild(template, "item").AddMissingComponent<ItemContainer>().initContainer();
		}

		protected override void HandleAfterOpenView()
		{
			// Requests the Normal shop every time the view opens; rows are filled only when the
			// reply raises UPDATE_INFOS.
			Singleton<ShopControl>.Instance.GetInfo(ShopMode.Type.Normal);
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<ShopMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<ShopMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated(object sender, int code)
		{
			// Updates from any other model are ignored.
			if (sender == Singleton<ShopMode>.Instance)
			{
				if (code == ShopMode.UPDATE_INFOS)
				{
					this.updateInfo();
				}
				else if (code == ShopMode.UPDATE_BUY)
				{
					// Task markers are recomputed first because the purchase may have met a task's
					// item requirement. Rows are named by their list index, so the bought row is
					// found by name.
					getTaskGoods();
					setInfo(NGUITools.FindChild(grid.gameObject, Singleton<ShopMode>.Instance.ShopBuyIndex.ToString()),
						Singleton<ShopMode>.Instance.ShopBuyIndex);
				}
			}
		}

		private void updateInfo()
		{
			List<PNpcShopGoods> infos = Singleton<ShopMode>.Instance.Infos;
			int count1 = infos.Count;
			int count2 = grid.transform.childCount;
			// The loop runs over the larger of list size and existing row count. With 5 goods and
			// 8 rows, rows 5–7 are hidden; with 8 goods and 5 rows, rows 0–4 are reused and rows
			// 5–7 are cloned from the template.
			int count = count1 > count2 ? count1 : count2;
			getTaskGoods();
			for (int i = 0; i < count; i++)
			{
				if (i + 1 > count1)
				{
					grid.transform.GetChild(i).gameObject.SetActive(false);
				}
				else if (i + 1 > count2)
				{
					// The clone is appended at the end, so its child index equals i.
					UUnityEngine.GameObject go = NGUITools.AddChild(grid.gameObject, template);
					setInfo(go, i);
				}
				else
				{
					setInfo(grid.transform.GetChild(i).gameObject, i);
				}
			}
			grid.Reposition();
			CheckGuideOpenItem();
		}

		private void getTaskGoods()
		{
			// The list is rebuilt from scratch on each call, so markers for finished tasks
			// disappear.
			taskGoods = new List<uint>();
			foreach (TaskVo vo in Singleton<TaskModel>.Instance.TaskList.Values)
			{
				if (vo.Statu == TaskStatu.StatuAccepted)
				{
					if (vo.SysTaskVo.subType == (int)TaskSubType.Collection
					    || vo.SysTaskVo.subType == (int)TaskSubType.RiChang)
					{
						//采集任务
						if (!vo.CanCommit && vo.SysTaskVo.req.Length > 2)
						{
							// Only tasks that cannot be committed yet and whose req string is
							// longer than two characters are parsed. Each parsed row is read as
							// goods id then count.
							int[][] ids = StringUtils.GetArrayStringToInt2(vo.SysTaskVo.req);
							uint id = 0, count = 0;
							// A single row applies to every job, while three rows are indexed by
							// job (job 1 uses row 0, job 3 uses row 2). Any other row count leaves
							// id at 0, so the task adds nothing.
							if (ids.Length == 1)
							{
								id = (uint)ids[0][0];
								count = (uint)ids[0][1];
							}
							else if (ids.Length == 3)
							{
								id = (uint)ids[MeVo.instance.job - 1][0];
								count = (uint)ids[MeVo.instance.job - 1][1];
							}

							if (id > 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(id) < count)
							{
								taskGoods.Add(id);
							}
						}
					}
				}
			}

			PSilkRoads silkVo = Singleton<SilkRoadMode>.Instance.GetInfo (MeVo.instance.Id);
			// Silk-road boxes count only when the player's record has status 2. A box is marked
			// when both the bag count and its nowNum are below the required num.
			if (silkVo != null && silkVo.status == 2) {
				for (int i = 0; i < silkVo.boxes.Count; i++) {
					int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag (silkVo.boxes [i].goodsId);
					if (count < silkVo.boxes [i].num && silkVo.boxes [i].nowNum < silkVo.boxes [i].num) {
						taskGoods.Add (silkVo.boxes [i].goodsId);
					}
				}
			}
		}

		private void setInfo(UUnityEngine.GameObject go, int i)
		{
			go.SetActive(true);
			// The row's name stores its list index, which onItem and the UPDATE_BUY path parse
			// back.
			go.name = i + "";
			ItemContainer item = NGUITools.FindInChild<ItemContainer>(go, "item");
			PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[i];
			item.setGoods(info.goodsId);
			item.setItemCount(1);
			item.updateGoodsSprite();
			string name, color;
			GoodsConst.GetNameColor(info.goodsId, out name, out color);
			NGUITools.FindInChild<UILabel>(go, "mz").text = name;
			NGUITools.FindInChild<UISprite>(go, "jb").spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)(info.priceType));
			NGUITools.FindInChild<UILabel>(go, "price").text = info.price + "";
			go.GetComponent<Button>().onClick = onItem;
			NGUITools.FindChild(go, "task").SetActive(taskGoods.Contains(info.goodsId));
		}

		private void onItem(UUnityEngine.GameObject go)
		{
			// The name is parsed as a byte, so only indexes 0–255 can be stored here.
			index = byte.Parse(go.name);
			PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[index];
			// Opens FastBuyView with the goods, price and currency; confirming calls onBuy with
			// the chosen count.
			Singleton<FastBuyView>.Instance.Open(info.goodsId, 99, info.price, (StoreShopConst.MoneyType)(info.priceType), new FastBuyView.BuyCallBack(onBuy));
		}

		private void CheckGuideOpenItem()
		{
			// Every row whose goods id matches triggers an Open call, and index ends on the last
			// match.
			if (BuyItem != 0)
			{
				for(int i=0;i < Singleton<ShopMode>.Instance.Infos.Count; i++)
				{
					if(Singleton<ShopMode>.Instance.Infos[i].goodsId == BuyItem)
					{
						index = (byte)i;
						PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[i];
						Singleton<FastBuyView>.Instance.Open(info.goodsId, 99, info.price, (StoreShopConst.MoneyType)info.priceType 
						                                     , new FastBuyView.BuyCallBack(onBuy),BuyCount);
					}
				}
				// Cleared even when no row matched, so each request opens the dialog at most once.
				BuyItem = 0;
			}
		}

		private void onBuy(ushort count)
		{
			// Looks up the row through the stored index and sends its shop entry id, goods id and
			// the chosen count.
			PNpcShopGoods info = Singleton<ShopMode>.Instance.Infos[index];
			Singleton<ShopControl>.Instance.Buy(info.id, info.goodsId, count);
		}
	}
}
