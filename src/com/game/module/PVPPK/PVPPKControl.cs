/*
 * Handles the client side of a room-based PK mode and a brawl ranking over network module 82.
 * Public request methods write a message with Module_82 into a stream and send it with its sub id.
 * The server's replies reach the handlers bound in NetListener, which parse them, store results on
 * the PVPPKMode singleton and raise an update code that open views filter on. Requests that open
 * WaitingView rely on the matching reply handler to close it. The only state kept here is the time
 * used for the invite cooldown.
 */
using System.IO;
using Com.Game.Module.Arena;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using PCustomDataType;
using Proto;
using com.game;
using com.game.vo;
using UnityEngine;
namespace com.game.module.PVPPK
{
	public class PVPPKControl : BaseControl<PVPPKControl>
	{
		/// <summary>
		/// Time.time of the last invite echo that carried the player's own role id; ReqInvite
		/// measures its cooldown from this value.
		/// </summary>
		float lastInviteTime = 0;//上次邀请的时间
		/// <summary>
		/// Binds each command id string to the handler that parses its reply; replies with no entry
		/// here are not handled by this class.
		/// </summary>
		protected override void NetListener()
		{
			//请求房间列表
			AppNet.main.addCMD("20993", Func_82_1);
			//请求房间信息
			AppNet.main.addCMD("20994", Func_82_2);
			//创建房间
			AppNet.main.addCMD("20995", Func_82_3);
			//加入房间
			AppNet.main.addCMD("20996", Func_82_4);
			//加入房间推送
			AppNet.main.addCMD("20997", Func_82_5);
			//退出房间
			AppNet.main.addCMD("20998", Func_82_6);
			//踢人
			AppNet.main.addCMD("20999", Func_82_7);
			//踢人推送
			AppNet.main.addCMD("21000", Func_82_8);
			//发起挑战
			AppNet.main.addCMD("21001", Func_82_9);
			//满员挑战推送
			AppNet.main.addCMD("21002", Func_82_10);
			//开始战斗
			AppNet.main.addCMD("21003", Func_82_11);
			//战斗结果
			AppNet.main.addCMD("21004", Func_82_12);
			//邀请入住房间
			AppNet.main.addCMD("21012", Func_82_20);
			//獒皇之战排行榜
			AppNet.main.addCMD("21022", CMD_82_30);
			//獒皇之战自己的排行
			AppNet.main.addCMD("21023", CMD_82_31);
			//獒皇之战战报
			AppNet.main.addCMD("21024", CMD_82_32);
			//獒皇之战战况更新
			AppNet.main.addCMD("21025", CMD_82_33);
		}

		private void CMD_82_32(INetData data)
		{
			// The whole report replaces the stored one, and CMD_82_33 can only patch it after this
			// has run at least once.
			var msg = new PvpPkLdRealRecordMsg_82_32();
			msg.read(data.GetMemoryStream());
			Singleton<PVPPKMode>.Instance.battleInfo = msg;
			Singleton<PVPPKMode>.Instance.DataUpdate(PVPPKMode.UPDATE_BATTLE_INFO);
		}

		/// <summary>
		/// Changes to the battle report, as the free-for-all's 59_6 gives them: 1 kills, 4 players
		/// left. Without a report from 82_32 they are thrown away.
		/// </summary>
		private void CMD_82_33(INetData data)
		{
			var msg = new PvpPkLdRecordUpdateMsg_82_33();
			msg.read(data.GetMemoryStream());
			PvpPkLdRealRecordMsg_82_32 battleInfo = Singleton<PVPPKMode>.Instance.battleInfo;
			if (battleInfo == null)
				return;
			// Update types other than 1 and 4 are skipped, but the update event is still raised
			// after the loop.
			foreach (PPvpLdUpdate info in msg.info)
			{
				if (info.type == 1)
					battleInfo.kill = info.val;
				else if (info.type == 4)
					battleInfo.roleNum = info.val;
			}
			Singleton<PVPPKMode>.Instance.DataUpdate(PVPPKMode.UPDATE_BATTLE_INFO);
		}

