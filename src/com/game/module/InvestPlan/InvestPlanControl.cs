/*
 * Network bridge for the module 29 gift features. NetListener maps command keys to Fun_29_xx
 * handlers, which decode a message from the stream and either pass it to InvestPlanMode or show a
 * result. The public request methods serialize a request with a Module_29 writer and send it with
 * module 29 and a sub-id. Requests and replies pair by sub-id, e.g. GetHaoliReward sends 29/32 and
 * Fun_29_32 reads the reply. buyPlanName is the one piece of state here: BuyInvestPlan sets it and
 * the purchase reply reads it.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using System;
using System.IO;
using UnityEngine;
using com.game.Public.Message;
using Com.Game.Module.CommonNewItemsAlert;
using static com.game.AppNet;

namespace com.game.module.InvestPlan
{
    class InvestPlanControl : BaseControl<InvestPlanControl>
    {
      
        /// <summary>
        /// Starts as the InvestPlanControl_800 word until BuyInvestPlan replaces it with the title
        /// of the plan being bought. Fun_29_12 shows this name, so a reply always names the plan
        /// requested most recently.
        /// </summary>
        string buyPlanName = LanguageManager.GetWord("InvestPlanControl_800");
        protected override void NetListener()
        {
            // Each key string equals 29 × 256 plus the sub-id in the handler's name, e.g. 7435 =
            // 7424 + 11 for Fun_29_11.
            AppNet.main.addCMD("7435", Fun_29_11);//收到投资计划信息
            AppNet.main.addCMD("7436", Fun_29_12);//收到购买投资计划结果
            AppNet.main.addCMD("7437", Fun_29_13);//收到领取投资计划奖励结果
            AppNet.main.addCMD("7438", Fun_29_14);//收到游戏活动信息
            AppNet.main.addCMD("7439", Fun_29_15);//收到游戏活动信息
            AppNet.main.addCMD("7440", Fun_29_16);//收到领取游戏活动奖励结果

            AppNet.main.addCMD("7454", Fun_29_30);//收到三日好礼信息
            AppNet.main.addCMD("7455", Fun_29_31);//收到三日好礼更新
            AppNet.main.addCMD("7456", Fun_29_32);//收到三日好礼领取结果
            AppNet.main.addCMD("7457", Fun_29_33);//收消息抢购信息更新
            AppNet.main.addCMD("7461", Fun_29_37);//Facebook分享
            AppNet.main.addCMD("7475", Fun_29_51);//充值排行，活动状态，时间更新
        }

        /// <summary>
        /// Passes the pay ranking list to InvestPlanMode.
        /// </summary>
        void Fun_29_51(INetData data)
        {
            var msg = new GiftPayRankInfoMsg_29_51();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.UpdatePayTopList(msg.list);
        }

        public void Fun_29_11(INetData data)
        {
            var msg = new GiftInvestmentPlanInfoMsg_29_11();
            msg.read(data.GetMemoryStream());
            // The isUpdate flag is passed on unchanged with the plan info.
            Singleton<InvestPlanMode>.Instance.UpdateInvestInfo(msg.isUpdate, msg.info);
        }
        public void Fun_29_12(INetData data)
        {
            var msg = new GiftBuyInvestmentPlanMsg_29_12();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed before the code is checked, so the UI is released on both
            // success and failure.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("InvestPlanControl_400") + buyPlanName + LanguageManager.GetWord("InvestPlanControl_500"), MessageManager.ShowType.NORMAL);
        }
        public void Fun_29_13(INetData data)
        {
            var msg = new GiftGetInvestmentPlanRewardMsg_29_13();
            msg.read(data.GetMemoryStream());
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // InvestPlanMode is updated first, then the plan's title is looked up by the same id
            // for the success message.
            Singleton<InvestPlanMode>.Instance.UpdateInvestInfoByBuy(msg.id);
            var invetPlanData = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(msg.id);
            string name = invetPlanData.title;
            MessageManager.Show(LanguageManager.GetWord("InvestPlanControl_600") + name + LanguageManager.GetWord("InvestPlanControl_700"), MessageManager.ShowType.NORMAL);
        }
        public void Fun_29_14(INetData data)
        {
            var msg = new GiftPayActivityInfoMsg_29_14();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.SetPayActivityInfo(msg.info);
        }
        public void Fun_29_15(INetData data)
        {
            var msg = new GiftUpdatePayActivityInfoMsg_29_15();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.UpdatePayActivityInfo(msg.info);
        }
        public void Fun_29_16(INetData data)
        {
            var msg = new GiftGetPayActivityRewardMsg_29_16();
            msg.read(data.GetMemoryStream());
            // Unlike the 29/12, 29/13 and 29/32 replies, this handler does not close the waiting
            // view.
            if (msg.code == 0)
            {
                Singleton<InvestPlanMode>.Instance.GetPayActivityReward(msg.id, msg.index);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// Reward request for a pay activity; Fun_29_16 handles the reply.
        /// </summary>
        public void GetActivitiesReward(uint id, byte index)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_16(stream, id, index);
            gameNet.send(stream, 29, 16);
        }

        public void RequestActivitiesInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_14(stream);
            gameNet.send(stream, 29, 14);
        }

        public void RequestInvestPlanInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_11(stream);
            gameNet.send(stream, 29, 11);
        }

        public void BuyInvestPlan(ushort id)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_12(stream, id);
            gameNet.send(stream, 29, 12);
            // The title is looked up after the request is sent, so the reply handler can name the
            // plan.
            buyPlanName = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(id).title;
        }

        public void GetInvestPlanReward(ushort id)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_13(stream, id);
            gameNet.send(stream, 29, 13);
        }

        public void RequestHaoliInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_30(stream);
            gameNet.send(stream, 29, 30);
        }

        /// <summary>
        /// Reward request for a gift; the reply arrives in Fun_29_32.
        /// </summary>
        public void GetHaoliReward(uint id, byte index)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_32(stream, id, index);
            gameNet.send(stream, 29, 32);
        }


        public void Fun_29_30(INetData data)
        {
            var msg = new GiftSuperGiftInfoMsg_29_30();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.UpdateHaoliList(msg.info);
        }
        public void Fun_29_31(INetData data)
        {
            var msg = new GiftUpdateSuperGiftInfoMsg_29_31();
            msg.read(data.GetMemoryStream());
            // Partial update of one gift by activity id and index, giving its new count and state.
            Singleton<InvestPlanMode>.Instance.UpdateHaoliInfo(msg.id, msg.index, msg.count, msg.state);
        }
        public void Fun_29_32(INetData data)
        {
            var msg = new GiftGetSuperGiftRewardMsg_29_32();
            msg.read(data.GetMemoryStream());
            // On code 0, InvestPlanMode records the reward, and HaoliView picks it up through
            // dataUpdated; any other code shows its error.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<InvestPlanMode>.Instance.UpdateHaoliReward(msg.id, msg.index);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        public void Fun_29_33(INetData data)
        {
            var msg = new GiftUpdateSuperGiftLimitMsg_29_33();
            msg.read(data.GetMemoryStream());
            Singleton<InvestPlanMode>.Instance.UpdateHaoliLimit(msg.data);
        }
        void Fun_29_37(INetData data)
        {
            var msg = new GiftFbShareMsg_29_37();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // On success, a fixed goods id and count appear in the new-items alert; a nonzero
                // code shows nothing.
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(100001u, 20ul);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }
        }

        /// <summary>
        /// The type byte is passed to the request unchanged; Fun_29_37 handles the reply.
        /// </summary>
        public void GetFacebookReward(byte type)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_37(stream, type);
            gameNet.send(stream, 29, 37);
        }

        public void GetPayTopListInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_51(stream);
            gameNet.send(stream, 29, 51);
        }
    }//end class
}
