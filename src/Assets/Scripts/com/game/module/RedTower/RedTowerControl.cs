/*
 * Turns the tower module's server messages into state and events. NetListener binds six command
 * strings to handlers, and each handler decodes its message from the packet's memory stream. Most
 * handlers store values on the RedTowerMode singleton and then raise DataUpdateWithParam with one
 * of the mode's UPDATE_* codes. RedTowerFightView switches on those codes to refresh its labels.
 * The reward handler opens the shared reward view, whose two actions end in
 * RedTowerMode.requesGetReward with 1 or 2. The server's answer to that request comes back through
 * Fun_88_6.
 */
using Proto;
using com.game;
using com.game.Public.Message;
using com.net.interfaces;
using com.game.Public.Confirm;
using com.game.module.battle;
using com.game.module.test;
using Com.Game.Module.FiveRefine;

namespace Assets.Scripts.com.game.module.RedTower
{
    public class RedTowerControl : BaseControl<RedTowerControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("22529", Fun_88_1);
            AppNet.main.addCMD("22530", Fun_88_2);
            AppNet.main.addCMD("22531", Fun_88_3);
            AppNet.main.addCMD("22532", Fun_88_4);
            AppNet.main.addCMD("22533", Fun_88_5);
            AppNet.main.addCMD("22534", Fun_88_6);
        }

        private void Fun_88_1(INetData data)
        {
            CastleStateMsg_88_1 msg = new CastleStateMsg_88_1();
            msg.read(data.GetMemoryStream());
            // time and TowerState are stored before the event fires, so listeners reading the mode
            // see the new values; the payload is { state, time } in that order.
            Singleton<RedTowerMode>.Instance.time = msg.time;
            Singleton<RedTowerMode>.Instance.TowerState = msg.state;
            Singleton<RedTowerMode>.Instance.DataUpdateWithParam(Singleton<RedTowerMode>.Instance.UPDATE_INFO, new uint[] { msg.state, msg.time });
        }

        private void Fun_88_2(INetData data)
        {
            CastleRoleNumMsg_88_2 msg = new CastleRoleNumMsg_88_2();
            msg.read(data.GetMemoryStream());
            // msg.num goes out boxed as-is; the fight view unboxes it as a byte, so the boxed type
            // must match exactly.
            Singleton<RedTowerMode>.Instance.DataUpdateWithParam(Singleton<RedTowerMode>.Instance.UPDATE_MAPPlayerCount, msg.num);
        }

        /// <summary>
        /// One array is reused for every task message, so each listener gets the same instance,
        /// overwritten on the next message.
        /// </summary>
        private uint[] monsterInfo;

        private void Fun_88_3(INetData data)
        {
            CastleTaskMsg_88_3 msg = new CastleTaskMsg_88_3();
            msg.read(data.GetMemoryStream());

            if (monsterInfo == null) monsterInfo = new uint[3];
            monsterInfo[0] = msg.monId;
            monsterInfo[1] = msg.cur;
            monsterInfo[2] = msg.num;
            // Runs DoTileDataByBarrier for each barrier index below phase; for example phase 2
            // runs it for 0 and 1, and phase 0 runs nothing.
            for (byte i = 0; i < msg.phase; i++)
            {
                MapParser.Instance.DoTileDataByBarrier(i, false, true);
            }
            Singleton<RedTowerMode>.Instance.DataUpdateWithParam(Singleton<RedTowerMode>.Instance.UPDATE_TASK, monsterInfo);
        }

        private void Fun_88_4(INetData data)
        {
            CastleScoreMsg_88_4 msg = new CastleScoreMsg_88_4();
            msg.read(data.GetMemoryStream());

            Singleton<RedTowerMode>.Instance.score = msg.score;
            Singleton<RedTowerMode>.Instance.DataUpdateWithParam(Singleton<RedTowerMode>.Instance.UPDATE_score, msg.score);
        }

        private void Fun_88_5(INetData data)
        {
            CastleRewardMsg_88_5 msg = new CastleRewardMsg_88_5();
            msg.read(data.GetMemoryStream());
            // The score shown is the one stored on the mode by the last Fun_88_4, not a value from
            // this message.
            var content = LanguageManager.GetWord("RedTowerControl_100") + "[279800]" + Singleton<RedTowerMode>.Instance.score + "[-]";
            System.Action sureSend = () => { Singleton<RedTowerMode>.Instance.requesGetReward(1); };
            // The second action does not request directly: it first shows a confirm with the price
            // for the doubled reward, and only OK sends request 2 and closes the reward view.
            System.Action cancelSend = () =>
            {
                int doublePrice = 0;
                // The price needs two reward entries; with fewer it stays 0.
                if (msg.reward.Count > 1)
                {
                    doublePrice = Singleton<RedTowerMode>.Instance.GetDoubleRewardPirce(msg.reward[0].val, msg.reward[1].val);
                }
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MeditationView_300"), doublePrice, string.Format("[da08f3]{0}[-]", LanguageManager.GetWord("MeditationView_400"))), "OK", () =>
                {
                    Singleton<RedTowerMode>.Instance.requesGetReward(2);
                    Singleton<FiveRefineRewardView>.Instance.CloseView();
                });
            };
            // The same price is worked out again here so the reward view can show it before any
            // button is pressed.
            var result = 0;
            if (msg.reward.Count > 1)
            {
                result = Singleton<RedTowerMode>.Instance.GetDoubleRewardPirce(msg.reward[0].val, msg.reward[1].val);
            }
            Singleton<FiveRefineRewardView>.Instance.OpenView(msg.reward, content, string.Empty, result, sureSend, cancelSend);
        }

        private void Fun_88_6(INetData data)
        {
            CastleGetRewardMsg_88_6 msg = new CastleGetRewardMsg_88_6();
            msg.read(data.GetMemoryStream());
            // A non-zero code is shown as an error, and zero gets the success message.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show (LanguageManager.GetWord("RedTowerControl_200"), MessageManager.ShowType.NORMAL);
            }
        }
    }
}
