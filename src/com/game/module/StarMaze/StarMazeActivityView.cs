/*
 * Lists the star maze activities with a countdown. Init hides the panel and asks StarMazeControl
 * for maze info; the reply comes back as MazeInfoListUpdate with the message as parameter, which
 * fills one StarMazeItem per entry and fixes the end time. Update then redraws the countdown label
 * about once a second while the view is open.
 */
using com.game.data;
using com.game.Public.Rules;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.StarMaze
{
	class StarMazeActivityView : BaseView<StarMazeActivityView>
	{
		public override string url { get { return "UI/StarMazeActivity/StarMazeActivityView.assetbundle"; } }

		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

		public override bool isDestroy { get { return true; } }

		public override int panelID { get { return 158; } }

		private UILabel lab_countDown;
		private ItemAsynCreater itemList;
		/// <summary>
		/// Realtime clock value when the activity ends: receipt time plus remainTime seconds.
		/// </summary>
		private float actTimes;
		/// <summary>
		/// Starts at -1 so the first Update redraws at once.
		/// </summary>
		private float lastUpdateDownCountTime = -1;

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = (o) =>
			{
				CloseView();
			};
			FindInChild<UIWidgetContainer>("rule").onClick = (e) => { 
				RulesView.instance.ShowWindow(panelID);
			};
			lab_countDown = FindInChild<UILabel>("lab_countDown");
			itemList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("panel/grid"));
			itemList.itemTemplete = FindChild("panel/grid/item");
			gameObject.SetActive(false);
			Singleton<StarMazeControl>.Instance.GetMazeInfo();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<StarMazeMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<StarMazeMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
		}

		private void dataUpdatedWithParam(object sender, int code, object param)
		{
			if (code == StarMazeMode.MazeInfoListUpdate)
			{
				var msg=(Proto.StarMazeActivityInfoMsg_74_8)param;
				var lists = msg.list;
				for (int i = 0; i < lists.Count; i++)
				{
					var info = lists[i];
					StarMazeItem item = itemList.GetPoolItem<StarMazeItem>(i);
					item.setInfo(info,i);
				}
				actTimes = Time.realtimeSinceStartup + msg.remainTime;
				lab_countDown.text = GetDownCountStr();
				itemList.Reposition();
			}
		}
		public override void Update()
		{
			if (!IsOpened)
			{
				return;
			}
			// Throttled: the label is rewritten only once the next one-second mark has passed.
			if (Time.realtimeSinceStartup > lastUpdateDownCountTime && lab_countDown != null)
			{
				lab_countDown.text = GetDownCountStr();
				lastUpdateDownCountTime = Time.realtimeSinceStartup + 1;
			}
		}

		public string GetDownCountStr()
		{
			// Truncated to whole seconds, e.g. an end of 1000.5 at 990.2 gives 10; zero or less
			// shows an empty label.
			int startDownCount = (int)(actTimes - Time.realtimeSinceStartup);
		
			if (startDownCount <= 0)
			{
				return string.Empty;
			}
			return com.game.utils.TimeUtil.GetTimeHhmmss2(startDownCount);
		}
	}
}
