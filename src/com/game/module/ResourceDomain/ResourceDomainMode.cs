/*
 * Holds client-side resource-domain state. This covers domain names and unlock levels from config,
 * the server's resource list, worker counts, claimed level rewards and pages of help requests.
 * ResourceDomainControl feeds it server messages. Each update method stores the data, recomputes
 * the two flags behind ShowTips and raises a DataUpdate code so views can refresh. UpdateInfo also
 * restarts a one-second timer that counts every resource's restTime down locally and raises
 * UPDATE_TIME on each tick.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.utils;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.ResourceDomain
{
    /// <summary>
    /// One config entry: the domain id, display name and unlock level.
    /// </summary>
    class DomainInfo
    {
        public uint index;
        public uint openLv;
        public string name;
    }
    class ResourceDomainMode : BaseMode<ResourceDomainMode>
    {
        /// <summary>
        /// Codes raised through DataUpdate or DataUpdateWithParam so listeners can tell which data
        /// changed.
        /// </summary>
        public const byte UPDATE_INFO = 0;
        public const byte UPDATE_WORKER = 3;
        public const byte UPDATE_GET_LV_REWARD = 8;
        public const byte UPDATE_TIME = 10;
        public const byte UPDATE_RESOURCE_HELP = 11;

        public override bool ShowTips { get { return LvRewardTips || RewardTips; } }

        public bool LvRewardTips = false;//等级奖励是否可领取

        public bool RewardTips = false;//资源奖励是否可领取

        /// <summary>
        /// Null until the first UpdateInfo; GetPResource, TimeFunc and checkRewardTips iterate it.
        /// </summary>
        public List<PResource> list;

        public List<ushort> getedLvRewardList = new List<ushort>();
        public byte workerNum;
        public byte totalWorkerNum;
        public uint TotalLv;

        public List<DomainInfo> DomainInfoList = new List<DomainInfo>();

        public int SysDomainCount { get { return DomainInfoList.Count; } }

        /// <summary>
        /// Rebuilds the list from config and keeps only the first record for each id.
        /// </summary>
        public void InitConfig()
        {
            List<SysResourceDomainVo> voList =
                BaseDataMgr.instance.GetDataListByType<SysResourceDomainVo>();
            DomainInfoList.Clear();
            foreach (var vo in voList)
            {
                var info = DomainInfoList.Find(i => i.index == vo.id);
                if (info == null)
                {
                    DomainInfoList.Add(new DomainInfo() { index = vo.id, name = vo.name, openLv = vo.start_lvl });
                }
            }
        }

        public DomainInfo GetDomainInfo(uint id)
        {
            return DomainInfoList.Find(i => i.index == id);
        }

        public PResource GetPResource(uint id)
        {
            return list.Find(i => i.resId == id);
        }

        /// <summary>
        /// Example merge: existing ids {1, 2, 3} plus an update for id 2 removes the old 2, appends
        /// the new one, and the sort restores the order {1, 2, 3}.
        /// </summary>
        internal void UpdateInfo(List<PResource> _list, bool isUpdate)
        {
            if (!isUpdate)
            {
                list = _list;
            }
            else
            {
                foreach (PResource resource in _list)
                {
                    var res = list.Find(i => i.resId == resource.resId);
                    if (res != null)
                    {
                        list.Remove(res);
                    }
                }
                list.AddRange(_list);
            }
            // Keeps the list in ascending resId order after both a replace and a merge.
            list.Sort((a, b) => a.resId - b.resId);

            // The largest restTime sets the timer length; TotalLv is the sum of every resource
            // level and drives checkLvRewardTips.
            uint time = 0;
            TotalLv = 0;
            foreach (PResource pResource in list)
            {
                time = Math.Max(pResource.restTime, time);
                TotalLv += pResource.lvl;
            }
            checkRewardTips();
            checkLvRewardTips();
            DataUpdate(UPDATE_INFO);
            if (time > 0)
            {
                // Cancelling by name first leaves only one countdown running. The largest restTime
                // is passed as the iteration count of the one-second timer.
                vp_Timer.CancelAll("TimeFunc");
                vp_Timer.In(1, TimeFunc, (int)time);
            }
        }

        public Dictionary<byte, List<PHelpRes>> ResourceHelpList;
        public byte RHelpNowPage;
        public byte RHelpMaxPage;

        /// <summary>
        /// Pages are cached by page number, so a repeated page overwrites its entry. RHelpNowPage
        /// is not changed here.
        /// </summary>
        public void UpdateResourceHelpInfo(ResourceDomainCanHelpListMsg_90_12 msg)
        {
            if (ResourceHelpList == null)
            {
                ResourceHelpList = new Dictionary<byte, List<PHelpRes>>();
            }
            Debug.Log("9012 page:" + msg.page + " Mpage:" + msg.maxPage + " count:" + msg.list.Count);
            foreach (PHelpRes res in msg.list)
            {
                Debug.Log("roleId:" + res.roleId + " resId:" + res.resId);
            }
            RHelpMaxPage = msg.maxPage;
            ResourceHelpList[msg.page] = msg.list;
            DataUpdate(UPDATE_RESOURCE_HELP);
        }

        /// <summary>
        /// Sets the page explicitly before requesting it; the overload below requests the next page
        /// instead.
        /// </summary>
        public void GetMoreResourceHelpInof(byte newPage)
        {
            RHelpNowPage = newPage;
            Debug.Log("more:"+RHelpNowPage);
            Singleton<ResourceDomainControl>.Instance.Request12(RHelpNowPage);
        }

        public void GetMoreResourceHelpInof()
        {
            // RHelpNowPage is a byte, so incrementing from 255 wraps to 0.
            RHelpNowPage++;
            Debug.Log("more:" + RHelpNowPage);
            Singleton<ResourceDomainControl>.Instance.Request12(RHelpNowPage);
        }

        public void UpdateWorkerInfo(ResourceDomainWorkerInfoMsg_90_2 msg)
        {
            workerNum = msg.workN;
            totalWorkerNum = msg.totalN;
            checkRewardTips();
            DataUpdate(UPDATE_WORKER);
        }


        internal void UpdateGetedLvReward(List<ushort> getedLvRewards)
        {
            getedLvRewardList = getedLvRewards;
            checkLvRewardTips();
            DataUpdate(UPDATE_GET_LV_REWARD);
        }

        /// <summary>
        /// Appends one level rather than replacing the list, and passes that level with the update
        /// so listeners know which reward changed.
        /// </summary>
        internal void UpdateGetedReward2(ushort lvl)
        {
            getedLvRewardList.Add(lvl);
            checkLvRewardTips();
            DataUpdateWithParam(UPDATE_GET_LV_REWARD, lvl);
        }

        public void OnReConnect()
        {
        }

        /// <summary>
        /// arg holds either base, per-level and add values, or a type followed by those three.
        /// Example: arg {5, 10, 2, 3} with lv 4 gives {5, 10 + 2*4 = 18, 3 + star add}. arg {10, 2,
        /// 3} gives {18, 3 + star add}.
        /// </summary>
        public uint[] ParseAward(uint[] arg, ushort lv, byte star)
        {
            SysResourceDomainRefreshVo _resourceDomainRefreshVo =
                BaseDataMgr.instance.GetDataById<SysResourceDomainRefreshVo>(star);
            uint label = 0;
            uint type = arg[0];
            if (arg.Length > 3)
            {
                label = 1;
            }
            uint levelValue = arg[0 + label];
            levelValue = levelValue + arg[1 + label]*lv;
            uint add = arg[2 + label] + _resourceDomainRefreshVo.add;
            if (arg.Length > 3)
            {
                return new uint[] {type, levelValue, add};
            }
            else
            {
                return new uint[] {levelValue, add};
            }
        }

        /// <summary>
        /// Counts each resource down by one second, stopping at zero, and raises UPDATE_TIME on
        /// every tick.
        /// </summary>
        private void TimeFunc()
        {
            foreach (var item in list)
            {
                if (item.restTime > 0)
                {
                    item.restTime--;
                }
            }
            DataUpdate(UPDATE_TIME);
        }

        #region Tips
        /// <summary>
        /// Example: TotalLv 12, rewards at 5, 10 and 15, claimed {5}. The reward at 10 is unclaimed
        /// and at most 12, so the flag turns on.
        /// </summary>
        public void checkLvRewardTips()
        {
            LvRewardTips = false;
            List<SysResourceDomainReward> vos =
                BaseDataMgr.instance.GetDataListByType<SysResourceDomainReward>();
            foreach (SysResourceDomainReward vo in vos)
            {
                if (getedLvRewardList.IndexOf((ushort)vo.unikey) == -1)//未领取
                {
                    if (TotalLv >= vo.unikey)
                    {
                        LvRewardTips = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Any free worker sets the flag at once; otherwise it turns on when any resource has state
        /// 2.
        /// </summary>
        public void checkRewardTips()
        {
            RewardTips = false;
            if (workerNum < totalWorkerNum)//可以开始任务
            {
                RewardTips = true;
                return;
            }
            foreach (var item in list)
            {
                if (item.state == 2)
                {
                    RewardTips = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Stars 2, 3 and 4 get their own colours; every other value, including the default 1,
        /// falls back to Color1_color.
        /// </summary>
        public Color GetColorByStar(uint star = 1)
        {
            switch (star)
            {
                    case 2:
                    return ColorConst.GREEN_COLOR;
                    case 3:
                    return ColorConst.BLUE_COLOR;
                    case 4:
                    return ColorConst.PURPLE_COLOR;
                    default:
                    return ColorConst.Color1_color;
            }
        }
        #endregion
    }
}
