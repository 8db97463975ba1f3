/*
 * Connects module 90 resource-domain network traffic to ResourceDomainMode and the UI. NetListener
 * registers a handler for each incoming command and loads config. Each RequestN writes its payload
 * through Module_90 and sends it as module 90, sub-command N. Replies carrying a nonzero code show
 * an error and stop. Pushes without a code go straight into ResourceDomainMode. StartWorking and
 * BuyWorker chain two requests: when no worker is free, a confirmed hire stores resId and type,
 * and the hire reply then sends the exploit request for them.
 */
using System.IO;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.CommonNewItemsAlert;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.ResourceDomain
{
    class ResourceDomainControl : BaseControl<ResourceDomainControl>
    {

        public ResourceDomainControl()
        {
        }

        protected override void NetListener()
        {
            // The keys run consecutively with the handlers Fun_90_1 through Fun_90_12; each key
            // must stay matched to its handler.
            AppNet.main.addCMD("23041", Fun_90_1);
            AppNet.main.addCMD("23042", Fun_90_2);
            AppNet.main.addCMD("23043", Fun_90_3);
            AppNet.main.addCMD("23044", Fun_90_4);
            AppNet.main.addCMD("23045", Fun_90_5);
            AppNet.main.addCMD("23046", Fun_90_6);
            AppNet.main.addCMD("23047", Fun_90_7);
            AppNet.main.addCMD("23048", Fun_90_8);
            AppNet.main.addCMD("23049", Fun_90_9);
            AppNet.main.addCMD("23050", Fun_90_10);//求助
            AppNet.main.addCMD("23051", Fun_90_11);//帮助
            AppNet.main.addCMD("23052", Fun_90_12);

            // Fills DomainInfoList, which Fun_90_7 relies on to look up domain names.
            Singleton<ResourceDomainMode>.Instance.InitConfig();
        }

        #region 推送资源信息
        private void Fun_90_1(INetData receiveData)
        {
            ResourceDomainInfoMsg_90_1 msg = new ResourceDomainInfoMsg_90_1();
            msg.read(receiveData.GetMemoryStream());
            // isUpdate decides whether UpdateInfo replaces the whole resource list or merges these
            // entries into it.
            Singleton<ResourceDomainMode>.Instance.UpdateInfo(msg.list, msg.isUpdate);
        }
        #endregion

        #region 推送工人信息
        private void Fun_90_2(INetData receiveData)
        {
            ResourceDomainWorkerInfoMsg_90_2 msg = new ResourceDomainWorkerInfoMsg_90_2();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ResourceDomainMode>.Instance.UpdateWorkerInfo(msg);
        }
        #endregion     

        #region 招募工人
        /// <summary>
        /// Sends a hire request with no arguments. Fun_90_3 then decides whether to follow it with
        /// an exploit request.
        /// </summary>
        public void Request3()
        {
            MemoryStream wStream = new MemoryStream();
            Module_90.write_90_3(wStream);
            AppNet.gameNet.send(wStream, 90, 3);
        }

        /// <summary>
        /// Exploit target saved by BuyWorker until the hire reply arrives. A resId of zero means
        /// nothing is pending.
        /// </summary>
        private byte resId = 0;
        private byte type = 0;

        /// <summary>
        /// On success with a pending resId, the stored pair is sent through Request5 and then
        /// cleared. An error returns before that, so the pair stays stored until a later successful
        /// hire.
        /// </summary>
        private void Fun_90_3(INetData receiveData)
        {
            ResourceDomainHireWorkerMsg_90_3 msg = new ResourceDomainHireWorkerMsg_90_3();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            if (resId != 0)
            {
                Request5(resId, type);
                resId = 0;
                type = 0;
            }
        }
        #endregion

        #region 刷新星级
        public void Request4(byte resId)
        {
            MemoryStream wStream = new MemoryStream();
            Module_90.write_90_4(wStream, resId);
            AppNet.gameNet.send(wStream, 90, 4);
        }
        private void Fun_90_4(INetData receiveData)
        {
            ResourceDomainRefreshStarMsg_90_4 msg = new ResourceDomainRefreshStarMsg_90_4();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Success only shows a normal message; any new star data must come from elsewhere.
            MessageManager.Show(LanguageManager.GetWord("ResourceDomainControl_100"), MessageManager.ShowType.NORMAL);
        }
        #endregion

        #region 开采资源
        public void Request5(byte resId, byte type)
        {
            MemoryStream wStream = new MemoryStream();
            Module_90.write_90_5(wStream, resId, type);
            AppNet.gameNet.send(wStream, 90, 5);
        }

        private void Fun_90_5(INetData receiveData)
        {
            ResourceDomainExploitMsg_90_5 msg = new ResourceDomainExploitMsg_90_5();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // A successful exploit closes the details view.
            Singleton<ResourceTowerDetailsView>.Instance.CloseView();
        }
        #endregion

        #region 快速完成
        public void Request6(byte resId)
        {
            MemoryStream wStream = new MemoryStream();
            Module_90.write_90_6(wStream, resId);
            AppNet.gameNet.send(wStream, 90, 6);
        }

        /// <summary>
        /// Only errors are handled; a successful reply takes no local action.
        /// </summary>
        private void Fun_90_6(INetData receiveData)
        {
            ResourceDomainQuickFinishMsg_90_6 msg = new ResourceDomainQuickFinishMsg_90_6();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }
        #endregion

        #region 领取资源
        public void Request7(byte resId)
        {
            MemoryStream wStream = new MemoryStream();
            Module_90.write_90_7(wStream, resId);
            AppNet.gameNet.send(wStream, 90, 7);
        }

        private void Fun_90_7(INetData receiveData)
        {
            ResourceDomainGetRewardMsg_90_7 msg = new ResourceDomainGetRewardMsg_90_7();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The domain name comes from config through GetDomainInfo(msg.resId) and is formatted
            // together with buildExp.
            MessageManager.Show(string.Format(LanguageManager.GetWord("ResourceDomainControl_200"),
                Singleton<ResourceDomainMode>.Instance.GetDomainInfo(msg.resId).name, msg.buildExp), MessageManager.ShowType.NORMAL);
            // Rewards are queued into the items alert first; addComplete(0) then follows.
            Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.goodsReward);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
        }
        #endregion

        #region 等级奖励推送
        private void Fun_90_8(INetData receiveData)
        {
            ResourceDomainLvlRewardInfoMsg_90_8 msg = new ResourceDomainLvlRewardInfoMsg_90_8();
            msg.read(receiveData.GetMemoryStream());
            // Replaces the whole list of claimed level rewards.
            Singleton<ResourceDomainMode>.Instance.UpdateGetedLvReward(msg.list);
        }
        #endregion

        #region 领取等级奖励
        public void Request9(ushort lvl)
        {
            MemoryStream wStream = new MemoryStream();
            Module_90.write_90_9(wStream, lvl);
            AppNet.gameNet.send(wStream, 90, 9);
        }

        /// <summary>
        /// On success, only the single claimed level is appended through UpdateGetedReward2.
        /// </summary>
        private void Fun_90_9(INetData receiveData)
        {
            ResourceDomainGetLvlRewardMsg_90_9 msg = new ResourceDomainGetLvlRewardMsg_90_9();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<ResourceDomainMode>.Instance.UpdateGetedReward2(msg.lvl);
        }
        #endregion

        #region 请求 求助
        public void Request10(byte resId)
        {
            Debug.Log("帮助:"+resId);
            MemoryStream wStream = new MemoryStream();
            Module_90.write_90_10(wStream, resId);
            AppNet.gameNet.send(wStream, 90, 10);
        }

        private void Fun_90_10(INetData receiveData)
        {
            ResourceDomainSeekHelpMsg_90_10 msg = new ResourceDomainSeekHelpMsg_90_10();
            msg.read(receiveData.GetMemoryStream());
            Debug.Log("帮助Code:"+msg.code);
            if (msg.code != 0)
            {
                // Code 9010 shows its own text instead of the generic error lookup.
                if (msg.code == 9010)
                {
                    ErrorCodeManager.ShowError(LanguageManager.GetWord("ResourceDomainControl_400"));
                }
                else
                {
                    ErrorCodeManager.ShowError(msg.code);
                }
                return;
            }
        }
        #endregion

        #region 帮助请求
        public void Request11(ulong roleId, byte resId)
        {
            Debug.Log("90_11 roID:" + roleId + " reID:" + resId);
            MemoryStream wStream = new MemoryStream();
            Module_90.write_90_11(wStream, roleId, resId);
            AppNet.gameNet.send(wStream, 90, 11);
        }

        private void Fun_90_11(INetData receiveData)
        {
            ResourceDomainGiveHelpMsg_90_11 msg = new ResourceDomainGiveHelpMsg_90_11();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                // Codes 9014 and 9012 each map to their own text; any other code uses the generic
                // lookup.
                if (msg.code == 9014)
                {
                    ErrorCodeManager.ShowError(LanguageManager.GetWord("ResourceDomainControl_500"));
                }
                else if (msg.code == 9012)
                {
                    ErrorCodeManager.ShowError(LanguageManager.GetWord("ResourceDomainControl_600"));
                }
                else
                {
                    ErrorCodeManager.ShowError(msg.code);
                }
                return;
            }
            // Success is reported through ShowError as well, using a separate text.
            ErrorCodeManager.ShowError(LanguageManager.GetWord("ResourceDomainControl_700"));
        }
        #endregion

        #region 资源帮助列表
        /// <summary>
        /// The reply is stored by page number in ResourceDomainMode.ResourceHelpList.
        /// </summary>
        public void Request12(byte page)
        {
            MemoryStream wStream = new MemoryStream();
            Module_90.write_90_12(wStream, page);
            AppNet.gameNet.send(wStream, 90, 12);
        }

        private void Fun_90_12(INetData receiveData)
        {
            ResourceDomainCanHelpListMsg_90_12 msg = new ResourceDomainCanHelpListMsg_90_12();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ResourceDomainMode>.Instance.UpdateResourceHelpInfo(msg);
        }
        #endregion

        /// <summary>
        /// Example: with 3 of 3 workers busy, BuyWorker asks to hire first and exploits afterwards.
        /// With 2 of 3 busy, Request5 is sent directly.
        /// </summary>
        public void StartWorking(byte resId, byte type)
        {
            if (Singleton<ResourceDomainMode>.Instance.workerNum >= Singleton<ResourceDomainMode>.Instance.totalWorkerNum)
            {
                BuyWorker(resId, type);
            }
            else
            {
                Request5(resId, type);
            }
        }

        public void BuyWorker(byte resId = 0, byte type = 0)
        {
            // The hire price is the first diam entry of a fixed SysPriceVo record, and it is shown
            // in the confirm text.
            uint hirePrice = BaseDataMgr.instance.GetDataById<SysPriceVo>(4761)
                .diam[0];
            string tips = string.Format(LanguageManager.GetWord("ResourceDomainControl_300"), hirePrice);
            // The callback runs only on OK. Cancel sends nothing and stores no pending pair.
            ConfirmMgr.Instance.ShowOkCancelAlert(tips, AlertType.OK_CANCEL,
                new ClickCallback(() =>
                {
                    // With the default resId of 0, only the hire is sent and no exploit follows.
                    if (resId != 0)
                    {
                        this.resId = resId;
                        this.type = type;
                    }
                    Request3();
                }));
        }
    }
}
