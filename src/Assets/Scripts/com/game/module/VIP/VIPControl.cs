/*
 * Handles VIP state on the client: the two request methods serialize VIP info and reward-claim
 * requests, and the two handlers registered in NetListener parse the replies. Fun_32_1 copies the
 * server's VIP level, experience and claimed-reward list into the VIPModel singleton and the
 * player's MeVo, then tells the mall and model observers to refresh. Fun_32_2 records a claimed
 * reward level and refreshes the VIP view. OpenVipConfirm shows a prompt that leads into the VIP
 * view.
 */
using System.IO;

using Proto;

using com.game;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Task;
using com.game.manager;
using com.game.vo;
using com.game.data;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPControl : BaseControl<VIPControl>
    {
        #region handler function

        protected override void NetListener()
        {
            // Each reply key is tied to its handler here, so the handlers only run after
            // NetListener has registered them.
            AppNet.main.addCMD("8193", Fun_32_1);
            AppNet.main.addCMD("8194", Fun_32_2);
        }

        #endregion

        #region request

        /// <summary>
        /// VIP玩家信息
        /// </summary>
        public void getVipInfo()
        {
            MemoryStream msdata = new MemoryStream();
            Module_32.write_32_1( msdata);
            AppNet.gameNet.send(msdata,32,1);            
        }

        /// <summary>
        /// VIP领取奖励
        /// </summary>
        /// <param name="vipLevel"></param>
        public void getReward( byte vipLevel )
        {
            MemoryStream msdata = new MemoryStream();
            Module_32.write_32_2( msdata, vipLevel );
            AppNet.gameNet.send(msdata, 32, 2);            
        }

        #endregion

        #region bake function

        private void Fun_32_1(INetData data)
        {
            // The reply fully replaces the model's claimed-reward list with msg.lvl, so levels
            // absent from it no longer count as claimed.
            VipInfoMsg_32_1 msg = new VipInfoMsg_32_1();
            msg.read(data.GetMemoryStream());

            Singleton<VIPModel>.Instance.awardState = msg.lvl;
            
            // The gain message needs a previous exp above zero, so the first info reply after
            // login stays silent. For example, stored exp 100 and reply exp 150 shows the text
            // followed by 50.
            if (Singleton<VIPModel>.Instance.exp > 0 && msg.exp > Singleton<VIPModel>.Instance.exp)
            {
                if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
                    MessageManager.Show(LanguageManager.GetWord("VIPControl_100") + (msg.exp - Singleton<VIPModel>.Instance.exp), MessageManager.ShowType.FAST);
            }
            
            //如果vip等级改变
            if (Singleton<VIPModel>.Instance.vipLevel != msg.vip)
			{			
				// This comparison has to run before vipLevel is overwritten below, or a level
				// change could never be detected.
				Singleton<MallMode>.Instance.ApplyLimitInfo(2,true);
			}

            Singleton<VIPModel>.Instance.vipLevel = msg.vip;
            Singleton<VIPModel>.Instance.exp = msg.exp;

            // MeVo.vip is the value VIPModel.CanBuy compares against item VIP limits, so it must
            // be kept in step with the model.
            MeVo.instance.vip = msg.vip;

            // Fires the UPDATE_VIP_INFO data update to the model's listeners after the new level
            // and exp are stored.
            Singleton<VIPModel>.Instance.UpdateVipInfo();

            Singleton<MallMode>.Instance.VipUp();

            // A reported VIP level of exactly 15 turns off task navigation for all tasks.
            if (msg.vip == 15)
            {
                Singleton<TaskNavigator>.Instance.SetAllTask(false);
            }
			
        }

        private void Fun_32_2(INetData data)
        {
            VipGetRewardMsg_32_2 msg = new VipGetRewardMsg_32_2();
            msg.read(data.GetMemoryStream());

            // A code of 0 is success; any other value is passed to ErrorCodeManager for display.
            if (msg.code == 0)
            {
                // The Contains check keeps each level in the claimed list at most once, even if
                // the same success reply arrives twice.
                if (!Singleton<VIPModel>.Instance.awardState.Contains(msg.vip))
                {
                    Singleton<VIPModel>.Instance.awardState.Add(msg.vip);
                }
                Singleton<VIPView>.Instance.updateAwardState(msg.vip);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void OpenVipConfirm( int needVip )
        {
            string[] replaces = { MeVo.instance.DiamNeedForVigour.ToString(), "120" };
            // The alert text is the needed VIP level placed between two localized strings.
            // Confirming runs vipConfirmCallBack, and the cancel button has no callback.
            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("VIPControl_200") + needVip + LanguageManager.GetWord("VIPControl_300") , "BUY_VIGOUR", vipConfirmCallBack, LanguageManager.GetWord("VIPControl_400"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void vipConfirmCallBack()
        {
            // All open views are closed before the VIP view opens with argument 0.
            ViewManager.CloseAllView();
            Singleton<VIPView>.Instance.OpenView( 0  );
        }

        #endregion

    }
}
