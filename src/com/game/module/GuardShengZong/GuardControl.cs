/*
 * Registers handlers for the four dungeon replies of protocol module 8 (subcommands 33 to 36) and
 * forwards the parsed results to GuardMode. Wave updates go to either GuardMode or FiveRefineMode,
 * depending on whether the current map is the guard map. Error codes are shown through
 * ErrorCodeManager, and the model is not updated on failure.
 */
using Com.Game.Module.FiveRefine;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardControl : BaseControl<GuardControl>
    {
        public GuardControl() { }

        #region 重载函数

        protected override void NetListener()
        {
            AppNet.main.addCMD("2081", Fun_8_33);
            AppNet.main.addCMD("2082", Fun_8_34);
            AppNet.main.addCMD("2083", Fun_8_35);
            AppNet.main.addCMD("2084", Fun_8_36);
        }
        #endregion

        #region 监听协议

        /// <summary>
        /// 守护圣宗副本信息 返回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_8_33(INetData data)
        {
            DungeonDefendGuildInfoMsg_8_33 msg = new DungeonDefendGuildInfoMsg_8_33();
            msg.read(data.GetMemoryStream());
            // Stores the total and used entry counts as sent by the server.
            Singleton<GuardMode>.Instance.UpdateGuardCopyInfo(msg.totalTimes, msg.useTimes);
        }

        /// <summary>
        /// 组队列表 返回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_8_34(INetData data)
        {
            DungeonDefendGuildTeammateListMsg_8_34 msg = new DungeonDefendGuildTeammateListMsg_8_34();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Forwards the requested page, the page count and that page's teammates.
                Singleton<GuardMode>.Instance.UpdateGuardTeammateInfo(msg.page, msg.pageSum, msg.list);
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            // Cleared after both success and failure, so a failed request still allows a new
            // team-list request.
            Singleton<GuardMode>.Instance.bApplying = false;
        }
        /// <summary>
        /// 进入守护圣宗副本 返回（也用户五宝幻境）
        /// </summary>
        /// <param name="data"></param>
        private void Fun_8_35(INetData data)
        {
            DungeonDefendGuildEnterMsg_8_35 msg = new DungeonDefendGuildEnterMsg_8_35();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // Only a successful entry passes the teammates' attributes to GuardMode.
                Singleton<GuardMode>.Instance.UpdateTeammateAttr(msg.list);
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 守护圣宗（统用用于五宝幻境）
        /// </summary>
        /// <param name="data"></param>
        private void Fun_8_36(INetData data)
        {
            DungeonWaveMsg_8_36 msg = new DungeonWaveMsg_8_36();
            msg.read(data.GetMemoryStream());
            // This message is shared by two dungeons, so the current map decides which mode
            // receives the wave counts.
            if (MapParser.Instance.IsGuardMap)
            {
                Singleton<GuardMode>.Instance.UpdateWaveInfo(msg.wave, msg.waveSum);
            }
            else
            {
                Singleton<FiveRefineMode>.Instance.UpdateWaveInfo(msg.wave, msg.waveSum);
            }
        }
        #endregion
    }
}
