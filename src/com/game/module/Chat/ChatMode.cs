using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Chat
{
	/// <summary>
	/// Public chat: the kept messages of every channel, the newest one for the small overlay, the
	/// players this player blocks, and the emotion frames of the chat atlas.
	/// </summary>
	public class ChatMode : BaseMode<ChatMode>
	{
		public readonly int UPDATE_CHAT_CONTENT = 1;
		public readonly int UPDATE_MAIN_CHAT_CONTENT = 2;
		public readonly int UPDATE_UPARROW = 3;
		public readonly int UPDATE_DOWNARROW = 4;
		/// <summary>Param uint[] { show type, id }: the stored praise count of that item changed.</summary>
		public readonly int UPDATE_PRAISE = 5;
		/// <summary>Param uint[] { show type, id }: this player's praise was accepted.</summary>
		public readonly int UPDATE_PRAISE2 = 6;

		public static ChatMode main => Instance;

		/// <summary>Owner of the item or pet last asked to be shown from a chat line.</summary>
		public ulong ShowRoleId;

		public ChatVo smallChatVo;

		public List<ChatVo> chatList = new List<ChatVo>();

		public Dictionary<string, int> emotionFrameDic = new Dictionary<string, int>();

		public Dictionary<string, bool> emoDic = new Dictionary<string, bool>();

		/// <summary>Blocked players: roleId to name.</summary>
		public Dictionary<ulong, string> blockList = new Dictionary<ulong, string>();

		/// <summary>The blocked player's name, or null when the player is not blocked.</summary>
		public string FindBlockListById(ulong roleId)
		{
			string name;
			return blockList.TryGetValue(roleId, out name) ? name : null;
		}

		/// <summary>
		/// Keeps a message (the oldest goes past MSG_NUM_MAX) unless its sender is blocked, and shows
		/// it in the chat and on the small overlay; a horn (LaBa) message also scrolls on LabaView.
		/// </summary>
		public void AddMsg(ulong roleId, string name, int sex, int job, int lvl, int vip, string content, int chatType)
		{
			if (FindBlockListById(roleId) != null) return;
			ChatVo vo = ChatVoFactory.GetChatVo();
			vo.senderId = roleId;
			vo.senderName = name;
			vo.senderSex = (byte)sex;
			vo.senderJob = (byte)job;
			vo.senderLvl = (ushort)lvl;
			vo.senderVip = (byte)vip;
			vo.content = content;
			vo.chatType = (byte)chatType;
			chatList.Add(vo);
			if (chatList.Count > ChatConfig.MSG_NUM_MAX) chatList.RemoveAt(0);
			smallChatVo = vo;
			if (vo.chatType == (byte)ChatType.LaBa) LabaView.INSTANCE.AddLabaMsg(vo);
			DataUpdate(UPDATE_CHAT_CONTENT);
			DataUpdate(UPDATE_MAIN_CHAT_CONTENT);
		}

		/// <summary>Asks for a player's basic data; the reply opens the private chat with them.</summary>
		public void requestChatRoleInfo(ulong roleId)
		{
			Singleton<ChatControl>.Instance.ReqRoleInfo(roleId);
		}

		public void SendStrangerInfo()
		{
			Singleton<ChatControl>.Instance.ReqStrangerInfo();
		}

		public void SendPublicMsg(int chatType, string content)
		{
			Singleton<ChatControl>.Instance.ReqChat((byte)chatType, content, string.Empty, 0);
		}

		/// <summary>False when this player blocks the partner of the open private chat.</summary>
		public bool CheckCanInteractive()
		{
			return FindBlockListById(Singleton<PrivateChatMode>.Instance.PrivChatOpenViewRoleId) == null;
		}

		/// <summary>
		/// Fills a message row: the sender's name (a link carrying the roleId, see
		/// ChatView.ContentOnClick) and the text.
		/// </summary>
		public void setChatItem(GameObject item, ChatVo vo)
		{
			string rowText = vo.soundLen > 0 ? vo.soundLen + "\"" : vo.content;
			if (vo.senderId > 0) rowText = "[url=" + vo.senderId + "]" + vo.senderName + "[/url]: " + rowText;
			item.transform.Find("content").GetComponent<UILabel>().text = rowText;
		}

		/// <summary>Fills a private-chat row: a voice line shows its length in seconds.</summary>
		public void setChatPrivateItem(GameObject item, PrivChatRecord rec)
		{
			item.transform.Find("content").GetComponent<UILabel>().text = rec.soundLen > 0 ? rec.soundLen + "\"" : rec.content;
		}
	}
}
