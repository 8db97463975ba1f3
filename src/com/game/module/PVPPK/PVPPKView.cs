/*
 * Main PK window, showing a grid of rooms plus the embedded brawl section built from the "luan"
 * child. Opening the window asks for the room list, Update asks again every 5 seconds, and each
 * Update_RoomList from PVPPKMode rebuilds the grid. Clear hides and clears the brawl section
 * before the base clear.
 */
using com.game.data;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.PVPPK
{
	public class PVPPKView : BaseView<PVPPKView>
	{
		/// <summary>
		/// 房间列表
		/// </summary>
		private ItemAsynCreater roomList;


		private Button btn_close;	//关闭

		private PVPPKLuanDou luanDou = new PVPPKLuanDou();
		public override string url
		{
			get { return "UI/PVPPK/PKView.assetbundle"; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override ViewType viewType
		{
			get { return ViewType.CityView; }
		}

		const float AutoRefreshTime = 5;
		float LastRefreshTime;

		protected override void Init()
		{
			luanDou.buildView(FindChild("luan"));
			luanDou.Show(); // the brawl part listens for its ranking while the window is open
			FindInChild<UIWidgetContainer>("rule").onClick = go =>
			{
				com.game.Public.Rules.RulesView.instance.ShowWindow(183);
			};
			
			roomList = FindChild("panel/grid").AddMissingComponent<ItemAsynCreater>();
			roomList.itemTemplete = NGUITools.FindChild(roomList.gameObject, "item");
			btn_close = FindInChild<Button>("btn_close");
			btn_close.onClick = e => { CloseView(); };
			// Starting the refresh clock here delays the first automatic request by 5 seconds
			// after Init.
			LastRefreshTime = Time.time;
		}

		protected override void HandleAfterOpenView()
		{
			Singleton<PVPPKControl>.Instance.ReqRoomList();
		}
		public override void RegisterUpdateHandler()
		{
			Singleton<PVPPKMode>.Instance.dataUpdatedWithParam += _dataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<PVPPKMode>.Instance.dataUpdatedWithParam -= _dataUpdatedWithParam;
		}

		private void _dataUpdatedWithParam(object sender, int code, object param)
		{
			// Only room list updates are handled here; the brawl section listens for its own
			// codes.
			switch (code)
			{
				case PVPPKMode.Update_RoomList:
					UpdateList();
					break;
			}
		}

		private void UpdateList()
		{
			var roomNum = Singleton<PVPPKMode>.Instance.roomList.Count;
			var data = Singleton<PVPPKMode>.Instance.roomList;
			// The loop covers every pooled item as well as every room, so items left from a longer
			// earlier list are hidden.
			int resumNumMax = Mathf.Max(roomList.itemList.Count, roomNum);
			for (int i = 0; i < resumNumMax; i++)
			{
				if (roomNum > i)
				{
					PVPPKRoomListItem item = roomList.GetPoolItem<PVPPKRoomListItem>(i);
					item.SetInfo(data[i]);
				}
				else
				{

					roomList.itemList[i].SetActive(false);
				}
			}
			// Pads the grid with empty slots. With fewer than 8 rooms it fills up to 8, so 3 rooms
			// get slots 3 to 7 as empty. With 8 or more rooms a single empty slot follows, so 10
			// rooms get slot 10.
			for (int i = roomNum; i < roomNum + (roomNum < 8? 8 - roomNum : 1); i++)
			{
				PVPPKRoomListItem item = roomList.GetPoolItem<PVPPKRoomListItem>(i);
				item.SetState(PVPPKRoomListItem.RoomState.Null);
			}

			roomList.Reposition();
		}

		public override void Update()
		{
			//自动刷新列表
			if (Time.time - LastRefreshTime > AutoRefreshTime)
			{
				Singleton<PVPPKControl>.Instance.ReqRoomList();
				LastRefreshTime = Time.time;
			}
		}

		public override void Clear()
		{
			// The brawl section is hidden and cleared before the base clear runs.
			luanDou.Hide();
			luanDou.Clear();
			base.Clear();
		}
	}
}
