/*
 * Holds guild rift state that the rift views share. Server messages arrive through the Update
 * methods, and each one stores its payload and raises dataUpdated with a matching UPDATE_ code so
 * subscribed views redraw. It also tracks the local fight. CountdownArena starts a round and
 * resets kills. UpdateVserAttr builds the opponent's attributes from a robot record and spawns the
 * opponent once the round has started. setChallenger and UpdateResult own and dispose the opponent
 * display.
 */
using System.Collections.Generic;
using Proto;
using com.game.vo;
using com.game.module.test;
using com.game.module.map;
using com.u3d.bases.display.character;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.GuildRift
{
	class GuildRiftMode : BaseMode<GuildRiftMode>
	{
		/// <summary>
		/// Codes passed to dataUpdated; listeners compare against these to decide what to redraw.
		/// </summary>
		public const int UPDATE_RIFT_INFO = 1;
		public const int UPDATE_SELF_RANK = 2;
		public const int UPDATE_SCORE = 3;
		public const int UPDATE_GUILD_RANK = 4;
		public const int UPDATE_ACT_CHANGE = 5;

		/// <summary>
		/// AddKillNum stops counting at this cap, so KillNum stays between 0 and 10.
		/// </summary>
		public const int MaxKillNum = 10;

		public uint KillNum;

		public ushort RemainActTime;
		
		public GuildRiftInfoMsg_113_2 RiftInfo;	//梦魇之门信息

		public List<PGuildRiftRank> SelfRanks;		//自己的排名
        public uint Score;

		public List<PGuildRiftRank> GuildRanks;	//公会排名
		public PlayerVo PlayerVo;

		private bool _isBattleEnd = false;

		public List<PKingVoteRole> VoteRoles;
		public KingVoteInfoMsg_103_10 VoteInfo;

		private PlayerVo _vsPlayerAttr = new PlayerVo();
		public PlayerVo vsPlayerAttr
		{
			get { return _vsPlayerAttr; }
			set { _vsPlayerAttr = value; }
		}
		
		public PlayerVo baseVsPlayerAttr { get; set; }

		public bool IsBattleEnd
		{
			get { return _isBattleEnd; }
			set { _isBattleEnd = value; }
		}

		/// <summary>
		/// True while the server reports remaining activity time; UpdateActTime is what sets that
		/// time.
		/// </summary>
		public bool IsStart
		{
			get { return RemainActTime > 0; }
		}

		public void UpdateRiftInfo(GuildRiftInfoMsg_113_2 msg)
		{
			RiftInfo = msg;
			DataUpdate(UPDATE_RIFT_INFO);
		}

        public void UpdateSelfRank(List<PGuildRiftRank> ranks)
		{
			SelfRanks = ranks;
			DataUpdate(UPDATE_SELF_RANK);
		}

        public void UpdateGuildRank(List<PGuildRiftRank> ranks)
		{
			GuildRanks = ranks;
			DataUpdate(UPDATE_GUILD_RANK);
		}

        public void UpdateScore(uint score)
		{
			Score = score;
			DataUpdate(UPDATE_SCORE);
		}

		public void UpdateActTime(ushort time)
		{
			RemainActTime = time;
			// The activity button (284) shows while the rift is open.
			Singleton<global::com.game.module.Experience.ExperienceMode>.Instance.UpdateActBtn(284, IsStart);
			DataUpdate(UPDATE_ACT_CHANGE);
		}

		private PlayerDisplay challenger;

		public void UpdateResult(GuildRiftResultMsg_113_7 msg)
		{
            // The battle is marked ended first, then the challenger is disposed, and only then
            // does the result view open.
            Singleton<GuildRiftMode>.Instance.IsBattleEnd = true;

			if (challenger != null)
			{
				challenger.Dispose();
				challenger = null;
			}
			Singleton<GuildRiftResultView>.Instance.OpenView(msg);
		}

		public void AddKillNum()
		{
			if (KillNum < MaxKillNum)
			{
				++KillNum;
			}
		}

		public bool IsStarted;

		public void UpdateVserAttr(PRobot robot)
		{
			if (challenger != null)
			{
				challenger.Dispose();
				challenger = null;
			}
			// Two PlayerVo objects are built from the same robot, so vsPlayerAttr and
			// baseVsPlayerAttr do not share one instance.
			vsPlayerAttr = VoUtils.ToPlayerVo(robot);
			baseVsPlayerAttr = VoUtils.ToPlayerVo(robot);
            // Both copies get the same fixed id, the robot's fight point and name, and a camp two
            // above the player's own.
            vsPlayerAttr.Id = baseVsPlayerAttr.Id = 0xffffffff;
			vsPlayerAttr.FightPoint = baseVsPlayerAttr.FightPoint = robot.fightpoint;
			vsPlayerAttr.Name = baseVsPlayerAttr.Name = robot.name;
            vsPlayerAttr.fightCamp = baseVsPlayerAttr.fightCamp = (byte)((MeVo.instance.fightCamp + 2));
			// Before CountdownArena sets IsStarted, only the attributes are stored and no
			// challenger is spawned.
			if (IsStarted)
			{
				Singleton<MapControl>.Instance.CreateGuildRiftChallenger();
			}
		}

		public void CountdownArena()
		{
			IsStarted = true;
			challenger = null;
			KillNum = 0;
		}		
		/// <summary>
		/// Any previous challenger is disposed before it is replaced. Passing null just clears it,
		/// and a non-null display gets its AI switched on.
		/// </summary>
		public void setChallenger(PlayerDisplay roleDisplay)
		{
			if (challenger != null)
			{
				challenger.Dispose();
			}
			challenger = roleDisplay;
			if (challenger == null)
			{
				return;
			}
			challenger.Controller.AiController.SetAi(true);
		}
	}
}