		private void CMD_82_31(INetData data)
		{
			var msg = new PvpPkLdSelfInfoMsg_82_31();
			msg.read(data.GetMemoryStream());
			Singleton<PVPPKMode>.Instance.selfInfo = msg;
			Singleton<PVPPKMode>.Instance.DataUpdate(PVPPKMode.UPDATE_SELF_INFO);
		}

		private void CMD_82_30(INetData data)
		{
			// Rank pages arrive one at a time and are appended, so the stored list grows as the
			// player scrolls.
			var msg = new PvpPkLdRankMsg_82_30();
			msg.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			// Page 1 starts a fresh list; this runs before the range check below, so a page 1
			// beyond sum still leaves the list empty.
			if(msg.page == 1)
				Singleton<PVPPKMode>.Instance.rankList.Clear();
			// A page number above the total is ignored without raising an update.
			if (msg.page > msg.sum)
				return;
			Singleton<PVPPKMode>.Instance.rankList.AddRange(msg.rank);
			Singleton<PVPPKMode>.Instance.RankPageMax = msg.sum;
			Singleton<PVPPKMode>.Instance.RankCurrPage = msg.page;
			Singleton<PVPPKMode>.Instance.DataUpdate(PVPPKMode.UPDATE_RANK_LIST);
		}

		public void RequestRankList()
		{
			var ms = new MemoryStream();
			// Asks for the page after the last one stored, cast to a byte. After RankCurrPage is
			// reset to 0 this asks for page 1, and with page 2 stored it asks for page 3.
			Module_82.write_82_30(ms, (byte) (Singleton<PVPPKMode>.Instance.RankCurrPage+1));
			AppNet.gameNet.send(ms, 82, 30);
			Singleton<WaitingView>.Instance.OpenView();
		}

		public void RequestSelfInfo()
		{
			var ms = new MemoryStream();
			Module_82.write_82_31(ms);
			AppNet.gameNet.send(ms, 82, 31);
		}
		
		/// <summary>
		/// 请求房间列表
		/// </summary>
		public void ReqRoomList()
		{
			MemoryStream ms = new MemoryStream();
			Module_82.write_82_1(ms);
			AppNet.gameNet.send(ms, 82, 1);
			
		}
		/// <summary>
		/// 请求房间列表的返回
		/// </summary>
		private void Func_82_1(INetData data)
		{
			PvpPkRoomListMsg_82_1 msg = new PvpPkRoomListMsg_82_1();
			msg.read(data.GetMemoryStream());
			// The reply's list replaces the stored one rather than being merged into it.
			Singleton<PVPPKMode>.Instance.roomList = msg.list;
			Singleton<PVPPKMode>.Instance.DataUpdateWithParam(PVPPKMode.Update_RoomList, null);

			// Every room list reply also clears the stored room data and closes the room view, so
			// a player is treated as outside any room after a list arrives.
			Singleton<PVPPKMode>.Instance.ClearRoomInfo();

		}
		/// <summary>
		/// 请求房间信息
		/// </summary>
		public void ReqRoomInfo()
		{
			MemoryStream ms = new MemoryStream();
			Module_82.write_82_2(ms);
			AppNet.gameNet.send(ms, 82, 2);
		}

		/// <summary>
		/// 请求房间信息回包
		/// </summary>
		private void Func_82_2(INetData data)
		{
			PvpPkRoomInfoMsg_82_2 msg = new PvpPkRoomInfoMsg_82_2();
			msg.read(data.GetMemoryStream());
			Singleton<PVPPKMode>.Instance.roomID = msg.id;
			Singleton<PVPPKMode>.Instance.myRoomInfo = msg.players;
			// The first player in the reply is taken as the room owner; an empty room leaves the
			// previous owner id unchanged.
			if (Singleton<PVPPKMode>.Instance.myRoomInfo.Count > 0)
				Singleton<PVPPKMode>.Instance.RoomOwnerID = msg.players[0].id;
			Singleton<PVPPKMode>.Instance.DataUpdateWithParam(PVPPKMode.Update_RoomInfo, null);
		}
		/// <summary>
		/// 创建房间请求
		/// </summary>
		public void ReqCreateRoom()
		{
			Singleton<WaitingView>.Instance.OpenView();
			MemoryStream ms = new MemoryStream();
			Module_82.write_82_3(ms);
			AppNet.gameNet.send(ms, 82, 3);
		}

