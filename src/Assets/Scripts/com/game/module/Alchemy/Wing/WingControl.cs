/*
 * Sends the module 51 wing requests to the game server and handles their replies, linking the
 * network layer to WingMode, MeVo and the wing views. NetListener binds each reply command to a
 * Fun_51_n handler and then loads WingMode's config. Most handlers read the reply, show the server
 * error and stop when code is non-zero. Otherwise they write the result into WingMode, MeVo or a
 * view and broadcast a WingMode update code. The level-up, awakening and equipping replies rely on
 * values that the matching request stored just before sending, so a request must run before its
 * reply is handled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.module.Guide;
using Proto;
using PCustomDataType;

using com.game;
using com.net;
using com.game.data;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Waiting;
using com.game.utils;
using com.net.interfaces;
using com.u3d.bases.consts;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingControl : BaseControl<WingControl>
    {
        /// <summary>
        /// Wing level captured by request4. It is -1 until the first request, and Fun_51_4's oldLv
        /// &gt; 0 check treats that as no capture.
        /// </summary>
        private int oldLv = -1;

        /// <summary>
        /// Wing id and awaken level captured by request6 for Fun_51_6's star animation. Both are -1
        /// until a request finds an owned wing.
        /// </summary>
        private int oldAwakenId = -1;
        private int oldAwakenLv = -1;

        /// <summary>
        /// Wing asked to be worn (51.5), the player's own once the server accepts it.
        /// </summary>
        private uint wornId;

        protected override void NetListener()
        {
            AppNet.main.addCMD("13057", Fun_51_1);
            AppNet.main.addCMD("13058", Fun_51_2);
            AppNet.main.addCMD("13059", Fun_51_3);
            AppNet.main.addCMD("13060", Fun_51_4);
            AppNet.main.addCMD("13061", Fun_51_5);
            AppNet.main.addCMD("13062", Fun_51_6);
            AppNet.main.addCMD("13063", Fun_51_7);
            AppNet.main.addCMD("13064", Fun_51_8);
            AppNet.main.addCMD("13065", Fun_51_9);
            AppNet.main.addCMD("13066", Fun_51_10);

            // WingMode's config is loaded as part of listener setup, so it runs whenever
            // NetListener does.
            WingMode.Instance.InitConfig();
        }

        #region 51_1 悟装孔解锁
        //51 1 悟装孔解锁
        public void request1(uint id)
        {
            MemoryStream stream = new MemoryStream();
            // The id is narrowed to a byte, so only values 0 to 255 reach the server unchanged.
            Module_51.write_51_1(stream, (byte)id);
            AppNet.gameNet.send(stream, 51, 1);
        }

        //51 1 
        private void Fun_51_1(INetData data)
        {
            WingGetMsg_51_1 msg = new WingGetMsg_51_1();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("WingControl_100"));
        }
        #endregion

        #region 51_2 请求悟装信息
        public void request2()
        {
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_2(stream);
            AppNet.gameNet.send(stream, 51, 2);
        }

        private void Fun_51_2(INetData data)
        {
            WingInfoMsg_51_2 msg = new WingInfoMsg_51_2();
            msg.read(data.GetMemoryStream());

            // The full info reply replaces WingMode's wing data and hands its congeal part
            // straight to WingAcongealView for display. Fun_51_10 re-requests this reply after an
            // evolve.
            WingMode.Instance.updateWingInfo(msg);
            WingAcongealView.Instance.congealInfo = msg.congeal;
            WingAcongealView.Instance.showWingCongeal();
        }
        #endregion

        #region 51_3 喂食悟装
        public void request3(bool isAutoBuy, byte times = 1)
        {
            MemoryStream stream = new MemoryStream();
            // times defaults to 1 when the caller omits it.
            Module_51.write_51_3(stream, isAutoBuy, times);
            AppNet.gameNet.send(stream, 51, 3);
        }

        /// <summary>
        /// Sends 51_9 for the given id, and Fun_51_9 handles the reply.
        /// </summary>
        public void request9(uint id, bool isAutoBuy) {
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_9(stream, id, isAutoBuy);
            AppNet.gameNet.send(stream, 51, 9);
        }

        /// <summary>
        /// Sends 51_10, and Fun_51_10 handles the reply, which also re-requests the full info.
        /// </summary>
        public void request10(uint id) {
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_10(stream, id);
            AppNet.gameNet.send(stream, 51, 10);
        }

        private void Fun_51_3(INetData data)
        {
            // The waiting view is closed before the code check, so it also goes away on failure.
            WaitingView.Instance.CloseView();
            WingFeedMsg_51_3 msg = new WingFeedMsg_51_3();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The feed result is kept in list_TrainValue until request8 saves it, and Fun_51_8
            // then applies it.
            WingMode.Instance.list_TrainValue = msg.growDelta;
            WingMode.Instance.DataUpdate(WingMode.Instance.UPDATE_CODE_3);
        }

        #endregion

        #region 51_4 升级悟装
        public void request4()
        {
            // The level is captured before sending so Fun_51_4 can compare it with the level held
            // after the reply.
            oldLv = WingMode.Instance.wingInfo.level;
            WingUpAlert.Instance.setViweData(oldLv);
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_4(stream);
            AppNet.gameNet.send(stream, 51, 4);
        }

        private void Fun_51_4(INetData data)
        {
            WingUpMsg_51_4 msg = new WingUpMsg_51_4();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            int newVal = WingMode.Instance.wingInfo.level;
           
            // Needs at least one level gained and a real capture. For example, 19 to 20 lands on a
            // multiple of 20, so WingUpAlert opens and UPDATE_CODE_9 is broadcast, while 5 to 6
            // goes to WingAdvancedView.showLvUp(5, 6).
            if (newVal - oldLv >= 1 && oldLv > 0)
            {
                if (newVal % 20 == 0)
                {
                    WingUpAlert.Instance.OpenView();
                    WingMode.Instance.DataUpdate(WingMode.Instance.UPDATE_CODE_9);
                }
                else
                {
                    WingAdvancedView.Instance.showLvUp(oldLv, newVal);
                }
            }
        }


        #endregion

        #region 51_5 装备悟装

        public void request5(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_5(stream, id);
            wornId = id;
            AppNet.gameNet.send(stream, 51, 5);
        }

        private void Fun_51_5(INetData data)
        {
            WingOnMsg_51_5 msg = new WingOnMsg_51_5();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Only now does the requested id become MeVo's worn wing, and on an error code it
            // stays unchanged.
            MeVo.instance.WingId = wornId;
            WingMode.Instance.wingEquipedSuccsed();

            MessageManager.Show(LanguageManager.GetWord("WingControl_200"));
        }
        #endregion

        #region 51_6 悟装觉醒
        public void request6(uint id, bool isAutoBuy)
        {
            // The captured wing is WingView's selection, not the id argument, and its level is the
            // owned entry's val narrowed to a byte. If that wing is not owned, the previous
            // capture is kept.
            uint wingId = WingView.Instance.curSeclectGoodsId;
            PKeyValue pv = WingMode.Instance.FindOwnWing(wingId);
            if (pv != null)
            {
                oldAwakenId = (int)wingId;
                oldAwakenLv = (byte)pv.val;
            }
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_6(stream, id, isAutoBuy);
            AppNet.gameNet.send(stream, 51, 6);
        }

        private void Fun_51_6(INetData data)
        {
            WingAwakeMsg_51_6 msg = new WingAwakeMsg_51_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            WingMode.Instance.updateWingBless(msg.id, msg.awakeBless);

            // isUp means the star rose, so the tween starts from the wing and level captured
            // before the request. Otherwise only a message is shown.
            if (msg.isUp)
            {
                WingAwakenView.Instance.playStarTween((uint)oldAwakenId, (byte)oldAwakenLv);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("WingControl_400"));
            }

        }
        #endregion

        #region 51_7 领取新悟装
        public void Fun_51_7(INetData data = null)
        {
            WingPresentWingStateMsg_51_7 msg = new WingPresentWingStateMsg_51_7();
            msg.read(data.GetMemoryStream());
            Dictionary<UInt32, UInt32> states = new Dictionary<UInt32, UInt32>();
            // Later entries with the same key overwrite earlier ones.
            foreach (PKeyValue pv in msg.list)
            {
                states[pv.key] = pv.val;
            }

            WingMode.Instance.DataUpdate(WingMode.Instance.UPDATE_CODE_7);
        }
        #endregion

        #region 51_8 保存悟装培育变化属性，

        public void request8()
        {
            MemoryStream stream = new MemoryStream();
            Module_51.write_51_8(stream);
            AppNet.gameNet.send(stream, 51, 8);
        }

        public void Fun_51_9(INetData data = null) {
            WingCongealMsg_51_9 msg = new WingCongealMsg_51_9();
            msg.read(data.GetMemoryStream());

            // Congeal data is stored in WingMode and List_Congeal, and the congeal view is redrawn
            // only while its isUpdateInfo flag is set.
            WingMode.Instance.UpdateWingCongeal(msg);
            WingMode.Instance.List_Congeal = msg.attrList;
            if (WingAcongealView.Instance.isUpdateInfo){
                WingAcongealView.Instance.showWingCongeal(msg);
            }
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
        public void Fun_51_10(INetData data = null)
        {
            WingEvolveMsg_51_10 msg = new WingEvolveMsg_51_10();
            msg.read(data.GetMemoryStream());
            WingMode.Instance.UpdateWingUpInfo(msg);

            // Re-fetches the full wing info, whose reply in Fun_51_2 updates WingMode and
            // WingAcongealView again.
            request2();

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            WingAcongealView.Instance.showWingCongeal();
        }
        public void Fun_51_8(INetData data = null)
        {
            WingSaveGrowDeltaMsg_51_8 msg = new WingSaveGrowDeltaMsg_51_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Applies the saved deltas to growAdd index by index: key 0 adds val and any other key
            // subtracts it. For example, growAdd[0] = 10 with {key 0, val 3} gives 13, and with
            // {key 1, val 3} gives 7. The delta list must hold at least growAdd.Count entries.
            int growCount = WingMode.Instance.wingInfo.growAdd.Count;
            List<PKeyValue> list_TrainValue = WingMode.Instance.list_TrainValue;
            // Falls back to the deltas in wingInfo when no feed reply has filled list_TrainValue.
            if (list_TrainValue.Count <= 0)
                list_TrainValue = WingMode.Instance.wingInfo.growDelta;
            for (int i = 0; i < growCount; i++)
            {
                if (list_TrainValue[i].key == 0)
                {
                    WingMode.Instance.wingInfo.growAdd[i] += list_TrainValue[i].val;
                }
                else
                {
                    WingMode.Instance.wingInfo.growAdd[i] -= list_TrainValue[i].val;
                }
            }
            WingMode.Instance.DataUpdate(WingMode.Instance.UPDATE_CODE_8);
        }

        #endregion
    }
}
