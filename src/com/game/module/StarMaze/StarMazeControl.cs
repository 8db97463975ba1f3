/*
 * Sends the star maze requests of protocol module 74 and handles the replies. NetListener maps
 * each reply command to a handler; each key is 74 * 256 + sub-command, so 18945 is reply 74/1.
 * Handlers parse the message, show its error code if nonzero, and store results in StarMazeMode,
 * which raises the update events the views listen to. Requests that open WaitingView rely on their
 * reply handler to close it.
 */
using System.IO;
using Proto;
using com.net;
using com.net.interfaces;
using com.game.module.test;
using com.game.Public.Message;
using com.game.module.map;
using com.game.data;
using com.game.manager;

namespace com.game.module.StarMaze
{
	public class StarMazeControl : BaseControl<StarMazeControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD("18945", Fun_74_1);
			AppNet.main.addCMD("18946", Fun_74_2);
			AppNet.main.addCMD("18947", Fun_74_3);
			AppNet.main.addCMD("18948", Fun_74_4);
			AppNet.main.addCMD("18949", Fun_74_5);
			AppNet.main.addCMD("18950", Fun_74_6);
			AppNet.main.addCMD("18951", Fun_74_7);
			AppNet.main.addCMD("18952", Fun_74_8);
			AppNet.main.addCMD("18953", Fun_74_9);
			AppNet.main.addCMD("18954", Fun_74_10);
			AppNet.main.addCMD("18955", Fun_74_11);
		}


		private void Fun_74_11(INetData data)
		{
			StarMazeRightPosMsg_74_11 msg = new StarMazeRightPosMsg_74_11();
			msg.read(data.GetMemoryStream());
			// The position is stored even when zero; only positive values prune portals.
			Singleton<StarMazeMode>.Instance.Pos = msg.pos ;
			if(msg.pos > 0)
			{
				// Removes each maze portal (transfer type 4) of the current map whose sub_type
				// differs from the stored position, e.g. Pos 2 leaves only the sub_type 2 portal.
				foreach(var item in MapParser.Instance.mapDataVo.transfers)
				{
					SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)item.id);
					if(vo != null&&vo.type == 4)
					{
						if(vo.sub_type != Singleton<StarMazeMode>.Instance.Pos)
						{
							com.u3d.bases.display.effect.MapPointDisplay point = AppMap.Instance.GetMapPoint(item.id.ToString());
							if(point != null)point.Dispose();
						}
					}
				}
			}
			
		}
		/// <summary>
		/// 打开星迷宫
		/// </summary>
		public void ReqStarMazeEnter()
		{
			MemoryStream tempStream = new MemoryStream();
			Module_74.write_74_1(tempStream);
			AppNet.gameNet.send(tempStream, 74, 1);
		}

		private void Fun_74_1(INetData data)
		{
			StarMazeEnterMsg_74_1 msg = new StarMazeEnterMsg_74_1();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// A zero last map id makes the first maze map change show no comparison message;
			// StarMaze then arms the one-shot map change handler.
			Singleton<StarMazeMode>.Instance.lastStarMazeMapID = 0;
			Singleton<StarMazeMode>.Instance.StarMaze();
		}


		/// <summary>
		/// 进入星迷宫之门
		/// </summary>
		public void ReqStarMazeEnterPortal(int pos)
		{
			// Without CanEnter, which reply 74/6 sets, nothing is sent.
			if (!Singleton<StarMazeMode>.Instance.CanEnter)
			{
				return;
			}
			MemoryStream tempStream = new MemoryStream();
			// pos is cut down to a byte.
			Module_74.write_74_2(tempStream,(byte)pos);
			AppNet.gameNet.send(tempStream, 74, 2);

			// Arms the map change handler right away, without waiting for the 74/2 reply.
			Singleton<StarMazeMode>.Instance.StarMaze();
		}


		private void Fun_74_2(INetData data)
		{
			StarMazeEnterPortalMsg_74_2 msg = new StarMazeEnterPortalMsg_74_2();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
		}

		/// <summary>
		/// 兑换物品
		/// </summary>
		public void ReqExchange()
		{
			MemoryStream tempStream = new MemoryStream();
			Module_74.write_74_3(tempStream);
			AppNet.gameNet.send(tempStream, 74, 3);
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
		}

		private void Fun_74_3(INetData data)
		{
			// Closed before reading, so the waiting view also goes away when the exchange fails.
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			StarMazeExchangeMsg_74_3 msg = new StarMazeExchangeMsg_74_3();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Each reward pair is queued as goods id and count, then addComplete is called once.
			for (int i = 0; i < msg.reward.Count; i++)
			{
				Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(msg.reward[i].key, msg.reward[i].val);
			}
			Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
		}

		/// <summary>
		/// 获取兑换物品列表
		/// </summary>
		public void ReqExchangeList()
		{
			MemoryStream tempStream = new MemoryStream();
			Module_74.write_74_4(tempStream);
			AppNet.gameNet.send(tempStream, 74, 4);
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
		}

		private void Fun_74_4(INetData data)
		{
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			StarMazeExchangeInfoMsg_74_4 msg = new StarMazeExchangeInfoMsg_74_4();
			msg.read(data.GetMemoryStream());
			// No error code is checked here; the list replaces the stored one and views redraw
			// through ExchangeGoodsListUpdate.
			Singleton<StarMazeMode>.Instance.exchangeGoodsList = msg.info;
			//刷新兑换列表
			Singleton<StarMazeMode>.Instance.DataUpdate(StarMazeMode.ExchangeGoodsListUpdate);
		}

		/// <summary>
		/// 刷新兑换列表
		/// </summary>
		public void ReqRefreshExchange()
		{
			MemoryStream tempStream = new MemoryStream();
			Module_74.write_74_5(tempStream);
			AppNet.gameNet.send(tempStream, 74, 5);
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
		}

		private void Fun_74_5(INetData data)
		{
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			StarMazeRefreshExchangeMsg_74_5 msg = new StarMazeRefreshExchangeMsg_74_5();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// Same update path as reply 74/4, but only on success.
			Singleton<StarMazeMode>.Instance.exchangeGoodsList = msg.info;
			Singleton<StarMazeMode>.Instance.DataUpdate(StarMazeMode.ExchangeGoodsListUpdate);
		}

		private void Fun_74_6(INetData data)
		{
			StarMazeIsPassMsg_74_6 msg = new StarMazeIsPassMsg_74_6();
			msg.read(data.GetMemoryStream());
			// A nonzero flag allows entry and rebuilds the current map's points.
			if (msg.info != 0)
			{
				Singleton<com.game.module.map.MapControl>.Instance.CreateMapPoint(MapParser.Instance.MapId);
				Singleton<StarMazeMode>.Instance.CanEnter = true;
			}
			else 
			{
				Singleton<StarMazeMode>.Instance.CanEnter = false;
			}
		}

		private void Fun_74_7(INetData data)
		{
			StarMazeIsInActivityMsg_74_7 msg = new StarMazeIsInActivityMsg_74_7();
			msg.read(data.GetMemoryStream());
			// Feature 158 must be open for the activity flag to turn the tip on; otherwise the tip
			// is forced off, and each ShowTips write also updates the activity button.
			if (OpenLevelLimitManager.CheckOpenState(158, false))
			{
				Singleton<StarMazeMode>.Instance.ShowTips = msg.info != 0 ? true : false;
			}
			else 
			{
				Singleton<StarMazeMode>.Instance.ShowTips = false;
			}
		}


		public void GetMazeInfo()
		{
			MemoryStream tempStream = new MemoryStream();
			Module_74.write_74_8(tempStream);
			AppNet.gameNet.send(tempStream, 74, 8);
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
		}

		private void Fun_74_8(INetData data)
		{
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			StarMazeActivityInfoMsg_74_8 msg = new StarMazeActivityInfoMsg_74_8();
			msg.read(data.GetMemoryStream());
			// The message is passed on unchanged to StarMazeActivityView through
			// MazeInfoListUpdate.
			Singleton<StarMazeMode>.Instance.OnUpdateMazeInfo(msg);
		}

		private void Fun_74_9(INetData data)
		{
			StarMazeTodayPassMsg_74_9 msg = new StarMazeTodayPassMsg_74_9();
			msg.read(data.GetMemoryStream());
			// Any nonzero state counts as passed today.
			Singleton<StarMazeMode>.Instance.TodayPass = msg.state != 0;
		}

		/// <summary>
		/// 请求扫荡
		/// </summary>
		public void RequestSaoDang()
		{
			// Requests as many runs as the bag holds of item 100021, capped at 255 to fit the byte
			// field, e.g. 300 items send 255.
			int itemCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100021u);
			if (itemCount <= 0)
			{
				MessageManager.Show(LanguageManager.GetWord("StarMazeControl_100"), MessageManager.ShowType.NORMAL);
				return;
			}
			itemCount = System.Math.Min(255, itemCount);
			RequestSaoDang((byte)itemCount);
		}

		public void RequestSaoDang(byte times)
		{
			MemoryStream tempStream = new MemoryStream();
			Module_74.write_74_10(tempStream, times);
			AppNet.gameNet.send(tempStream, 74, 10);
		}

		private void Fun_74_10(INetData data)
    	{
    		StarMazeMopUpMsg_74_10 msg = new StarMazeMopUpMsg_74_10 ();
    		msg.read (data.GetMemoryStream ());
    		// Only failures are acted on here.
    		if (msg.code != 0) 
    		{
    			ErrorCodeManager.ShowError (msg.code);
    			return;
    		}
    	}
    }
}
