/*
 * Client side of network module 110 for cards: each request method writes its payload through
 * Module_110 and sends it under module 110 and one sub number. Each Fun_110_N handler reads the
 * matching reply message. Replies that carry a code show the error and stop when the code is
 * nonzero; otherwise they pass the result to the CardMode singleton, which holds the card state
 * and notifies the views. The reply handlers are bound to the network by the base class through
 * NetListener.
 */
using Assets.Scripts.com.game.module.Tips;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.net.interfaces;
using com.game;
using Proto;

using PKeyValue = PCustomDataType.PKeyValue;
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.module.Task;

namespace Com.Game.Module.Card
{
    public class CardControl : BaseControl<CardControl>
    {
        public CardControl()
            : base()
        {
         
        }

        /// <summary>
        /// Binds one reply handler for each of the fifteen sub numbers. A reply arriving under a
        /// string that is not listed here reaches none of these handlers.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("28161", Fun_110_1);
            AppNet.main.addCMD("28162", Fun_110_2);
            AppNet.main.addCMD("28163", Fun_110_3);
            AppNet.main.addCMD("28164", Fun_110_4);
            AppNet.main.addCMD("28165", Fun_110_5);
            AppNet.main.addCMD("28166", Fun_110_6);
            AppNet.main.addCMD("28167", Fun_110_7);
            AppNet.main.addCMD("28168", Fun_110_8);
            AppNet.main.addCMD("28169", Fun_110_9);
            AppNet.main.addCMD("28170", Fun_110_10);
            AppNet.main.addCMD("28171", Fun_110_11);
            AppNet.main.addCMD("28172", Fun_110_12);
            AppNet.main.addCMD("28173", Fun_110_13);
            AppNet.main.addCMD("28174", Fun_110_14);
            AppNet.main.addCMD("28175", Fun_110_15);
        }

        #region 一键升级
        /// <summary>
        /// The in-group one-key upgrade, sub 15, sends the group, the target card and the material
        /// list. The bag overload below sends only the list, under sub 14.
        /// </summary>
        public void requestRefineOneKey(byte group,uint card,List<PKeyValue> list)
        {
            MemoryStream m = new MemoryStream();
            Module_110.write_110_15(m,group,card, list);
            AppNet.gameNet.send(m, 110, 15);
        }
        private void Fun_110_15(INetData data)
        {
            CardOneKeyUpgradeInGroupMsg_110_15 msg = new CardOneKeyUpgradeInGroupMsg_110_15();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The whole reply message goes to CardMode, the same method the single in-group
            // upgrade uses.
            Singleton<CardMode>.Instance.onRefineGroupItem(msg);
        }

        public void requestRefineOneKey(List<PKeyValue> list)
        {
            MemoryStream m = new MemoryStream();
            Module_110.write_110_14(m, list);
            AppNet.gameNet.send(m, 110, 14);
        }

      


        private void Fun_110_14(INetData data)
        {   
            CardOneKeyUpgradeInBagMsg_110_14 msg = new CardOneKeyUpgradeInBagMsg_110_14();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The bag reply carries no card id that is read here, so CardMode's selectTarget,
            // which must still hold the card chosen before the request, is passed instead.
            Singleton<CardMode>.Instance.onRefineBagItem(Singleton<CardMode>.Instance.selectTarget);
        }
        #endregion

        #region 升级
        /// <summary>
        /// 组，升级id
        /// </summary>
        /// <param name="group"></param>
        /// <param name="id"></param>
        public void requestRefine(byte group,uint id,uint num=1)
        {
            MemoryStream m = new MemoryStream();
            // Group 0 means a bag card: sub 11 sends the id and num. Any other group uses sub 10
            // with the group and id, and num is not sent.
            if (group!=0)
            {
                Module_110.write_110_10(m, group, id);
                AppNet.gameNet.send(m, 110, 10);
            }
            else
            {
                Module_110.write_110_11(m, id, num);
                AppNet.gameNet.send(m, 110, 11);
            }
        }

        private void Fun_110_10(INetData data)
        {
            CardUpgradeInGroupMsg_110_10 msg = new CardUpgradeInGroupMsg_110_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CardMode>.Instance.onRefineGroupItem(msg);
        }

        private void Fun_110_11(INetData data)
        {
            CardUpgradeInBagMsg_110_11 msg = new CardUpgradeInBagMsg_110_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Unlike the in-group reply, the bag reply passes only the new card id it carries.
            Singleton<CardMode>.Instance.onRefineBagItem(msg.newCardId);
        }
        #endregion
        /// <summary>
        /// 使用or 取消
        /// </summary>
        /// <param name="group"></param>
        /// <param name="use"></param>
        public void requestGroupUse(byte group,bool use)
        {
            MemoryStream m = new MemoryStream();
            // true sends use under sub 6 and false sends cancel under sub 7. Each reply passes
            // back the group id that the server returns.
            if (use)
            {
                Module_110.write_110_6(m, group);
                AppNet.gameNet.send(m, 110, 6);
            }
            else
            {
                Module_110.write_110_7(m, group);
                AppNet.gameNet.send(m, 110, 7);
            }
        }