		private void Func_82_3(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			PvpPkCreateMsg_82_3 msg = new PvpPkCreateMsg_82_3();
			msg.read(data.GetMemoryStream());
			// A nonzero code is shown as an error and leaves the current views open.
			if(msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}

			// The room view is opened empty here; its contents depend on room info requested
			// elsewhere.
			ViewManager.CloseAllView(false);
			Singleton<PVPPKRoom>.Instance.OpenView();
		}

		/// <summary>
		/// 加入房间
		/// </summary>
		/// <param name="roomID"></param>
		public void ReqJoinRoom(uint roomID)
		{
			Singleton<WaitingView>.Instance.OpenView();
			MemoryStream ms = new MemoryStream();
			Module_82.write_82_4(ms, roomID);
			AppNet.gameNet.send(ms, 82, 4);
		}

		private void Func_82_4(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			PvpPkJoinMsg_82_4 msg = new PvpPkJoinMsg_82_4();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}

			ViewManager.CloseAllView(false);
			Singleton<PVPPKRoom>.Instance.OpenView();
		}

		private void Func_82_5(INetData data)
		{
			PvpPkJoinNotifyMsg_82_5 msg = new PvpPkJoinNotifyMsg_82_5();
			msg.read(data.GetMemoryStream());

			//收到了加入房间的通提示
			ReqRoomInfo();
			MessageManager.Show(LanguageManager.GetWord("PVPPKControl_700"));
		}

		/// <summary>
		/// 退出房间
		/// </summary>
		public void ReqQuitRoom()
		{
			MemoryStream ms = new MemoryStream();
			Module_82.write_82_6(ms);
			AppNet.gameNet.send(ms, 82, 6);
		}

		private void Func_82_6(INetData data)
		{
			PvpPkQuitMsg_82_6 msg = new PvpPkQuitMsg_82_6();
			msg.read(data.GetMemoryStream());
			if(msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}

			// Clearing also closes the room view, and the room list window is then opened in its
			// place.
			Singleton<PVPPKMode>.Instance.ClearRoomInfo();
			Singleton<PVPPKView>.Instance.OpenView();
		}

		/// <summary>
		/// 踢某人
		/// </summary>
		/// <param name="roleID"></param>
		public void ReqKickPlayer(ulong roleID)
		{
			MemoryStream ms = new MemoryStream();
			Module_82.write_82_7(ms, roleID);
			AppNet.gameNet.send(ms, 82, 7);
		}

		private void Func_82_7(INetData data)
		{
			PvpPkKickMsg_82_7 msg = new PvpPkKickMsg_82_7();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}

