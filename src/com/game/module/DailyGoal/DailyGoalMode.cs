/*
 * Holds the daily goal and growth task state from the server, sends the module 44 and 48 requests,
 * and raises DataUpdate with one of the UPDATE_* codes after each change. Incoming lists either
 * replace a null list or are merged into the existing one by id. The daily tip is recomputed
 * against configured time windows, and the ShowTips getter reruns that check at most once every 3
 * seconds. Setting a list to null before a full request makes the reply replace the list instead
 * of merging into it.
 */
using PCustomDataType;
using System.Collections.Generic;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.LevelUpEffect;
using Proto;
using com.game.utils;
using System.IO;
using com.game.data;
using UnityEngine;
using com.game.manager;
using com.game.module.InvestPlan;

namespace com.game.module.DailyGoal
{
    public class DailyGoalMode: BaseMode<DailyGoalMode>
    {
        /// <summary>
        /// 更新基本信息
        /// </summary>
        public const byte UPDATE_INFO = 1;

        /// <summary>
        /// 更新奖励信息
        /// </summary>
        public const byte UPDATE_DG = 2;

		/// <summary>
		/// 成长目标更新
		/// </summary>
	    public const byte UPDATE_GROW_INFO = 3;
		/// <summary>
		/// 成长目标奖励更新
		/// </summary>
		public const byte UPDATE_GROW_REWARD = 4;

		public const byte UPDATE_GETEXP = 5;


        /// <summary>
        /// Recomputed by UpdateTips: true when any daily goal other than ids 17 and 18 has state 1
        /// after the time-window adjustment.
        /// </summary>
        public bool ShowTipsDaily = false;

		private bool _ShowTipsGrow=false;

        /// <summary>
        /// Time window of one goal, with each bound stored as first × 100 + second of the two
        /// integers parsed from config; for example, 12 and 30 give 1230.
        /// </summary>
        class DGTime
        {
            public int id;
            public float startTime = 0;

            public float endTime = 0;
        }

		public bool showExpTips = false;

        private Dictionary<int, DGTime> _DGTimes;

		private float updateTime;

		/// <summary>
		/// Example: a read at Time.time 10.0 reruns UpdateTips and schedules the next rerun after
		/// 13.0; reads in between return the cached flags.
		/// </summary>
		public override bool ShowTips
		{
			get
			{
				if (Time.time > updateTime)
				{
					UpdateTips();
					updateTime = Time.time + 3;
				}
				return ShowTipsDaily || _ShowTipsGrow||showExpTips;
			}
			
		}


        public List<PCustomDataType.PDailyGoal> dailyGoalList { get; private set ; }

        /// <summary>
        /// Built once, on first access, from the daily goal config; only goals whose start_time
        /// string is longer than 2 characters get a window, and goals without one never have their
        /// state changed by time.
        /// </summary>
        private Dictionary<int, DGTime> DGTimes
        {
            get
            {
                if (_DGTimes == null)
                {
                    _DGTimes = new Dictionary<int, DGTime>();

                    List<SysDailyGoalVo> goalList = BaseDataMgr.instance.GetDailyGoalVoList();
                    foreach (SysDailyGoalVo vo in goalList)
                    {
                        if (vo.start_time.Length > 2)
                        {
                            DGTime dgTime = new DGTime();
                            int[] arr = StringUtils.GetArrayStringToInt(vo.start_time);
                            dgTime.startTime = arr[0] * 100 + arr[1];
                            arr = StringUtils.GetArrayStringToInt(vo.end_time);
                            dgTime.endTime = arr[0] * 100 + arr[1];
                            // Dictionary.Add throws on a duplicate key, so each config id must
                            // appear only once among the goals that have windows.
                            _DGTimes.Add(vo.id, dgTime);
                        }
                    }
                }
                return _DGTimes;
            }
        }

        /// <summary>
        /// 当前请求的id
        /// </summary>
        public byte RewardId { get; private set; }

		public List<PGrowTask> growTaskList { get; private set; }


		public uint GrowRewardId { get; private set;}



        /// <summary>
        /// 从服务端获取信息
        /// </summary>
        public void GetInfoFromSever()
        {
            // Clearing the list makes the reply to this request become the new list instead of
            // being merged into the old one.
            dailyGoalList = null;
            MemoryStream stream = new MemoryStream();
            Module_44.write_44_1(stream);
            AppNet.gameNet.send(stream, 44, 1);
        }

        /// <summary>
        /// 获取活跃度奖励
        /// </summary>
        /// <param name="id"></param>
        public void GetReward(byte id)
        {
           MemoryStream stream = new MemoryStream();
           Module_44.write_44_3(stream,id);
           AppNet.gameNet.send(stream, 44, 3);
        }


        /// <summary>
        /// 更新所有信息
        /// </summary>
        /// <param name="DgList"></param>
        public void UpdateInfo(List<PDailyGoal> DgList)
        {
            // The first list is stored as the given reference; after that, incoming entries
            // overwrite state and value of the goal with the same id, and unknown ids are
            // appended.
            if (dailyGoalList == null)
                dailyGoalList = DgList;
            else if(DgList!=null)
            {
                foreach (PDailyGoal dg in DgList)
                {
                    bool needAdd = true;
                    foreach (PDailyGoal dgOld in dailyGoalList)
                    {
                        if (dg.id == dgOld.id)
                        {
                            dgOld.state = dg.state;
                            dgOld.value = dg.value;
                            needAdd = false;
                            break;
                        }
                    }
                    if (needAdd)
                    {
                        dailyGoalList.Add(dg);
                    }


                }

                
            }

            UpdateTips();
			DataUpdate(DailyGoalMode.UPDATE_INFO);
            
            Singleton<InvestPlanMode>.Instance.CheckMouthCardTips();
        }

