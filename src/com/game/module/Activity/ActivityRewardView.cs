/*
 * Builds a grid of reward rows for an activity tab from one hidden template. The rows come either
 * from the static gift list for type or from server data for limited-time login and return-landing
 * activities. Init must run first: it wires the ItemAsynCreater to the grid and seeds statusList.
 * After that, only the first call among InitItemList, SetLoginLimitTimeData or
 * SetReturnLandingData builds rows, because all three share the isInit guard. Each row is keyed by
 * a byte slot in both statusList and itemDic; OnItemCreateComplete joins the two when a row is
 * made, and the setters update the stored value and the row if it already exists.
 */
using System.Collections.Generic;
using com.game.manager;
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Activity
{
    public class ActivityRewardView : SimpleView
    {
        // The gift list ids of the reward tabs; type holds one of them.
        public enum infoType
        {
            LOGIN_REWARD = com.game.module.Activity.ActivityConstant.LOGIN_REWARD,
            LEVEL_REWARD = com.game.module.Activity.ActivityConstant.LEVEL_REWARD,
            ONLINE_REWARD = com.game.module.Activity.ActivityConstant.ONLINE_REWARD,
            ZHANLI_REWARD = com.game.module.Activity.ActivityConstant.ZHANLI_REWARD,
            BIND_REWARD = com.game.module.Activity.ActivityConstant.BIND_REWARD,
            FbInvite_REWARD = com.game.module.Activity.ActivityConstant.FBINVITE_REWARD,
            RETURN_LANDING_REWARD = com.game.module.Activity.ActivityConstant.RETURN_LANDING
        }
        public int type;
        public ItemAsynCreater itemCreater;
        public GameObject itemTemplete;
        /// <summary>
        /// Holds only rows already created; rows still queued through AddAsyn are absent until
        /// OnItemCreateComplete adds them.
        /// </summary>
        public Dictionary<byte,ActivityItem> itemDic = new Dictionary<byte,ActivityItem>();
        /// <summary>
        /// Status per slot, kept even for rows not yet built so that OnItemCreateComplete can apply
        /// it when the row appears.
        /// </summary>
        public Dictionary<int, StatusReward> statusList = new Dictionary<int, StatusReward>();
        public List<com.game.data.SysGiftVo> giftList;

        /// <summary>
        /// Shared by all three builders, so only the first of them to run adds rows; later calls
        /// return without rebuilding.
        /// </summary>
        private bool isInit = false;

        public ActivityRewardView(){}

        protected override void Init()
        {
            // The template is cloned for each row and hidden so it never shows as a row itself.
            itemTemplete = FindChild("grid/1");
            itemTemplete.SetActive(false);
            var grid = FindChild("grid");
            itemCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(grid);
            itemCreater.interval = 5;
            itemCreater.parent = grid;
            itemCreater.itemTemplete = itemTemplete;
            // type must be set before Init runs, since the gift list is fetched only here.
            giftList = BaseDataMgr.instance.GetGiftListByID(type);

            //初始化奖励状态
            for (var i = 0; i < giftList.Count; i++)
            {
                // Each gift starts at the enum's zero value, and slots match giftList positions.
                statusList.Add(i,0);
            }
        }

        public void InitItemList()
        {
            if (isInit)
            {
                return;
            }
            isInit = true;

            var itemCount = 0;
            for (var i = 0; i < giftList.Count; i++)
            {
                // Claimed gifts get no row, and their index is skipped rather than reused, so slot
                // numbers stay equal to giftList positions.
                if (statusList[i] == StatusReward.hadGet)
                {
                    continue;
                }
                var info = new ItemInfo();
                info.giftVO = giftList[i];
                info.index = (byte)i;
                // Only unclaimed gifts count: with five unclaimed gifts, the first three rows are
                // created right away and the last two are queued through AddAsyn.
                if (++itemCount < 4)
                {
                    itemCreater.Add<ActivityItem>(OnItemCreateComplete, info);
                }
                else
                {
                    itemCreater.AddAsyn<ActivityItem>(OnItemCreateComplete, info);
                }
            }
        }

        private void OnItemCreateComplete(ActivityItem item, object data)
        {
            var info = data as ItemInfo;
            item.restTime = info.restTime;
            item.SetInfo(info);
            item.status = statusList[info.index];
            // Dictionary.Add throws if the slot is already registered, so each slot must be
            // created only once.
            itemDic.Add(info.index, item);
            // Repositions after every row so the grid stays laid out while queued rows keep
            // arriving.
            itemCreater.Reposition();
        }

        public void setItemStatus(int i, StatusReward state)
        {
            // The indexer adds the slot if it is missing, so a status set before the row exists is
            // still picked up when OnItemCreateComplete runs.
            statusList[i] = state;
            if (itemDic.ContainsKey((byte)i))
            {
                itemDic[(byte)i].status = state;
            }
        }

        public void setItemStatus(int i,int type, StatusReward state)
        {
            // Maps a day index to its slot in the two-per-day layout of SetReturnLandingData: day
            // 3 with type 2 gives 3*2+1 = 7, and any other type gives 6.
            i *= 2;
            if (type == 2)
            {
                i += 1;
            }
            statusList[i] = state;
            if (itemDic.ContainsKey((byte)i))
            {
                itemDic[(byte)i].status = state;
            }
        }

        public void setItemResttime(int i, float t)
        {
            
            // Unlike status, rest time is not stored per slot, so a row created after this call
            // keeps the restTime from its ItemInfo.
            if (itemDic.ContainsKey((byte)i))
            {
                itemDic[(byte)i].restTime = t;
            }
        }

        //limitTime活动
        public void SetLoginLimitTimeData(PCustomDataType.PLoginActivity data)
        {
            if (isInit)
            {
                return;
            }
            isInit = true;

            // Drops the zero statuses seeded by Init so only server-reported slots remain.
            statusList.Clear();
            itemDic.Clear();

            var itemCount = 0;
            for (var i = 0; i < data.status.Count; i++)
            {
                var cVO = data.status[i];
                var status = (StatusReward)cVO.state;
                if (status == StatusReward.hadGet)
                {
                    continue;
                }
                var info = new ItemInfo();
                info.giftVO = new com.game.data.SysGiftVo();
                info.type = data.type;
                info.restTime = data.restTime;
                // The gift record is built here: id holds the activity id and type carries the day
                // number.
                info.giftVO.id = (int)data.id;
                info.giftVO.type = cVO.day;
                // The slot uses the server position i even when earlier entries were skipped, so
                // statusList can have gaps.
                info.index = (byte)i;
                info.reward = cVO.reward;
                statusList.Add(i, status);
                if (++itemCount < 4)
                {
                    itemCreater.Add<ActivityItem>(OnItemCreateComplete, info);
                }
                else
                {
                    itemCreater.AddAsyn<ActivityItem>(OnItemCreateComplete, info);
                }
            }
        }

        //回归
        public void SetReturnLandingData(PCustomDataType.PReturnLandingActivity data)
        {
            if (isInit)
            {
                return;
            }
            isInit = true;

            statusList.Clear();
            itemDic.Clear();

            var itemCount = 0;
            for (var i = 0; i < data.list.Count; i++)
            {
                var cVO = data.list[i];
                var landStatus = (StatusReward)cVO.landStatus;
                ItemInfo info = null;
                info = new ItemInfo();
                info.giftVO = new com.game.data.SysGiftVo();
                // Landing rows use type 3 and pay rows use type 4; no entries are skipped here, so
                // every day yields both rows.
                info.type = 3;
                info.restTime = data.leaveTime;
                info.giftVO.id = (int)data.id;
                info.giftVO.type = cVO.day;
                // Slots here follow the running itemCount, not the day index i, because each day
                // produces two entries.
                info.index = (byte)itemCount;
                info.reward = cVO.landingReward;
                statusList.Add(itemCount, landStatus);
                if (info != null)
                {
                    if (++itemCount < 4)
                    {
                        itemCreater.Add<ActivityItem>(OnItemCreateComplete, info);
                    }
                    else
                    {
                        itemCreater.AddAsyn<ActivityItem>(OnItemCreateComplete, info);
                    }
                }
                // The pay row takes the next slot, which is odd because slots start from zero, and
                // that is the slot the three-argument setItemStatus picks for type 2.
                var payStatus = (StatusReward)cVO.payStatus;
                info = new ItemInfo();
                info.giftVO = new com.game.data.SysGiftVo();
                info.type = 4;
                info.restTime = data.leaveTime;
                info.giftVO.id = (int)data.id;
                info.giftVO.type = cVO.day;
                info.index = (byte)itemCount;
                info.reward = cVO.payReward;
                statusList.Add(itemCount, payStatus);
                if (info != null)
                {
                    if (++itemCount < 4)
                    {
                        itemCreater.Add<ActivityItem>(OnItemCreateComplete, info);
                    }
                    else
                    {
                        itemCreater.AddAsyn<ActivityItem>(OnItemCreateComplete, info);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Carries one row's data from a builder to OnItemCreateComplete; index is the slot key shared
    /// by statusList and itemDic.
    /// </summary>
    public class ItemInfo
    {
        public com.game.data.SysGiftVo giftVO;
        public byte index;
        public byte type;
        public float restTime;
        public List<PCustomDataType.PKeyValue> reward;
    }
}