			// Resetting PKStartTime to 0 cancels any full-room countdown that Func_82_10 started.
			Singleton<PVPPKMode>.Instance.PKStartTime = 0;
			Singleton<PVPPKMode>.Instance.DataUpdateWithParam(PVPPKMode.Update_PlayerKick, null);
		}

		private void Func_82_8(INetData data)
		{
			PvpPkKickNotifyMsg_82_8 msg = new PvpPkKickNotifyMsg_82_8();
			msg.read(data.GetMemoryStream());
			//将角色踢出房间	
			Singleton<PVPPKMode>.Instance.ClearRoomInfo();
			Singleton<PVPPKView>.Instance.OpenView();
			MessageManager.Show(LanguageManager.GetWord("PVPPKControl_800"));
		}

		/// <summary>
		/// 发起挑战
		/// </summary>
		public void ReqPKStart()
		{
			Singleton<WaitingView>.Instance.OpenView();
			MemoryStream ms = new MemoryStream();
			Module_82.write_82_9(ms);
			AppNet.gameNet.send(ms, 82, 9);
		}

		/// <summary>
		/// Success only closes the waiting view; the fight itself is driven by the later full-room
		/// and start pushes.
		/// </summary>
		private void Func_82_9(INetData data)
		{
			Singleton<WaitingView>.Instance.CloseView();
			PvpPkStartMsg_82_9 msg = new PvpPkStartMsg_82_9();
			msg.read(data.GetMemoryStream());
			if (msg.code != 0)
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}

		}

		/// <summary>
		/// 人满挑战通知
		/// </summary>
		private void Func_82_10(INetData data)
		{
			PvpPkPlayerFullMsg_82_10 msg = new PvpPkPlayerFullMsg_82_10();
			msg.read(data.GetMemoryStream());
			// Stores the time the challenge should start: if Time.time is 100 when the push
			// arrives, PKStartTime becomes 109.
			Singleton<PVPPKMode>.Instance.PKStartTime = Time.time + PVPPKMode.COUNT_DOWN_TIME;
			Singleton<PVPPKMode>.Instance.DataUpdateWithParam(PVPPKMode.Update_PlayerFull, null);
		}

		/// <summary>
		/// 开始战斗
		/// </summary>
		private void Func_82_11(INetData data)
		{
			PvpPkStartFightMsg_82_11 msg = new PvpPkStartFightMsg_82_11();
			msg.read(data.GetMemoryStream());

			// The time value selects the mode. A value of 5 turns player control on and a value of
			// 4 turns it off and clears isStartFight. Any other nonzero value starts a countdown
			// of that many seconds and sets isStartFight.
			uint pkTime = msg.time;
			if (pkTime != 0)
			{
				if (pkTime == 5)
				{
					PkStartCountdownControl.SetGameControl(true);
				}
				else if (pkTime == 4)
				{
					PkStartCountdownControl.SetGameControl(false);
					Singleton<PVPPKMode>.Instance.isStartFight = false;
				}
				else
				{
					PkStartCountdownControl.StartCountdown(pkTime, null);//进入场景，开始倒数
					Singleton<PVPPKMode>.Instance.isStartFight = true;
				}
				
			}
			//正常开始倒数，先倒数1s，再禁用玩家操作，到0再开始战斗
			else
			{
				PkStartCountdownControl.SetGameControl(true);
				Singleton<PVPPKMode>.Instance.isStartFight = true;
			}
		}

		/// <summary>
		/// 战斗结果
		/// </summary>
		private void Func_82_12(INetData data)
		{
			PvpPkFightResultMsg_82_12 msg = new PvpPkFightResultMsg_82_12();
			msg.read(data.GetMemoryStream());
			// The flag is cleared before the result is passed to ArenaControl, which handles the
			// result screen.
			Singleton<PVPPKMode>.Instance.isStartFight = false;
			Singleton<ArenaControl>.Instance.ReciveChallengeResult(msg.result);
		}

		#region 邀请一个详细的使用方法
		/// <summary>
		/// 邀请一个详细的使用方法
		/// </summary>
		public void ReqInvite()
		{
			// The 8 second cooldown starts only when the player's own invite comes back in
			// Func_82_20. For example, with an echo at 50 s, a retry at 55 s is refused and one
			// after 58 s is sent.
			if (Time.time - lastInviteTime < 8f)
			{
				MessageManager.Show(LanguageManager.GetWord("PVPPKControl_900"));
				return;
			}
			MemoryStream ms = new MemoryStream();
			Module_82.write_82_20(ms);
			AppNet.gameNet.send(ms, 82, 20);
		}

		private void Func_82_20(INetData data)
		{
			PvpPkInviteMsg_82_20 msg = new PvpPkInviteMsg_82_20();
			msg.read(data.GetMemoryStream());
			// The placeholders in the two language strings, joined around the literal tag, are
			// filled in order with fightPoint, "pk_invite" and roomId.
			var inviteText = string.Format(LanguageManager.GetWord("PVPPKControl_1000") + "[279800]" + LanguageManager.GetWord("PVPPKControl_1100"), msg.fightPoint, "pk_invite", msg.roomId);
			// Every invite, from anyone, is added to chat with the sender's details and the chat
			// type given by the server.
			Singleton<ChatMode>.Instance.AddMsg(msg.roleId,msg.name,msg.sex,msg.job,msg.lvl,msg.vip,inviteText,msg.chatType);
			if (MeVo.instance.Id == msg.roleId)
			{
				MessageManager.Show(LanguageManager.GetWord("PVPPKControl_1200"));
				lastInviteTime = Time.time;
			}

		}
		#endregion

	}	
}