        private void Fun_110_6(INetData data)
        {
            CardUseGroupMsg_110_6 msg = new CardUseGroupMsg_110_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CardMode>.Instance.onUseGroup(msg.groupId);
        }

        private void Fun_110_7(INetData data)
        {
            CardUnuseGroupMsg_110_7 msg = new CardUnuseGroupMsg_110_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CardMode>.Instance.onCancelGroup(msg.groupId);
        }

        public void requestGroupInfo()
        {
            MemoryStream m = new MemoryStream();
            Module_110.write_110_5(m);
            AppNet.gameNet.send(m, 110, 5);
        }

        /// <summary>
        /// The group info reply has no code check and is always stored, which is what
        /// CardComposePanel waits for before drawing its rows.
        /// </summary>
        private void Fun_110_5(INetData data)
        {
            CardGroupInfoMsg_110_5 msg = new CardGroupInfoMsg_110_5();
            msg.read(data.GetMemoryStream());
            Singleton<CardMode>.Instance.updateGroupInfo(msg);
        }

        public void requestReset()
        {
            MemoryStream m = new MemoryStream();
            Module_110.write_110_4(m);
            AppNet.gameNet.send(m, 110, 4);
        }

        /// <summary>
        /// On success the reset reply forwards nothing to CardMode; only failures are shown.
        /// </summary>
        private void Fun_110_4(INetData data)
        {
            CardResetMsg_110_4 msg = new CardResetMsg_110_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        public void requestPreview()
        {
            MemoryStream m = new MemoryStream();
            Module_110.write_110_2(m);
            AppNet.gameNet.send(m, 110, 2);
        }

        private void Fun_110_2(INetData data)
        {
            CardViewMsg_110_2 msg = new CardViewMsg_110_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CardMode>.Instance.onPreView();
        }

        public void requestDraw(byte pos)
        {
            MemoryStream m = new MemoryStream();
            Module_110.write_110_3(m,pos);
            AppNet.gameNet.send(m, 110, 3);
        }
        private void Fun_110_3(INetData data)
        {
            CardDrawMsg_110_3 msg = new CardDrawMsg_110_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the update list from the draw reply is passed on; the rest of the message is
            // dropped here.
            Singleton<CardMode>.Instance.onDraw(msg.updateList);
        }

        public void requestDiscover()
        {
            MemoryStream m = new MemoryStream();
            Module_110.write_110_13(m);
            AppNet.gameNet.send(m, 110, 13);
        }
        private void Fun_110_13(INetData data)
        {
            CardExploreMsg_110_13 msg = new CardExploreMsg_110_13();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CardMode>.Instance.onExplorer();
        }

        #region 普通网络请求
        //发送1找卡师傅的信息
        public void requestCardInfo()
        {
            MemoryStream m = new MemoryStream();
            Module_110.write_110_1(m);
            AppNet.gameNet.send(m, 110, 1);
        }

        //收到1找卡师傅的信息
        private void Fun_110_1(INetData data)
        {
            CardInfoMsg_110_1 msg = new CardInfoMsg_110_1();
            msg.read(data.GetMemoryStream());
            // The card info reply is stored without any code check.
            Singleton<CardMode>.Instance.updateCardInfo(msg);
        }

        /// <summary>
        /// Each entry names one goods id, and the forge panel always sends a count of 1.
        /// </summary>
        public void requestForge(List<PCustomDataType.PKeyValue>goodsList)
        {
            MemoryStream m = new MemoryStream();
            Module_110.write_110_12(m, goodsList);
            AppNet.gameNet.send(m, 110, 12);
        }

        private void Fun_110_12(INetData data)
        {
            CardSmeltMsg_110_12 msg = new CardSmeltMsg_110_12();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CardMode>.Instance.onForge();
        }

        public void requestTakeOff(byte group,uint cardId)
        {
            MemoryStream m = new MemoryStream();
            Module_110.write_110_9(m, group, cardId);
            AppNet.gameNet.send(m, 110, 9);
        }

        private void Fun_110_9(INetData data)
        {
            CardTakeOffCardMsg_110_9 msg = new CardTakeOffCardMsg_110_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CardMode>.Instance.TakeOff(msg);
        }

        /// <summary>
        /// Put-on is sent both for manual clicks and automatically from CardComposePanel.PutOn and
        /// GroupItem.onTakeOff. All results come back through Fun_110_8.
        /// </summary>
        public void requestPutOn(byte group,uint cardId)
        {
            MemoryStream m = new MemoryStream();
            Module_110.write_110_8(m, group, cardId);
            AppNet.gameNet.send(m, 110, 8);
        }

        private void Fun_110_8(INetData data)
        {
            CardPutOnCardMsg_110_8 msg = new CardPutOnCardMsg_110_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<CardMode>.Instance.PutOn(msg);
        }
        #endregion
    }
}
