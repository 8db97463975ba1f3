/*
 * Handles the divination feature's network traffic and client-side state. DivinationControl binds
 * four reply keys to handlers. Each handler parses its message and shows the server error when the
 * code is non-zero. Otherwise it hands the data to the DivinationMode singleton or reopens the
 * view. Its request methods serialize and send the outgoing messages. DivinationMode stores the
 * bonus pool, item list, winner list and log list, works out the open and closed positions from
 * item positions, and notifies listeners through DataUpdateWithParam with one of its three update
 * constants.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Proto;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.Tips;
using com.game;
using com.game.module.effect;
using Com.Game.Module.CommonNewItemsAlert;

namespace Assets.Scripts.com.game.module.Divination
{
    public class DivinationControl : BaseControl<DivinationControl>
    {
        public DivinationControl() { }

        protected override void NetListener()
        {

            // Each key is bound to a handler that parses the message type with the same _79_N
            // suffix as the matching request method below.
            AppNet.main.addCMD("20225", Fun_79_1);
            AppNet.main.addCMD("20226", Fun_79_2);
            AppNet.main.addCMD("20227", Fun_79_3);
            AppNet.main.addCMD("20228", Fun_79_4);
        }

        void Fun_79_4(INetData data)
        {
            DivineResetMsg_79_4 msg = new DivineResetMsg_79_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
            else
            {
                // On a successful reset an open view is closed and reopened so it is rebuilt. If
                // the view is not open, nothing else happens here.
                if (Singleton<DivinationView>.Instance.IsOpened)
                {
                    Singleton<DivinationView>.Instance.CloseView();
                    Singleton<DivinationView>.Instance.OpenView();
                }
               
            }
        }

        
        void Fun_79_3(INetData data)
        {
            DivineRefreshMsg_79_3 msg = new DivineRefreshMsg_79_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
            else
            {
                Singleton<DivinationMode>.Instance.onFlash(msg.itemList);
            }
        }

      


        void Fun_79_1(INetData data)
        {
            DivineInfoMsg_79_1 msg = new DivineInfoMsg_79_1();
            msg.read(data.GetMemoryStream());
            // Unlike the other handlers, no error code is checked here, and the whole message goes
            // to the mode.
            Singleton<DivinationMode>.Instance.getDivinationInfo(msg);
        }

      

        void Fun_79_2(INetData data)
        {
            DivineDivineMsg_79_2 msg = new DivineDivineMsg_79_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0) ErrorCodeManager.ShowError(msg.code);
            else
            {
                Singleton<DivinationMode>.Instance.getDivinationReward(msg);
                // Only the first grand-reward entry is shown in the new-items alert. DiggerControl
                // both receives the created effect and has its destroyEffect scheduled four
                // seconds later.
                if (msg.grandReward.Count > 0)
                {
                    Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(msg.grandReward[0].key,msg.grandReward[0].val);
                    Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                    EffectMgr.Instance.CreateUIEffect("30014", UnityEngine.Vector3.zero, null, true,
                        new Effect.EffectCreateCallback(Singleton<WaBao.DiggerControl>.Instance.EffectCreatedCallback), false, false, false, false);
                    vp_Timer.In(4f,Singleton<WaBao.DiggerControl>.Instance.destroyEffect);
                }
            }
        }

        //23:16:39 39327|[20224][79][1](0005)冥想信息

        public void request_79_1()
        {
            // Each request writes its payload into a fresh stream and sends it with module 79 and
            // its sub-command number.
            MemoryStream stream = new MemoryStream();
            Module_79.write_79_1(stream);
            AppNet.gameNet.send(stream, 79, 1);
        }

        //23:16:39 39327|[20224][79][2](0005)冥想 //byte(位置pos)见冥想位置表
        public void request_79_2(byte pos)
        {
            MemoryStream stream = new MemoryStream();
            Module_79.write_79_2(stream, pos);
            AppNet.gameNet.send(stream, 79, 2);
        }

        public void request_79_3()
        {
            MemoryStream stream = new MemoryStream();
            Module_79.write_79_3(stream);
            AppNet.gameNet.send(stream, 79, 3);
        }

        public void request_79_4()
        {
            MemoryStream stream = new MemoryStream();
            Module_79.write_79_4(stream);
            AppNet.gameNet.send(stream, 79, 4);
        }
    }

    public class DivinationMode : BaseMode<DivinationMode>
    {
        public const int UPDATE_INFO = 1;
        public const int UPDATE_DIVINATION = 2;
        public const int UPDATE_FLASH = 3;

        public uint bonous_pool = 0;
        public List<PCustomDataType.PDivineItem> list_items = new List<PCustomDataType.PDivineItem>();

        /// <summary>
        /// 大奖
        /// </summary>
        public List<PCustomDataType.PDivineLog> list_lastWinner = new List<PCustomDataType.PDivineLog>();

        /// <summary>
        /// 冥想记录
        /// </summary>
        public List<PCustomDataType.PDivineLog> list_log = new List<PCustomDataType.PDivineLog>();
        /// <summary>
        /// Counts items with a non-zero position, and only updateOpenCountAndPos recomputes it. Two
        /// items at the same position count twice.
        /// </summary>
        public int hadDrawCount = 0;

        //可以冥想的位置
        public List<byte> list_openPos = new List<byte>();
        public List<byte> list_closePos = new List<byte>();

        //已经中过大奖
        public bool isMy_grandReward = false;

        public override bool ShowTips
        {
            // True while fewer than two items have a position (0 or 1 draws). It becomes false at
            // 2.
            get { return hadDrawCount < 2; }
        }

        public void getDivinationInfo(DivineInfoMsg_79_1 msg)
        {
            this.bonous_pool = msg.bonousPool;
            // The message's lists are stored by reference and replace the previous ones.
            this.list_items = msg.itemList;
            this.list_lastWinner = msg.lastWinner;
            this.list_log = msg.logList;

            // Positions and draw count are derived before listeners are notified, so UPDATE_INFO
            // handlers see matching values.
            updateOpenCountAndPos();

            
            DataUpdateWithParam(UPDATE_INFO,null);
        }

        public void onFlash(List<PCustomDataType.PDivineItem> itemList)
        {
            // list_openPos, list_closePos and hadDrawCount are not recomputed here. They keep the
            // values from the last info message.
            this.list_items = itemList;
            DataUpdateWithParam(UPDATE_FLASH, itemList);
        }

      

        public void getDivinationReward(DivineDivineMsg_79_2 msg)
        {

            if (msg.grandReward.Count > 0)
            {
                isMy_grandReward = true;
            }
            else
            {
                isMy_grandReward = false;
            }

            // Requires reward to hold at least one entry, and only the first is passed to
            // listeners. isMy_grandReward is overwritten by each result.
            DataUpdateWithParam(UPDATE_DIVINATION, msg.reward[0]);
        }



        private void updateOpenCountAndPos()
        {
            list_openPos.Clear();
            // Closed positions start as all twelve, and each occupied position is removed.
            // Example: items at positions 3, 0 and 7 give open {3, 7}, ten closed positions and
            // hadDrawCount 2, because position 0 counts as not drawn.
            list_closePos = new List<byte>() { 1, 2, 3, 4, 5, 6, 7,8, 9, 10, 11, 12 };
            int tempCount = 0;
            foreach (var item in list_items)
            {
                if (item.pos > 0)
                {
                    tempCount++;
                    if (!list_openPos.Contains(item.pos))
                    {
                        list_openPos.Add(item.pos);
                    }
                    list_closePos.Remove(item.pos);
                }

            }
            this.hadDrawCount = tempCount;
        }


        public List<PCustomDataType.PDivineItem> GetShowlistItems()
        {
            // Builds a shuffled copy by inserting each item at a random index from 0 to the
            // current count. list_items is left unchanged, and a new Random is created on each
            // call.
            System.Random random = new System.Random();
            List<PCustomDataType.PDivineItem> showlistItems = new List<PCustomDataType.PDivineItem>();
            for (int i = list_items.Count - 1; i >= 0; i--)
            {
                showlistItems.Insert(random.Next(showlistItems.Count + 1), list_items[i]);
            }
            return showlistItems;
        }
    }
}
