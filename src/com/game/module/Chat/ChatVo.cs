/*
 * Holds one chat message: channel, nation, the sender's identity and profile, target name, text,
 * an optional sound reference and length, a roll flag and a pushed goods object. ChatVoFactory
 * stamps the id and time. On a new instance the string fields and goods are already non-null,
 * except sound, which starts as null.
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
	public class ChatVo
	{
		//ID(从0开始加1)
		public uint id;

		//发送时间点
		public int time;

		//所属消息管道
		public byte chatType;

		//国家ID
		public byte nationId;

		//发送者角色ID
		public ulong senderId;

		//发送者服务器ID
		public ushort serverId;

		//发送者昵称
		public string senderName = string.Empty;

		//发送者性别
		public byte senderSex;

		//发送者职业
		public byte senderJob;

		//发送者等级
		public ushort senderLvl;

		//发送者VIP等级
		public byte senderVip;

		//接收者姓名
		public string targetName = string.Empty;

		//聊天内容
		public string content = string.Empty;

		//是否是sound
		public string sound;

		//内容长度
		public byte soundLen;

		//Roll点标志位 (0为不Roll点，1为Roll点）
		public byte roll;

		//商品对象
		public PChatPushGoods goods = new PChatPushGoods();
	}
}