        void UpdateTips()
        {
            if (dailyGoalList == null)
                return;

            ShowTipsDaily = false;

            // The current time from DailyGoalView is compared directly with the DGTime bounds, so
            // both must use the same scale.
            float now =
                Singleton<DailyGoalView>.Instance.GetSeverTime(ServerTime.Instance.Timestamp);

            foreach (PDailyGoal dg in dailyGoalList)
            {
                if (dg.id == 17 || dg.id == 18)
                    continue;
                if (DGTimes.ContainsKey(dg.id))
                {
                    DGTime dgTime = DGTimes[dg.id];

                    // Inside its window a goal in state 0 is raised to 1, and outside the window
                    // state 1 drops back to 0; any other state, such as 2 set by UpdateReward, is
                    // left unchanged.
                    if (dgTime.startTime <= now && dgTime.endTime >= now)
                    {
                        if (dg.state == 0)
                            dg.state = 1;
                    }
                    else
                    {
                        if(dg.state==1)
                            dg.state = 0;
                    }
                }

                if (dg.state == 1)
                    ShowTipsDaily = true;
            }
        }

        /// <summary>
        /// 更新单条信息
        /// </summary>
        /// <param name="id"></param>
        public void UpdateReward(byte id)
        {
            // RewardId is recorded even when no goal with that id is loaded; in that case no state
            // changes and no event is raised.
            RewardId = id;
            PDailyGoal dg = GetPDailyGoal(RewardId);
            if (dg != null)
            {
                // State 2 marks the goal as claimed, and UpdateTips never changes it afterwards.
                dg.state = 2;
                UpdateTips();
				DataUpdate(DailyGoalMode.UPDATE_DG);
            }
            Singleton<InvestPlanMode>.Instance.CheckMouthCardTips();
        }

        public PDailyGoal GetPDailyGoal(byte id)
        {
            if (dailyGoalList == null)
                return null;
            foreach (PDailyGoal dg in dailyGoalList)
            {
                if(id==dg.id)
                    return dg;
            }
            return null;
        }

		public void GetGrowInfoFromSever()
		{
            // When OpenLevelLimitManager reports this feature as closed, no request is sent and
            // the current list is kept.
            if(!OpenLevelLimitManager.CheckOpenState(24,false))
                return;
			growTaskList = null;
			MemoryStream stream = new MemoryStream();
			Module_48.write_48_1(stream);
			AppNet.gameNet.send(stream, 48, 1);
		}

		public void GetGrowReward(uint id)
		{
			MemoryStream stream = new MemoryStream();
			Module_48.write_48_3(stream, id);
			AppNet.gameNet.send(stream, 48, 3);

		}

		public void GetExp(byte type)
		{

			// The waiting screen opened here is closed by the 44/5 reply handler.
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();

			MemoryStream stream = new MemoryStream();
			Module_44.write_44_5(stream, type);
			AppNet.gameNet.send(stream, 44, 5);
		}




		/// <summary>
		/// 更新成长目标信息
		/// </summary>
		/// <param name="growList"></param>
		public void UpdateGrowInfo(List<PGrowTask> growList)
		{
			// Merges the same way as UpdateInfo, but copies n and sum along with state.
			if (growTaskList == null)
				growTaskList = growList;
			else if (growList!= null)
			{
				foreach (PGrowTask dg in growList)
				{
					bool needAdd = true;
					foreach (PGrowTask dgOld in growTaskList)
					{
						if (dg.id == dgOld.id)
						{
							dgOld.state = dg.state;
							dgOld.n= dg.n;
                            dgOld.sum = dg.sum;
							needAdd = false;
							break;
						}
					}
					if (needAdd)
					{
						growTaskList.Add(dg);
					}
				}
			}
			UpdateGrowTips();
			DataUpdate(DailyGoalMode.UPDATE_GROW_INFO);
		}

		void UpdateGrowTips()
		{
			_ShowTipsGrow = false;
			for (int i=0;i<growTaskList.Count;i++)
			{
				if (growTaskList[i].state == 1)
				{
					_ShowTipsGrow = true;
					break;
				}
			}
		}

		/// <summary>
		/// 更新单条信息
		/// </summary>
		/// <param name="id"></param>
		public void UpdateGrowReward(uint id)
		{
			GrowRewardId = id;
			// A claimed growth task is removed from the list rather than marked, and the loop
			// stops at the first task with a matching id.
			for (int i=0;i< growTaskList.Count; i++)
			{
				if(growTaskList[i].id==id)
				{
					growTaskList.RemoveAt(i);
					break;
				}
			}
			UpdateGrowTips();
			DataUpdate(DailyGoalMode.UPDATE_GROW_REWARD);
		}



        /// <summary>
        /// 经验
        /// </summary>
        public uint GetExp_Exp { get; set; }
        public uint GetExp_Coin { get; set; }
        public uint GetExp_Diam { get; set; }

        public void OnGetExp(byte type, uint cost, uint exp)
        {
            // The reward popup is skipped while the level-up effect is open; either way GetExp_Exp
            // is cleared and listeners are notified.
            if (!Singleton<LevelUpEffect>.Instance.IsOpened)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(900003, exp);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }
            GetExp_Exp = 0;
			DataUpdate(DailyGoalMode.UPDATE_GETEXP);
        }
    }
}
