/*
 * Stores one entry of a private conversation: its time, sound length, text, whether the local
 * player sent it, and a read flag.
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
	public class PrivChatRecord
	{
		public int time;

		public byte soundLen;

		public string content;

		public bool isSelf;

		// 为了右上角小红点
		public bool isRead;
	}
}
