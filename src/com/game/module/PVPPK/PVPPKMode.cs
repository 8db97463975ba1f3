using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;
using com.game;
using com.game.vo;

namespace com.game.module.PVPPK
{
	public class PVPPKMode : BaseMode<PVPPKMode>
	{
		/// <summary>
		/// 跟新房间列表
		/// </summary>
		public const int Update_RoomList = 1000;
		/// <summary>
		/// 刷新可房间的房间信息
		/// </summary>
		public const int Update_RoomInfo = 2000;
		/// <summary>
		/// 刷新人满状态
		/// </summary>
		public const int Update_PlayerFull = 3000;
		/// <summary>
		/// 刷新踢人状态
		/// </summary>
		public const int Update_PlayerKick = 4000;

		public const int UPDATE_RANK_LIST = 5000;
		
		public const int UPDATE_SELF_INFO = 5002;
		public const int UPDATE_BATTLE_INFO = 5003;
		/// <summary>
		/// 跟新所有房间列表
		/// </summary>
		public List<PPkRoom> roomList = new List<PPkRoom>();

		/// <summary>
		/// 房间ID
		/// </summary>
		public uint roomID;
		/// <summary>
		/// 当前房间的房主ID
		/// </summary>
		public ulong RoomOwnerID;
		/// <summary>
		/// 我所在房间的人员信息
		/// </summary>
		public List<PPkPlayer> myRoomInfo = new List<PPkPlayer>();

		/// <summary>
		/// PK的开始时间，用来计算剩余时间，单位秒
		/// </summary>
		public float PKStartTime;
		/// <summary>
		/// 人满开始挑战倒数总时间
		/// </summary>
		public const int COUNT_DOWN_TIME = 9;
		/// <summary>
		/// 房间最大人数
		/// </summary>
		public const int ROOM_ROLE_NUM = 2;
		
		
		//獒皇之战排行
		public List<PPvpLdRank> rankList = new List<PPvpLdRank>();
		/// <summary>
		/// Starts at 1 so that page 1 can be requested before any rank reply has set the real
		/// total.
		/// </summary>
		public int RankPageMax = 1;
		public int RankCurrPage;
		
		/// <summary>
		/// 个人信息 
		/// </summary>
		public PvpPkLdSelfInfoMsg_82_31 selfInfo;
		/// <summary>
		/// 战报信息
		/// </summary>
		public PvpPkLdRealRecordMsg_82_32 battleInfo;

		/// <summary>
		/// 是否开始了PK
		/// </summary>
		public bool isStartFight;

		public PPvpLdRank GetSelfRankInfo()
		{
			// Requires the self-info reply to have arrived first; a null selfInfo throws here.
			return new PPvpLdRank() {pos = selfInfo.pos, name = MeVo.instance.Name, kill =  selfInfo.kill};
		}

		public void ClearRoomInfo()
		{
			// A PKStartTime of 0 means no countdown is running. Clearing members also clears the
			// tip shown on the button.
			PKStartTime = 0;
			myRoomInfo.Clear();
			RoomOwnerID = 0;
			roomID = 0;
			Singleton<PVPPKRoom>.Instance.CloseView();
		}

		/// <summary>
		/// 按钮左上角是否推送
		/// </summary>
		public override bool ShowTips
		{
			get
			{
				// The tip shows only while the player is in a room whose view is not open.
				return (myRoomInfo.Count > 0 && !Singleton<PVPPKRoom>.Instance.IsOpened);
			}
		}

		public void OpenView()
		{
			Singleton<ExperienceView>.Instance.CloseView();
			// A player already in a room is sent back to it instead of to the room list.
			if(myRoomInfo.Count > 0)
				Singleton<PVPPKRoom>.Instance.OpenView();
			else
				Singleton<PVPPKView>.Instance.OpenView();
		}
	}

}
