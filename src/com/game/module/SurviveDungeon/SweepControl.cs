/*
 * Network side of the sweep game, module 100. Request methods send commands 1, 2, 3, 10, 11, 12
 * and 13, and NetListener binds the replies, including 4 and 5, for which no request is sent here.
 * Board info (2) and self info (1) go into SweepMode, step syncs (4) are merged only in order, and
 * level results (5) either advance after a confirm or go to promptTip, which offers a reset (13)
 * or closes SweepView. The only field is the callback of the last requestSweepInfo, run when its
 * reply arrives.
 */
using System.IO;
using com.game.manager;
using com.game.module.SurviveDungeon;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Guild;
using com.game.vo;
using com.game.data;
using com.net.interfaces;
using Proto;
using Module_100 = Proto.Module_100;

namespace com.game.module.SurviveDungeon
{
    class SweepControl : BaseControl<SweepControl>
    {

        /// <summary>
        /// One slot only: a second requestSweepInfo before the first reply replaces the earlier
        /// callback.
        /// </summary>
        private EventDelegate.Callback callback;

        public SweepControl() { }

        protected override void NetListener()
        {
            base.NetListener();
            // Keys are 100*256+command, so 25601 is command 1 and 25613 is command 13.
            AppNet.main.addCMD("25601", Fun_100_1);
            AppNet.main.addCMD("25602", Fun_100_2);
            AppNet.main.addCMD("25603", Fun_100_3);
            AppNet.main.addCMD("25604", Fun_100_4);
            AppNet.main.addCMD("25605", Fun_100_5);
            AppNet.main.addCMD("25610", Fun_100_10);
            AppNet.main.addCMD("25611", Fun_100_11);
            AppNet.main.addCMD("25612", Fun_100_12);
            AppNet.main.addCMD("25613", Fun_100_13);
        }

        public void requestReset()
        {
            MemoryStream stream = new MemoryStream();
            Module_100.write_100_13(stream);
            AppNet.gameNet.send(stream, 100, 13);
        }

        private void Fun_100_13(INetData data)
        {
            MineSweepingResetMsg_100_13 msg = new MineSweepingResetMsg_100_13();
            msg.read(data.GetMemoryStream());
            // A failed reset shows the error and closes the sweep view.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                closeSweepView();
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("SweepControl_700"), MessageManager.ShowType.NORMAL);
        }

        public void requesetBuyTime(ushort value=1)
        {
            MemoryStream stream = new MemoryStream();
            
            Module_100.write_100_12(stream, value);
            AppNet.gameNet.send(stream, 100, 12);
        }

