/*
 * Handles four dungeon trial replies: energy updates, the trial info list, end-of-run results and
 * reward claims. Each reply is parsed and passed to FiveRefineMode or shown as a message. A result
 * that arrives during a scene change is kept in resultMessage, and OnMapChangeOver shows it once
 * MapMode raises code 40010. Otherwise the reward view opens at once.
 */
using com.game.module.test;
using com.game;
using com.net.interfaces;
using com.net;
using Proto;
using com.game.Public.Message;
using com.game.module.map;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineControl : BaseControl<FiveRefineControl>
    {
        private DungeonTrialRewardMsg_8_42 resultMessage;

        public FiveRefineControl()
        {

        }

        #region override
        protected override void NetListener()
        {
            AppNet.main.addCMD("2088", Fun_8_40);
			AppNet.main.addCMD("2089", Fun_8_41);
			AppNet.main.addCMD("2090", Fun_8_42);
			AppNet.main.addCMD("2091", Fun_8_43);
        }


        #endregion

        #region net fun

        /// <summary>
        /// 8_40 体验点禁地精英活动时间点
        /// </summary>
        private void Fun_8_40(INetData data)
        {
            DungeonEnergyInfoMsg_8_40 msg = new DungeonEnergyInfoMsg_8_40();
            msg.read(data.GetMemoryStream());

			Singleton<FiveRefineMode>.Instance.CurEnergy = msg.energy;         
        }

        /// <summary>
        /// 8_41 请求体验点禁地精英信息
        /// </summary>
        private void Fun_8_41(INetData data)
        {
            DungeonTrialInfoMsg_8_41 msg = new DungeonTrialInfoMsg_8_41();
            msg.read(data.GetMemoryStream());

            // This reply is what dismisses the WaitingView, before the trial list is updated.
            Singleton<WaitingView>.Instance.CloseView();

            Singleton<FiveRefineMode>.Instance.UpdateRefineInfo(msg.info);
        }

        /// <summary>
        /// 8_42 体验点禁地精英结束发送结果
        /// </summary>
        private void Fun_8_42(INetData data)
        {
            resultMessage = new DungeonTrialRewardMsg_8_42();
            resultMessage.read(data.GetMemoryStream());

            // The single result is wrapped in a one-item list so the same UpdateRefineInfo used
            // for the full list can take it. The update is skipped when either the result info or
            // the mode's list is null.
            if(resultMessage.info != null && Singleton<FiveRefineMode>.Instance.refineList != null)
            {
                System.Collections.Generic.List<PCustomDataType.PTrialInfo> infoList = new System.Collections.Generic.List<PCustomDataType.PTrialInfo>();
                infoList.Add(resultMessage.info);
                Singleton<FiveRefineMode>.Instance.UpdateRefineInfo(infoList);          
            }

            // During a scene change the reward view is deferred, and resultMessage stays set until
            // OnMapChangeOver shows it.
            if (Singleton<MapMode>.Instance.IsChangingScene)
            {
                Singleton<MapMode>.Instance.dataUpdated += OnMapChangeOver;
            }
            else
            {
                Singleton<FiveRefineRewardView>.Instance.OpenView(resultMessage);
            }

        }

        private void OnMapChangeOver(object sender, int code)
        {
            if (code == 40010)
            {
                // Unsubscribing first makes this handler act once per deferral, and clearing
                // resultMessage afterwards keeps the same result from being shown again.
                Singleton<MapMode>.Instance.dataUpdated -= OnMapChangeOver;

                if (resultMessage != null)
                {
                    Singleton<FiveRefineRewardView>.Instance.OpenView(resultMessage);
                    resultMessage = null;
                }
            }
        }

        /// <summary>
        /// 8_43 领取活动奖励
        /// </summary>
        private void Fun_8_43(INetData data)
        {
            DungeonGetTrialRewardMsg_8_43 msg = new DungeonGetTrialRewardMsg_8_43();
            msg.read(data.GetMemoryStream());
            // A non-zero code is shown as an error, and a zero code shows the claim success
            // message.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("FiveRefineControl_100"), MessageManager.ShowType.NORMAL);
            }
        }
        #endregion
    }
}
