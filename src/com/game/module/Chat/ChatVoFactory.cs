/*
 * Creates ChatVo instances, each with the next sequential id and the current server timestamp.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using Proto;
using Com.Game.Module.Guild;
using com.game.data;
using com.game.utils;
using com.game.module.SystemData;
using PCustomDataType;
using Com.Game.Module.Manager;
using com.game;
using com.game.vo;

namespace Com.Game.Module.Chat
{
	public class ChatVoFactory
	{
		private static uint chatVoId = 0;

		public static ChatVo GetChatVo()
		{
			ChatVo cvo = new ChatVo();
			// Wraps before the increment can overflow: once the counter reaches uint.MaxValue it
			// is reset to 0, so MaxValue itself is never issued.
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