        private void Fun_100_12(INetData data)
        {
            MineSweepingBuyOpCountMsg_100_12 msg = new MineSweepingBuyOpCountMsg_100_12();
            msg.read(data.GetMemoryStream());
            // Only a success code shows a message; other codes pass silently.
            if(msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("SweepControl_100"), MessageManager.ShowType.NORMAL);
            }
        }

        private void Fun_100_5(INetData data)
        {
            MineSweepingResultMsg_100_5 msg = new MineSweepingResultMsg_100_5();
            msg.read(data.GetMemoryStream());
            LevelState state = (LevelState)msg.state;
            // The model is updated only after OK is pressed. Example: at level 3 the text gets 3
            // and 4.
            if (state == LevelState.NEXT_LEVEL)
            {
                int level = Singleton<SweepMode>.Instance.info.level;
                ConfirmMgr.Instance.ShowOkAlert(string.Format(LanguageManager.GetWord("SweepControl_600"), level, level+1), "OK", () =>
                {
                    Singleton<SweepMode>.Instance.updateResult(msg);
                });
            }
            else
            {
                promptTip(state);
            }

        }

        public void promptTip(LevelState state)
        {
            string msg = null;
            if (state == LevelState.GAME_VOER)
            {
                msg = LanguageManager.GetWord("SweepControl_200");
            }
            else if (state == LevelState.VICTORY)
            {
                msg = LanguageManager.GetWord("SweepControl_300");
            }
            // The first gold entry of price row 4800 fills the message's placeholder.
            uint[] cost = BaseDataMgr.instance.GetDataById<SysPriceVo>(4800).gold;
            msg = string.Format(msg,cost[0]);
            // The first choice resets only with guild permission, otherwise it tells the player
            // and closes the view; the second choice just closes the view.
            ConfirmMgr.Instance.ShowSelectOneAlert(msg, "SELECT_ONE", () =>
            {
                if (!Singleton<GuildMode>.Instance.CheckPermission())
                {
                    MessageManager.Show(LanguageManager.GetWord("SweepControl_500"), MessageManager.ShowType.NORMAL);
                    closeSweepView();
                    return;
                }
                requestReset();
            },LanguageManager.GetWord("SweepControl_400"),() =>
            {
                closeSweepView();
            });
        }

        private void closeSweepView()
        {
            Singleton<com.game.module.Sweep.SweepView>.Instance.CloseView();
        }

        public void noticeEnter()
        {
            MemoryStream stream = new MemoryStream();
            Module_100.write_100_10(stream);
            AppNet.gameNet.send(stream, 100, 10);
        }

        public void noticeExit()
        {
            MemoryStream stream = new MemoryStream();
            Module_100.write_100_11(stream);
            AppNet.gameNet.send(stream, 100, 11);
        }

        /// <summary>The server has taken the player's entering of the sweep screen (noticeEnter); nothing comes with it.</summary>
        private void Fun_100_10(INetData data)
        {
            new MineSweepingEnterMsg_100_10().read(data.GetMemoryStream());
        }

        /// <summary>The server has taken the player's leaving of the sweep screen (noticeExit).</summary>
        private void Fun_100_11(INetData data)
        {
            new MineSweepingQuitMsg_100_11().read(data.GetMemoryStream());
        }

        private void Fun_100_4(INetData data)
        {
            MineSweepingSyncMsg_100_4 msg = new MineSweepingSyncMsg_100_4();
            msg.read(data.GetMemoryStream());
            MineSweepingInfoMsg_100_2 info = Singleton<SweepMode>.Instance.info;
            // Syncs that arrive before any board info are dropped.
            if (info == null)
            {
                return;
            }
            // Only the next step is merged. Example: at step 7, step 8 is applied, step 10
            // triggers a full info request, and step 7 or lower is ignored.
            if (msg.step == info.step+1)
            {
                Singleton<SweepMode>.Instance.syschronizeInfo(msg);
            }
            else if (msg.step>info.step+1)
            {
                requestSweepInfo();
            }
        }

        /// <summary>
        /// 游戏操作
        /// </summary>
        /// <param name="x">x坐标</param>
        /// <param name="y">y坐标</param>
        /// <param name="type">操作类型</param>
        public void requestOperate(byte level,byte x, byte y, byte type)
        {
            // level is written first, ahead of the cell coordinates and operation type.
            MemoryStream stream = new MemoryStream();
            Module_100.write_100_3(stream, level, x, y, type);
            AppNet.gameNet.send(stream, 100, 3);
        }

        private void Fun_100_3(INetData data)
        {
            MineSweepingOpMsg_100_3 msg = new MineSweepingOpMsg_100_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            string rewardInfo = string.Empty;
            foreach (var item in msg.reward)
            {
                // Entries are joined with a full-width comma, e.g. "ItemA+2，ItemB+1"; nothing is
                // shown when there are no rewards.
                if (rewardInfo!=string.Empty)
                {
                    rewardInfo += "，";
                }
                rewardInfo += BaseDataMgr.instance.GetDataById<SysItemVo>(item.key).name + "+" + item.val;
            }
            if (rewardInfo != string.Empty)
            {
                MessageManager.Show(rewardInfo, MessageManager.ShowType.NORMAL);
            }
        }

        public void requestMineInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_100.write_100_1(stream);
            AppNet.gameNet.send(stream, 100, 1);
        }

        private void Fun_100_1(INetData data)
        {
            MineSweepingSelfInfoMsg_100_1 msg = new MineSweepingSelfInfoMsg_100_1();
            msg.read(data.GetMemoryStream());
            Singleton<SweepMode>.Instance.updateMineInfo(msg);
        }

        public void requestSweepInfo(EventDelegate.Callback callback=null)
        {
            this.callback = callback;
            MemoryStream stream = new MemoryStream();
            Module_100.write_100_2(stream);
            AppNet.gameNet.send(stream, 100, 2);
        }

        private void Fun_100_2(INetData data)
        {
            MineSweepingInfoMsg_100_2 msg = new MineSweepingInfoMsg_100_2();
            msg.read(data.GetMemoryStream());
            LevelState state = (LevelState)msg.state;
            // The stored callback runs only for NEXT_LEVEL; other states go to promptTip instead.
            if (state == LevelState.NEXT_LEVEL)
            {
                Singleton<SweepMode>.Instance.updateSweepInfo(msg);
                if (callback != null)
                {
                    callback();
                }
            }
            else
            {
                promptTip(state);
            }
            // Cleared whatever the state, so a callback runs at most once.
            callback = null;
        }
    }
}
