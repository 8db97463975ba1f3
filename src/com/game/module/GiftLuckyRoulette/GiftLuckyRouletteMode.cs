/*
 * Holds the client state for the gift lucky roulette. This state is the roulette list from the
 * server, the queued single-draw results, the server logs and a local reward log for each
 * roulette. The network control fills it, and views read it and listen for its numbered events.
 * Many members index by currRouletteVO.id, so that field must be set first. A timer chain keeps
 * adding made-up entries to the current roulette's local log. Each entry has a masked random name
 * and a random reward, and each roulette keeps its own last-added time.
 */
using System.Collections.Generic;

using UnityEngine;

using com.game.module.login.rolecreate;
using com.game.module.test;
using com.game.vo;

using PCustomDataType;

using Proto;

namespace com.game.module.GiftLuckyRoulette
{
	public class GiftLuckyRouletteMode : BaseMode<GiftLuckyRouletteMode>
	{
		public GiftLuckyRouletteOpenMsg_29_36 currReward;
		public PLuckyRoulette currRouletteVO;

		public List<PLuckyRoulette> infoList = new List<PLuckyRoulette>();
		public List<GiftLuckyRouletteOpenMsg_29_36> rewardList = new List<GiftLuckyRouletteOpenMsg_29_36>();

		public Dictionary<uint, List<PLuckyRouletteLog>> dicLog = new Dictionary<uint, List<PLuckyRouletteLog>>();

		public int ActivityNum
		{
			get
			{
				if (infoList != null)
				{
					return infoList.Count;
				}

				return 0;
			}
		}

		public PLuckyRoulette GetRouletteVOByID(uint id)
		{
			foreach (PLuckyRoulette pvo in infoList)
			{
				if (pvo.id == id)
				{
					return pvo;
				}
			}

			return null;
		}

		/// <summary>
		/// Removes and returns the oldest queued single-draw result and keeps it in currReward.
		/// Returns null when the queue is empty.
		/// </summary>
		public GiftLuckyRouletteOpenMsg_29_36 GetNextReward()
		{
			if (rewardList.Count > 0)
			{
				currReward = rewardList[0];
				rewardList.RemoveAt(0);
				return currReward;
			}

			return null;
		}

		public int getRewardIndexById(PLuckyRoulette pvo, uint goodsid, uint amount)
		{
			// Scans from the last index down to 0. With 3 rewards it checks 2, 1, 0, so it returns
			// the highest index where both goods id and amount match, or -1.
			for (int i = pvo.reward.Count; --i > -1;)
			{
				if (pvo.reward[i].key == goodsid && pvo.reward[i].val == amount)
				{
					return i;
				}
			}

			return -1;
		}

		public PKeyValue RandomReward()
		{
			if (currRouletteVO != null)
			{
				// The integer Random.Range excludes its upper bound, so every reward index is
				// equally likely.
				int r = Random.Range(0, currRouletteVO.reward.Count);
				return currRouletteVO.reward[r];
			}

			return null;
		}

		public List<RouletteRewardLogVO> rewardLogList
		{
			get
			{
				// Throws if the info reply has not created an entry for the current roulette id.
				return rewardLogDic[currRouletteVO.id];
			}
		}

		public Dictionary<uint, List<RouletteRewardLogVO>> rewardLogDic = new Dictionary<uint, List<RouletteRewardLogVO>>();

		private float RandomLogInterval
		{
			get
			{
				return DifferentManager.instance.GiftLuckyRouletteRandomTime();
			}
		}

		private Dictionary<uint, float> randomLogTimeDic = new Dictionary<uint, float>();
		private float lastRandomLogTime
		{
			get
			{
				// A result of 0 means no log has been added yet for this roulette.
				if (randomLogTimeDic.ContainsKey(currRouletteVO.id))
				{
					return randomLogTimeDic[currRouletteVO.id];
				}
				else
				{
					return 0;
				}
			}
			set
			{
				randomLogTimeDic[currRouletteVO.id] = value;
			}
		}

