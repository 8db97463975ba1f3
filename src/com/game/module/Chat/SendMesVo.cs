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
	/// Outgoing message; voice messages carry raw sound bytes and soundLen, text ones carry
	/// content.
	/// </summary>
	public class SendMesVo
	{
		public byte[] sound;

		public byte soundLen;

		public string soundKey;

		public byte sendChatType;

		public string content;

		/// <summary>
		/// Only filled for private messages, together with privateChatRoleId.
		/// </summary>
		public string privateChatName;

		public ulong privateChatRoleId;
	}
}
