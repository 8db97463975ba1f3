/*
 * Carries an outgoing chat message: channel type, text, optional sound bytes with their key and
 * length, and the target's name and role id for private chat.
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
	public class SendMesVo
	{
		public byte[] sound;

		public byte soundLen;

		public string soundKey;

		public byte sendChatType;

		public string content;

		public string privateChatName;

		public ulong privateChatRoleId;
	}
}
