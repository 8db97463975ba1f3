/*
 * Holds the flower feature's client state and broadcasts its changes. Each Update method stores a
 * server message's data and raises a numbered update code, which views subscribed to dataUpdated
 * switch on. Flower log pages are cached per log type, and each new page of a type is appended to
 * what was stored before until ClearDictFlowerLog empties the cache. Lookups of a flower's item
 * record, charm value and price go through a static type-to-item-id table filled by the static
 * constructor.
 */
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.module.test;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.data;

namespace Assets.Scripts.com.game.module.Flower
{
    class FlowerMode : BaseMode<FlowerMode>
    {
        /// <summary>
        /// Codes 1 to 11 pair one-to-one with the Update and success methods below; views compare
        /// the code they receive against these fields.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_7 = 7;
        public readonly int UPDATE_CODE_8 = 8;
        public readonly int UPDATE_CODE_9 = 9;
        public readonly int UPDATE_CODE_10 = 10;
        public readonly int UPDATE_CODE_11 = 11;
        public List<FlowerEffectMsg_52_9> FlowerEffectList = new List<FlowerEffectMsg_52_9>();
        public byte logType = 1;
        public bool isShowLogRed = false;
        public byte totalPage;
        public List<PFlowerLog> listFlowerLog;
        /// <summary>
        /// The current log page starts at 1; the log view sets it back to 1 on a tab switch and
        /// advances it when paging.
        /// </summary>
        public byte page = 1;
        Dictionary<byte, List<PFlowerLog>> dictFlowerLog = new Dictionary<byte, List<PFlowerLog>>();

        public static Dictionary<FlowerType, uint> FlowerDic; //按钮对应的物品id
        public override bool ShowTips
        {
            get { return base.ShowTips; }
            set { base.ShowTips = value; }
        }

        public bool ShowMainViewTips
        {
            // True whenever there is at least one unread flower message.
            get { return UnReadFlowerMsgCount != 0; }
        }

        public uint MyFlowerCount { get; private set; }

        public ulong MyCharm { get; private set; }

        public uint UnReadFlowerMsgCount { get; private set; }

        public FlowerRoleFlowerInfoMsg_52_4 TargetFlowerInfo { get; private set; }

        public FlowerReadMsg_52_6 ReceiveFlowerMsg { get; private set; }

        public FlowerSelfHistoryMsg_52_7 SelfFlowerHistory { get; private set; }

        public FlowerGlobalHistoryMsg_52_8 GlobalFlowerHistory { get; private set; }
        

        public void UpdateMyFlower(FlowerRecvCountMsg_52_1 data)
        {
            this.MyFlowerCount = data.count;
            this.DataUpdate(UPDATE_CODE_1);
        }

        public void UpdateMyCharm(FlowerCharmMsg_52_2 data)
        {
            this.MyCharm = data.charm;
            this.DataUpdate(UPDATE_CODE_2);
        }

        public void FlowerPresentSuccsed()
        {
            this.DataUpdate(UPDATE_CODE_3);
        }

        public void UpdateTargetFlowerInfo(FlowerRoleFlowerInfoMsg_52_4 data)
        {
            this.TargetFlowerInfo = data;
            this.DataUpdate(UPDATE_CODE_4);
        }

        public void UpdateUnReadFlowerMsgCount(FlowerRecvMsgNumMsg_52_5 data)
        {
            this.UnReadFlowerMsgCount = data.num;
            this.DataUpdate(UPDATE_CODE_5);
        }

        public void UpdateReceiveFlowerInfo(FlowerReadMsg_52_6 data)
        {
            this.ReceiveFlowerMsg = data;
            this.DataUpdate(UPDATE_CODE_6);
        }

        public void UpdateSelfHistory(FlowerSelfHistoryMsg_52_7 data)
        {
            this.SelfFlowerHistory = data;
            this.DataUpdate(UPDATE_CODE_7);
        }

        public void UpdateGlobalHistory(FlowerGlobalHistoryMsg_52_8 data)
        {
            this.GlobalFlowerHistory = data;
            this.DataUpdate(UPDATE_CODE_8);
        }

        public void UpdateFlowerEffectData(FlowerEffectMsg_52_9 msg)
        {
            if (FlowerEffectList == null)
                FlowerEffectList = new List<FlowerEffectMsg_52_9>();

            FlowerEffectList.Add(msg);
            // Keeps only the 15 most recent effect messages; adding a 16th drops the oldest at
            // index 0.
            if (FlowerEffectList.Count > 15)
                FlowerEffectList.RemoveAt(0);

            DataUpdate(UPDATE_CODE_9);
        }

        public void CatchFlowerSuccsed()
        {
            this.DataUpdate(UPDATE_CODE_10);
        }

        public int getFlowerCharmValue(uint flowerId, bool isTarget = true)
        {
            if (isTarget)
            {
                // Charm is read by parsing the item's "other" field as an integer; a non-numeric
                // value makes int.Parse throw.
                int FlowerCharmVal = int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId).other);

                return FlowerCharmVal;

            }
            else
            {
                // The sender's own share is half the target's, by integer division, so a value of
                // 9 gives 4.
                return int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId).other) / 2;
            }
        }
        public SysItemVo getSysFlowerByType(FlowerType type)
        {
            return BaseDataMgr.instance.GetDataById<SysItemVo>(FlowerDic[type]);
        }
        public uint getFlowerPrice(FlowerType type)
        {
            // This price is shown in FlowerView's buy prompt; type four and any unlisted type
            // share type three's 999.
            switch (type)
            {
                case FlowerType.one: return 9;
                case FlowerType.two: return 99;
                case FlowerType.three: return 999;
                default: return 999;
            }
        }



        //显示log列表
        public void GetFlowerLogList(FlowerFlowerLogMsg_52_11 msg)
        {
            // The latest page, the total page count and the type are kept; totalPage bounds the
            // log view's paging.
            listFlowerLog = msg.list;
            totalPage = msg.totalPage;
            logType = msg.type;
            // The first page of a type stores the message's own list object, and later pages of
            // that type are appended to it, so the stored list grows page by page.
            if (dictFlowerLog.ContainsKey(msg.type) == false)
                dictFlowerLog.Add(msg.type, msg.list);
            else
            {
                foreach (PFlowerLog item in msg.list)
                {
                    dictFlowerLog[msg.type].Add(item);
                }
            }
            DataUpdate(UPDATE_CODE_11);
        }
        public List<PFlowerLog> GetFlowerLogList()
        {
            // Returns the accumulated list for the current logType; the dictionary indexer throws
            // KeyNotFoundException if no page of that type has been stored since the last clear.
            return dictFlowerLog[logType];
        }

        public void ClearDictFlowerLog()
        {
            dictFlowerLog.Clear();
        }

        static FlowerMode()
        {
            // The table is filled only for types one, two and three; FlowerView's bottom panels
            // and send prompt read it by type.
            Dictionary<FlowerType, uint> dict = new Dictionary<FlowerType, uint>();
            dict.Add(FlowerType.one, 100060);
            dict.Add(FlowerType.two, 100061);
            dict.Add(FlowerType.three, 100062);
            FlowerDic = dict;
        }



    }
}
