using System.IO;
using com.game;
using com.game.cmd;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.Friend;
using Com.Game.Module.Trump;
using Com.Game.Module.Waiting;
using Proto;

namespace Com.Game.Module.Chat
{
	/// <summary>
	/// Chat module (10): sends messages, shows, praises and block changes, and fills ChatMode and
	/// PrivateChatMode from the replies (a line said, 10.3, to the private chats or the channel's).
	/// Requests are written here field by field (no Module_10 in the tree); each lists its fields
	/// in wire order.
	/// </summary>
	public class ChatControl : BaseControl<ChatControl>
	{
		protected override void NetListener()
		{
			AppNet.main.addCMD(CMD.CMD_10_1, Fun_10_1);
			AppNet.main.addCMD(CMD.CMD_10_2, Fun_10_2);
			AppNet.main.addCMD(CMD.CMD_10_3, Fun_10_3);
			AppNet.main.addCMD(CMD.CMD_10_6, Fun_10_6);
			AppNet.main.addCMD(CMD.CMD_10_10, Fun_10_10);
			AppNet.main.addCMD(CMD.CMD_10_22, Fun_10_22);
			AppNet.main.addCMD(CMD.CMD_10_23, Fun_10_23);
			AppNet.main.addCMD(CMD.CMD_10_35, Fun_10_35);
			AppNet.main.addCMD(CMD.CMD_10_36, Fun_10_36);
			AppNet.main.addCMD(CMD.CMD_10_37, Fun_10_37);
			AppNet.main.addCMD(CMD.CMD_10_50, Fun_10_50);
			AppNet.main.addCMD(CMD.CMD_10_52, Fun_10_52);
			AppNet.main.addCMD(CMD.CMD_10_53, Fun_10_53);
		}

		/// <summary>Opens the private chats when unread private lines wait, else the public chat.</summary>
		public void OpenChatUI(bool privateChat)
		{
			if (privateChat) Singleton<FriendControl>.Instance.OpenView();
			else Singleton<ChatView>.Instance.OpenView();
		}

