/*
 * Holds the client-side state behind the investment window: plan items, pay activities, the
 * pay-rank list and gift packs. Each is replaced or patched in place by its own Update or Set
 * method. Most patch methods recompute a cached red-dot flag and raise a DataUpdate code;
 * SetPayActivityInfo, UpdateHaoliList, UpdatePayActivityInfo and UpdateHaoliLimit raise none.
 * ShowTips combines the cached flags with a live scan of the plan items. Plan queries group items
 * by the config group of their SysInvestmentVo row.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.DailyGoal;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace com.game.module.InvestPlan
{
    class InvestPlanMode : BaseMode<InvestPlanMode>
    {
        public enum TopPayType
        {
            Recharge = 1,
            Cost = 2,
        }

        /// <summary>
        /// Compared with a gift's type in UpdateHaoliReward. Only BUY_TYPE_DIAMAND gifts have their
        /// count raised on a reward.
        /// </summary>
        public static byte BUY_TYPE_PAY = 0;
        public static byte BUY_TYPE_DIAMAND = 1;

        /// <summary>
        /// A reward resets a gift entry to STATE_CAN_BUY, and only entries in STATE_CAN_REWARD
        /// light red dots.
        /// </summary>
        public static byte STATE_CAN_BUY = 0;

        public static byte STATE_CAN_REWARD = 1;
        /// <summary>
        /// Set to false by UpdateHaoliInfo and to true by UpdateHaoliReward, so it shows which of
        /// the two raised the last UPDATE_HAOLI_REWARD.
        /// </summary>
        public bool IsRewardMode = false;

        /// <summary>
        /// 直刷王集结豪礼                gm   +   126   +   {"id":18}
        /// 每日限购                                                   126118000
        /// </summary>
        public List<uint> DailyGoalIdList = new List<uint>() {17, 18};//1.直刷王集结 2.每日限购

        /// <summary>
        /// 实时更新的推送id
        /// </summary>
        public readonly int UPDATE_INVEST_INFO = 1;
        /// <summary>
        /// Codes passed to DataUpdate. The view reads them through the instance and compares them
        /// with the code it receives.
        /// </summary>
        public readonly int UPDATE_ACTIVITIES_REWARD = 3;
        public readonly int UPDATE_HAOLI_BUY = 5;
        public readonly int UPDATE_HAOLI_REWARD = 6;
        public readonly int UPDATE_PAYTOPLIST = 7;
        

        public bool isFirstOpen = true;

        /// <summary>
        /// Null until SetPayActivityInfo runs. CheckTips and CheckActivityTips treat null as having
        /// no activities.
        /// </summary>
        public List<PCustomDataType.PPayActivityInfo> ActivitiesData { get; private set; }

        /// <summary>
        /// Replaced whole by UpdatePayTopList. The view names pay-rank tabs by their index in this
        /// list.
        /// </summary>
        public List<PCustomDataType.PPayRankActivity> ListPayRank { get; private set; }

        /// <summary>
        /// Merged by id in UpdateInvestInfo. Items in state 1 count toward red dots, and items in
        /// state 2 count as collected.
        /// </summary>
        public List<PCustomDataType.PInvestment> investItems = new List<PCustomDataType.PInvestment>();
        /// <summary>
        /// Set by UpdateHaoliList with each gift's entries sorted by index. The purchase, limit and
        /// reward updates loop over it, so it must be set before they run.
        /// </summary>
        public List<PCustomDataType.PSuperGift> HaoliInfo { get; private set; }

        /// <summary>
        /// Activity id and entry index of the last GetPayActivityReward call.
        /// </summary>
        public uint RewardId { get; private set; }

        public byte RewardIndex { get; private set; }

        /// <summary>
        /// Gift type, id and entry index from the last gift purchase or reward update. The index
        /// changes only when a matching entry is found.
        /// </summary>
        public uint RewardHaoliType { get; private set; }

        public uint RewardHaoliId { get; private set; }

        public byte RewardHaoliIndex { get; private set; }

        //有 page里有可领取内容 的时候，页签上需要有红色脉冲标识
        private bool _Tips = false;
        /// <summary>
        /// Cached flags set by CheckMouthCardTips and CheckHaoliTips and read by ShowTips.
        /// </summary>
        private bool _MouthCardTips = false;
        private bool _HaoliTips = false;

        public override bool ShowTips
        {
            // The plan part is rescanned on every read, while the other three are only as current
            // as their last Check call. Example: no activity, gift or daily-goal flag set, but one
            // plan item in state 1, gives true.
            get { return _Tips || _HaoliTips || HasInvestPlanReward() || _MouthCardTips; }
        }

        public bool HaoLiOpen()
        {
            return HaoliInfo != null && HaoliInfo.Count > 0;
        }

        /// <summary>
        /// 所有投资计划是否全部领取完成
        /// </summary>
        public bool InvestAllGet
        {
            get
            {
                // An empty list counts as not all collected. Otherwise every item must be in state
                // 2: for example, states 2, 2, 1 give false.
                if (investItems.Count <= 0)
                {
                    return false;
                }
                foreach (PCustomDataType.PInvestment pInvestment in investItems)
                {
                    if (pInvestment.state != 2)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// 充值活动，首充计划，豪礼礼包是否全部领取
        /// </summary>
        public bool AllGet
        {
            get
            {
                // True only when there is no activity data, either null or empty, and InvestAllGet
                // holds. Activity entry states are not examined.
                bool hasPayActivity = true;
                if (ActivitiesData != null && ActivitiesData.Count > 0)
                {
                    hasPayActivity = false;
                }

                return hasPayActivity && InvestAllGet;
            }
        }

        /// <summary>
        /// 更新首充计划
        /// </summary>
        /// <param name="isUpdate">true为服务端请求到的数据，false为客户端拼接出来的数据</param>
        public void UpdateInvestInfo(bool isUpdate, List<PCustomDataType.PInvestment> items)
        {
            // Only server data recomputes _Tips, and it does so before the merge. It reads
            // ActivitiesData, not the items merged below.
            if (isUpdate)
            {
                CheckTips();
            }

            foreach (PCustomDataType.PInvestment pInvestment in items)
            {
                // An item whose id is already listed replaces the stored entry; a new id is
                // appended.
                int index = investItems.FindIndex(x => x.id == pInvestment.id);
                if (index < 0)
                {
                    investItems.Add(pInvestment);
                }
                else if (!ReferenceEquals(investItems[index], pInvestment))
                {
                    // If the same object is already stored, it is left alone.
                    investItems[index] = pInvestment;
                }
            }
            
            // Raised even when items is empty. The view refreshes plan red dots on it.
            DataUpdate(UPDATE_INVEST_INFO);
        }

        /// <summary>
        /// 投资计划购买成功,更改购买成功标志
        /// </summary>
        public void UpdateInvestInfoByBuy(ushort id)
        {
            // Every stored item with this id is set to state 2, not just the first. An unknown id
            // changes nothing, but the event is still raised.
            for (int i = 0; i < investItems.Count; i++)
            {
                if (investItems[i].id == id)
                {
                    investItems[i].state = 2;
                }
            }

            DataUpdate(UPDATE_INVEST_INFO);
        }

        /// <summary>
        /// 充值活动列表
        /// </summary>
        public void SetPayActivityInfo(List<PCustomDataType.PPayActivityInfo> activitiesData)
        {
            ActivitiesData = activitiesData;
            CheckTips();
        }

        /// <summary>
        /// 豪礼列表
        /// </summary>
        public void UpdateHaoliList(List<PCustomDataType.PSuperGift> info)
        {
            // info must not be null, because its Count is read at once. Each gift's entries are
            // sorted in place by ascending index, then the gift flag is recomputed.
            HaoliInfo = info;
            for (int i = 0; i < HaoliInfo.Count; i++)
            {
                HaoliInfo[i].data.Sort(SortGift);
            }
            CheckHaoliTips();
        }

        public void UpdatePayTopList(List<PCustomDataType.PPayRankActivity> payRanks)
        {
            ListPayRank = payRanks;
            DataUpdate(UPDATE_PAYTOPLIST);
        }

        /// <summary>
        /// 豪礼购买成功的更新
        /// </summary>
        public void UpdateHaoliInfo(uint id, byte index, byte count, byte state)
        {
            // Finds the gift by id and then its entry by index, and copies the server's count and
            // state onto it. If the id is unknown, only IsRewardMode, the gift flag and the event
            // change.
            for (int i = 0; i < HaoliInfo.Count; i++)
            {
                if (HaoliInfo[i].id == id)
                {
                    RewardHaoliType = HaoliInfo[i].type;
                    RewardHaoliId = HaoliInfo[i].id;
                    for (int j = 0; j < HaoliInfo[i].data.Count; j++)
                    {
                        if (HaoliInfo[i].data[j].index == index)
                        {
                            RewardHaoliIndex = index;
                            HaoliInfo[i].data[j].count = count;
                            HaoliInfo[i].data[j].state = state;
                            break;
                        }
                    }
                    break;
                }
            }

            IsRewardMode = false;
            CheckHaoliTips();
            DataUpdate(UPDATE_HAOLI_REWARD);
        }

        /// <summary>
        /// 豪礼购买前的限购数量和vip等级变化
        /// </summary>
        public void UpdateHaoliLimit(List<PCustomDataType.PSuperGiftLimit> limits)
        {
            // Patches limit and vip without recomputing the gift flag or raising an event.
            for (int i = 0; i < limits.Count; i++)
            {
                UpdateHaoliLimitOne(limits[i]);
            }
        }

        private void UpdateHaoliLimitOne(PCustomDataType.PSuperGiftLimit limit)
        {
            // Matches the gift by id and then the entry by index. A limit for an unknown gift or
            // index is dropped.
            for (int i = 0; i < HaoliInfo.Count; i++)
            {
                if (HaoliInfo[i].id == limit.id)
                {
                    for (int j = 0; j < HaoliInfo[i].data.Count; j++)
                    {
                        if (HaoliInfo[i].data[j].index == limit.index)
                        {
                            HaoliInfo[i].data[j].limit = limit.limit;
                            HaoliInfo[i].data[j].vip = limit.vip;
                            break;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 豪礼领取成功的更新
        /// </summary>
        public void UpdateHaoliReward(uint id, byte index)
        {
            // The matching entry returns to STATE_CAN_BUY. For BUY_TYPE_DIAMAND gifts its count
            // rises by one but never past limit: with limit 3, count 2 becomes 3, and count 3
            // stays 3.
            for (int i = 0; i < HaoliInfo.Count; i++)
            {
                if (HaoliInfo[i].id == id)
                {
                    RewardHaoliType = HaoliInfo[i].type;
                    RewardHaoliId = HaoliInfo[i].id;
                    for (int j = 0; j < HaoliInfo[i].data.Count; j++)
                    {
                        if (HaoliInfo[i].data[j].index == index)
                        {
                            RewardHaoliIndex = index;
                            HaoliInfo[i].data[j].state = STATE_CAN_BUY;
                            if (RewardHaoliType == BUY_TYPE_DIAMAND)
                            {
                                HaoliInfo[i].data[j].count = (byte) Math.Min(HaoliInfo[i].data[j].limit,
                                    HaoliInfo[i].data[j].count + 1);
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            IsRewardMode = true;
            CheckHaoliTips();
            DataUpdate(UPDATE_HAOLI_REWARD);
        }

        /// <summary>
        /// 对豪礼物品根据id进行排序
        /// </summary>
        public int SortGift(PCustomDataType.PSuperGiftData x, PCustomDataType.PSuperGiftData y)
        {
            // Orders by ascending index. List.Sort is not stable, so entries with equal indexes
            // may swap places.
            if (x.index < y.index)
                return -1;
            else if (x.index > y.index)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// 充值活动更新
        /// </summary>
        public void UpdatePayActivityInfo(List<PCustomDataType.PPayActivityUpdate> info)
        {
            // Without a prior SetPayActivityInfo the whole update is dropped and _Tips is not
            // recomputed.
            if (ActivitiesData == null)
            {
                return;
            }

            // Each update finds its activity by id and sets value, then copies each index state
            // onto the entry with the same index. Unknown ids and indexes are ignored.
            foreach (PCustomDataType.PPayActivityUpdate pPayActivityUpdate in info)
            {
                foreach (PCustomDataType.PPayActivityInfo pPayActivityInfo in ActivitiesData)
                {
                    if (pPayActivityInfo.id == pPayActivityUpdate.id)
                    {
                        pPayActivityInfo.value = pPayActivityUpdate.value;

                        foreach (PCustomDataType.PPayIndexState pPayIndexState in pPayActivityUpdate.state)
                        {
                            foreach (PCustomDataType.PPayData pPayData in pPayActivityInfo.data)
                            {
                                if (pPayData.index == pPayIndexState.index)
                                {
                                    // Activities of type DanBiChongZhiChongFu or
                                    // MeiRiDanBiChongZhiChongFu copy times as well as state. Other
                                    // types take only state.
                                    if ((ActivitiesView.ActivitiesType) pPayActivityInfo.type ==
                                        ActivitiesView.ActivitiesType.DanBiChongZhiChongFu ||
                                        (ActivitiesView.ActivitiesType) pPayActivityInfo.type ==
                                        ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu)
                                    {
                                        pPayData.times = pPayIndexState.times;
                                        pPayData.state = pPayIndexState.state;
                                    }
                                    else
                                    {
                                        pPayData.state = pPayIndexState.state;
                                    }
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }
            }

            CheckTips();
        }

        /// <summary>
        /// 领取单个充值活动
        /// </summary>
        public void GetPayActivityReward(uint id, byte index)
        {
            // Records the claimed entry and sets it to state 2, so it no longer counts toward red
            // dots. ActivitiesData must be set, because it is enumerated directly.
            RewardId = id;
            RewardIndex = index;

            foreach (PCustomDataType.PPayActivityInfo pPayActivityInfo in ActivitiesData)
            {
                if (pPayActivityInfo.id == RewardId)
                {
                    foreach (PCustomDataType.PPayData pPayData in pPayActivityInfo.data)
                    {
                        if (pPayData.index == RewardIndex)
                        {
                            pPayData.state = 2;
                            break;
                        }
                    }
                    break;
                }
            }
            CheckTips();

            DataUpdate(UPDATE_ACTIVITIES_REWARD);
        } 

        /// <summary>
        /// 检查充值活动是否有红点
        /// </summary>
        private void CheckTips()
        {
            // Stops at the first entry in state 1 in any activity. Null data leaves the flag
            // false.
            _Tips = false;

            if (ActivitiesData != null)
            {
                foreach (PCustomDataType.PPayActivityInfo pPayActivityInfo in ActivitiesData)
                {
                    foreach (PCustomDataType.PPayData pPayData in pPayActivityInfo.data)
                    {
                        if (pPayData.state == 1)
                        {
                            _Tips = true;
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks every item that shares the plan's config group, not only the item with this id.
        /// Example: if plan A and item B share a group and only B has state 1, the result is true.
        /// </summary>
        public bool HasInvestPlanReward(uint id)
        {
          List<PCustomDataType.PInvestment> investments= getListPlanById(id);
          if (investments != null && investments.Count > 0)
          {
              for (int i = 0; i < investments.Count; i++)
              {
                  if (investments[i].state==1)
                  {
                      return true;
                  }
              }
          }
          return false;
        } 


        /// <summary>
        /// Scans all items across every group. This is the plan part of ShowTips.
        /// </summary>
        public bool HasInvestPlanReward()
        {
          if (investItems != null && investItems.Count > 0)
          {
              for (int i = 0; i < investItems.Count; i++)
              {
                  if (investItems[i].state==1)
                  {
                      return true;
                  }
              }
          }
          return false;
        } 
        
        /// <summary>
        /// Only the activity with this id is examined. An unknown id or null data gives false.
        /// </summary>
        public bool CheckActivityTips(uint id)
        {
            if (ActivitiesData != null)
            {
                foreach (PCustomDataType.PPayActivityInfo pPayActivityInfo in ActivitiesData)
                {
                    if (pPayActivityInfo.id == id)
                    {
                        foreach (PCustomDataType.PPayData pPayData in pPayActivityInfo.data)
                        {
                            if (pPayData.state == 1)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 检查单个豪礼红点状态
        /// </summary>
        public bool CheckHaoliTips(uint id)
        {
            // Per-gift check used for a tab's red dot. The private overload below sets the
            // combined _HaoliTips flag instead.
            if (HaoliInfo != null)
            {
                foreach (PCustomDataType.PSuperGift pSuperGift in HaoliInfo)
                {
                    if (pSuperGift.id == id)
                    {
                        foreach (PCustomDataType.PSuperGiftData palel in pSuperGift.data)
                        {
                            if (palel.state == STATE_CAN_REWARD)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sets _HaoliTips as soon as any entry of any gift is in STATE_CAN_REWARD.
        /// </summary>
        private void CheckHaoliTips()
        {
            _HaoliTips = false;

            if (HaoliInfo != null)
            {
                foreach (PCustomDataType.PSuperGift pSuperGift in HaoliInfo)
                {
                    foreach (PCustomDataType.PSuperGiftData palel in pSuperGift.data)
                    {
                        if (palel.state == STATE_CAN_REWARD)
                        {
                            _HaoliTips = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No method in this class calls it, so _MouthCardTips changes only when some caller runs
        /// it. In TW_CHECK mode id 18 is skipped, and ids are cast to byte for DailyGoalMode.
        /// </summary>
        public void CheckMouthCardTips()
        {
            _MouthCardTips = false;

            foreach (uint id in DailyGoalIdList)
            {
                if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK && id == 18)continue;
                
                PCustomDataType.PDailyGoal pDailyGoal = Singleton<DailyGoalMode>.Instance.GetPDailyGoal((byte)id);

                if (pDailyGoal != null && pDailyGoal.state == 1)
                {
                    _MouthCardTips = true;
                }
            }
        }
        /// <summary>
        /// Returns a new list, never null, holding the items whose config group equals planId's
        /// group. Rows must exist for planId and every item id, because both are dereferenced.
        /// Example: if A and B are in group 2 and C is in group 1, asking for A returns the items
        /// for A and B.
        /// </summary>
        public List<PCustomDataType.PInvestment> getListPlanById(uint planId)
        {
            SysInvestmentVo sysInvestmentVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(planId); 
            List<PCustomDataType.PInvestment> investments = new List<PCustomDataType.PInvestment>();
            if (investItems.Count > 0)
            {
                for (int i = 0; i < investItems.Count; i++)
                {
                    SysInvestmentVo sysInvestment = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(investItems[i].id);
                    if (sysInvestmentVo.group==sysInvestment.group)
                    {
                        investments.Add(investItems[i]); 
                    }
                }
            }
            return investments;

        }
        /// <summary>
        /// 计划是否都已领取
        /// </summary>
        /// <param name="id">计划ID</param>
        public bool HastPlanRewardGetAll(uint id)
        {
            // True only when the group has items and every one of them is in state 2. The first
            // other state returns false, and an empty group also gives false.
            bool getAll = false;
            List<PCustomDataType.PInvestment> investments = getListPlanById(id);
            if (investments != null && investments.Count > 0)
            {
                for (int i = 0; i < investments.Count; i++)
                {
                    if (investments[i].state==2)
                    {
                        getAll = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return getAll;
        }
        /// <summary>
        /// 计划是否过期
        /// </summary>
        /// <param name="id">计划ID</param>
        public bool HastPlanRewardIsOverdue(uint id)
        {
            // Applies only to group 3 plans whose parsed need starts with 3; all other plans give
            // false. An item counts as past when n exceeds need[1], or equals it while state is
            // not 1. Any other item makes the result false. Example: with need[1] at 7, items n 7
            // (state 2) and n 8 give true, and adding n 5 gives false.
            bool isOverdue = false;
            SysInvestmentVo sysInvestmentVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(id);
            int[] needNum = StringUtils.GetArrayStringToInt(sysInvestmentVo.need);
            if (sysInvestmentVo.group == 3 && needNum[0] == 3)
            {
                List<PCustomDataType.PInvestment> investments = getListPlanById(id);
                if (investments != null && investments.Count > 0)
                {
                    for (int i = 0; i < investments.Count; i++)
                    {
                        if ((investments[i].n == needNum[1] && investments[i].state != 1) ||investments[i].n > needNum[1])
                        {
                            isOverdue = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isOverdue;
        }
    }
}
