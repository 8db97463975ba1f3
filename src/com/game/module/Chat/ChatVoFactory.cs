using UnityEngine;
using com.game.module.test;
using com.game.manager;
using Proto;
using Com.Game.Module.Guild;
using Com.Game.Module.ClockTower;
using com.game.data;
using com.game.utils;
using com.game.module.SystemData;
using Com.Game.Module.Circular;
using PCustomDataType;
using Com.Game.Module.Circular.CircularData;
using Com.Game.Manager;
using Com.Game.Module.rank;
using Com.Game.Module.Manager;
using Com.Game.Module.Main;
using Com.Game.Wnd;
using Com.Game.Module.Login;
using com.game.module.core;
using com.game;
using com.game.config.xml;
using Com.Game.Config;
using Com.Game.Module.ItemTipsPanel;
using com.game.module.UI;
using Com.Game.Module.VIP;
using Com.Game.LoginBehindScenes;
using com.game.module.core.socket;
using com.game.config;
using com.game.module.hotSpot;
using com.game.vo;

namespace Com.Game.Module.Chat
{
	/// <summary>
	/// Hands out ChatVo objects with a rising id and the current server time.
	/// </summary>
	public class ChatVoFactory
	{
		private static uint chatVoId = 0;

		public static ChatVo GetChatVo()
		{
			ChatVo cvo = new ChatVo();
			// Reset happens before handing out, so uint.MaxValue is never used as an id; the id
			// after 4294967294 is 0.
			if (chatVoId == uint.MaxValue)
			{
				chatVoId = 0;
			}
			cvo.id = chatVoId++;
			cvo.time = ServerTime.Instance.Timestamp;
			return cvo;
		}
	}
}