		/// <summary>10.1: u8 chatType, str content, str soundId, u8 soundLen.</summary>
		public void ReqChat(byte chatType, string content, string soundId, byte soundLen)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, chatType);
			proto_util.writeString(ms, content);
			proto_util.writeString(ms, soundId);
			proto_util.writeUByte(ms, soundLen);
			AppNet.gameNet.send(ms, 10, 1);
		}

		/// <summary>10.2: u64 roleId, str content, str soundId, u8 soundLen.</summary>
		public void ReqPrivateChat(ulong roleId, string content, string soundId, byte soundLen)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeULong(ms, roleId);
			proto_util.writeString(ms, content);
			proto_util.writeString(ms, soundId);
			proto_util.writeUByte(ms, soundLen);
			AppNet.gameNet.send(ms, 10, 2);
		}

		/// <summary>10.10: u64 roleId.</summary>
		public void ReqRoleInfo(ulong roleId)
		{
			SendRole(10, roleId);
		}

		/// <summary>10.22: no fields.</summary>
		public void ReqStrangerInfo()
		{
			AppNet.gameNet.send(new MemoryStream(), 10, 22);
		}

		/// <summary>10.37: u64 roleId.</summary>
		public void ReqCancelBlock(ulong roleId)
		{
			SendRole(37, roleId);
		}

		/// <summary>10.50: u8 chatType, u8 show type (1 equipment), u32 goods id.</summary>
		public void ReqShowEquip(uint goodsId, ChatType chatType)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeUByte(ms, (byte)chatType);
			proto_util.writeUByte(ms, 1);
			proto_util.writeUInt(ms, goodsId);
			AppNet.gameNet.send(ms, 10, 50);
		}

		/// <summary>10.52: u64 owner roleId, u8 type (1 equipment, 2 pet), u32 id.</summary>
		public void ReqParise(ulong roleId, byte type, uint id)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeULong(ms, roleId);
			proto_util.writeUByte(ms, type);
			proto_util.writeUInt(ms, id);
			AppNet.gameNet.send(ms, 10, 52);
		}

		private void SendRole(byte method, ulong roleId)
		{
			MemoryStream ms = new MemoryStream();
			proto_util.writeULong(ms, roleId);
			AppNet.gameNet.send(ms, 10, method);
		}

		private void Fun_10_1(INetData data)
		{
			ChatReqMsg_10_1 msg = new ChatReqMsg_10_1();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
		}

		private void Fun_10_2(INetData data)
		{
			ChatPrivateChatMsg_10_2 msg = new ChatPrivateChatMsg_10_2();
			msg.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
			else Singleton<PrivateChatMode>.Instance.AddPrivChatMsg(msg);
		}

		private void Fun_10_3(INetData data)
		{
			ChatContentPushMsg_10_3 msg = new ChatContentPushMsg_10_3();
			msg.read(data.GetMemoryStream());
			if (msg.chatType == (byte)ChatType.SiLiao) Singleton<PrivateChatMode>.Instance.AddPrivChatMsg(msg);
			else ChatMode.Instance.AddMsg(msg.senderId, msg.senderName, msg.sex, msg.job, msg.lvl, msg.vip, msg.content, msg.chatType);
		}

		/// <summary>A system announcement scrolls as a notice.</summary>
		private void Fun_10_6(INetData data)
		{
			ChatSysAnounceMsg_10_6 msg = new ChatSysAnounceMsg_10_6();
			msg.read(data.GetMemoryStream());
			Singleton<com.game.module.Chat.NoticeMode>.Instance.AddNotice(NoticeType.Notice, msg.content);
		}

		private void Fun_10_10(INetData data)
		{
			ChatBasicInfoReqMsg_10_10 msg = new ChatBasicInfoReqMsg_10_10();
			msg.read(data.GetMemoryStream());
			Singleton<FriendView>.Instance.OpenView(msg);
		}

		private void Fun_10_22(INetData data)
		{
			ChatStangerMsg_10_22 msg = new ChatStangerMsg_10_22();
			msg.read(data.GetMemoryStream());
			Singleton<PrivateChatMode>.Instance.UpdateStanger(msg.list);
		}

		private void Fun_10_23(INetData data)
		{
			ChatOfflineWordsMsg_10_23 msg = new ChatOfflineWordsMsg_10_23();
			msg.read(data.GetMemoryStream());
			Singleton<PrivateChatMode>.Instance.UpdateOffLineMsg(msg);
		}

		/// <summary>
		/// 10.35, the whole block list: a counted list of (u64 roleId, str name). Read here because
		/// PUint64String carries no fields yet.
		/// </summary>
		private void Fun_10_35(INetData data)
		{
			MemoryStream ms = data.GetMemoryStream();
			ChatMode.Instance.blockList.Clear();
			for (int n = proto_util.readShort(ms); n > 0; n--)
			{
				ulong roleId = proto_util.readULong(ms);
				ChatMode.Instance.blockList[roleId] = proto_util.readString(ms);
			}
		}

		private void Fun_10_36(INetData data)
		{
			ChatBlockMsg_10_36 msg = new ChatBlockMsg_10_36();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
			else ChatMode.Instance.blockList[msg.roleId] = string.Empty;
		}

		private void Fun_10_37(INetData data)
		{
			ChatBlockCancelMsg_10_37 msg = new ChatBlockCancelMsg_10_37();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
			else ChatMode.Instance.blockList.Remove(msg.roleId);
			Singleton<Com.Game.Module.Role.OtherPropertyView>.Instance.updatePanel();
		}

		/// <summary>A shown equipment becomes a line on its channel: its name (the goods id without a config).</summary>
		private void Fun_10_50(INetData data)
		{
			ChatShowMsg_10_50 msg = new ChatShowMsg_10_50();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			SysEquipVo vo = BaseDataMgr.instance.getEquipVo(msg.goodsId);
			ChatMode.Instance.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, msg.lvl, msg.vip, vo == null ? msg.goodsId.ToString() : vo.name, msg.chatType);
		}

		private void Fun_10_52(INetData data)
		{
			ChatPraiseMsg_10_52 msg = new ChatPraiseMsg_10_52();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
			else ChatMode.Instance.DataUpdateWithParam(ChatMode.Instance.UPDATE_PRAISE2, new uint[] { msg.type, msg.id });
		}

		/// <summary>The new praise count is stored on this player's equipment (1) or pet (2).</summary>
		private void Fun_10_53(INetData data)
		{
			ChatUpdatePraiseMsg_10_53 msg = new ChatUpdatePraiseMsg_10_53();
			msg.read(data.GetMemoryStream());
			if (msg.type == 1 && GoodsConst.GetEquipPGoodsInfoById(msg.id) != null) GoodsConst.GetEquipPGoodsInfoById(msg.id).praise = msg.praise;
			if (msg.type == 2 && Singleton<TrumpMode>.Instance.GetTrumpById(msg.id) != null) Singleton<TrumpMode>.Instance.GetTrumpById(msg.id).pTrump.praise = msg.praise;
			ChatMode.Instance.DataUpdateWithParam(ChatMode.Instance.UPDATE_PRAISE, new uint[] { msg.type, msg.id });
		}
	}
}