		public override bool ShowTips
		{
			get
			{
				if (infoList == null)
					return false;

				foreach (var pvo in infoList)
				{
					// Shows the tip if any roulette has free draws, or has draws left and is not
					// of type 4.
					if ((pvo.count > 0 && pvo.type != 4) || pvo.free > 0)
					{
						return true;
					}
				}
				return false;
			}
		}

		public void StartRandomLogInterval()
		{
			// Cancels an existing chain first, so that two chains never run at once.
			StopRandomLogInterval();
			Singleton<RoleRandomNameMode>.Instance.LoadRandomNameData(() =>
			{
				if (lastRandomLogTime == 0)
				{
					AddRandomLog(6);
				}
				else
				{
					// Backfills the logs for time spent away. For example, 25s elapsed with a 10s
					// interval gives 2 entries. The count is capped at 6, and 0 only refreshes.
					int dt = (int)((Time.realtimeSinceStartup - lastRandomLogTime) / RandomLogInterval);
					if (dt > 0)
					{
						dt = System.Math.Min(dt, 6);
						AddRandomLog(dt);
					}
					else
					{
						DataUpdateWithParam(UPDATE_REWARD_LOG);
					}
				}
				// UpdateRandomLog schedules itself again each time, which makes this a repeating
				// chain that StopRandomLogInterval ends.
				vp_Timer.In(RandomLogInterval, UpdateRandomLog, 1);
			});
		}
		private void UpdateRandomLog()
		{
			AddRandomLog();
			vp_Timer.In(RandomLogInterval, UpdateRandomLog, 1);
		}
		public void StopRandomLogInterval()
		{
			vp_Timer.CancelAll("UpdateRandomLog");
		}
		private void AddRandomLog(int count = 1)
		{
			for (int i = count; --i > -1;)
			{
				string v1 = Singleton<RoleRandomNameMode>.Instance.getRandomName(Random.Range(1, 3));
				string v2 = string.Empty;
				// The bound is rolled again on each check, but the loop still runs 1 to 3 times.
				for (int j = 0; j < Random.Range(1, 4); j++)
				{
					v2 += " *";
				}
				v2 += " ";
				// Keeps the first and last characters around the stars. For example, "abcd" with
				// two stars becomes "a * * d".
				string _playerName = v1.Substring(0, 1) + v2 + v1.Substring(v1.Length - 1, 1);
				PKeyValue rewardPvo = RandomReward();
				AddLog(_playerName, rewardPvo.key, rewardPvo.val);
			}
			// Records the time for the current roulette. StartRandomLogInterval uses it later to
			// compute the backfill.
			lastRandomLogTime = Time.realtimeSinceStartup;
			DataUpdateWithParam(UPDATE_REWARD_LOG);
		}

		public void AddLog(string playerName, uint goodsID, uint amount)
		{
			// Trims the oldest entries so the list holds at most 6 after the add. At 6 entries,
			// 6-6+1 = 1 is removed.
			if (rewardLogList.Count >= 6)
			{
				rewardLogList.RemoveRange(0, rewardLogList.Count - 6 + 1);
			}
			RouletteRewardLogVO pvo = new RouletteRewardLogVO();
			pvo.playerName = playerName;
			pvo.goodsID = goodsID;
			pvo.num = amount;
			rewardLogList.Add(pvo);
		}

		internal void UpdateLog(uint id, List<PLuckyRouletteLog> logs)
		{
			dicLog[id] = logs;
			// Fires event 5, the value of UPDATE_LOG.
			DataUpdateWithParam(5);
		}

		public const int INFO_LIST_UPDATE = 1001;
        public const int INFO_UPDATE = 1002;
        public const int ROULETTE_OPEN = 1003;
        public const int UPDATE_REWARD_LOG = 1004;

        public const byte UPDATE_LOG = 5;
        public const byte UPDATE_REWARD_GET = 6;
		public const int LOG_NUM_MAX = 6;

		public const int Linshi_LUNPAN = 4;
	}
}
