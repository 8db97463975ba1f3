/*
 * Connects the job-duel screens to the server. NetListener binds string command ids to handlers
 * that read the matching module 102 message and mostly pass it to JobDuelMode, which notifies open
 * views. Handlers for replies that carry a code show the error and stop when the code is non-zero.
 * Public request methods write into a fresh MemoryStream with a Module_102 writer and send on
 * module 102 with a sub id. Replies come back through the bound handlers, e.g. Bet sends 102/13
 * and its result arrives in Fun_102_13. The start-fight handler uses the remaining seconds to move
 * between the ready view and the countdown.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Waiting;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;

namespace com.game.module.JobDuel
{
    class JobDuelControl : BaseControl<JobDuelControl>
    {
        protected override void NetListener()
        {
            // Each id equals 26112 (102 × 256) plus the handler's sub number, e.g. 26113 goes to
            // Fun_102_1 and 26132 goes to Fun_102_20.
            AppNet.main.addCMD("26113", Fun_102_1);
            AppNet.main.addCMD("26114", Fun_102_2);
            AppNet.main.addCMD("26115", Fun_102_3);
            AppNet.main.addCMD("26116", Fun_102_4);
            AppNet.main.addCMD("26117", Fun_102_5);
            AppNet.main.addCMD("26118", Fun_102_6);
            AppNet.main.addCMD("26119", Fun_102_7);
            AppNet.main.addCMD("26120", Fun_102_8);
            AppNet.main.addCMD("26121", Fun_102_9);
            AppNet.main.addCMD("26122", Fun_102_10);
            AppNet.main.addCMD("26123", Fun_102_11);
            AppNet.main.addCMD("26124", Fun_102_12);
            AppNet.main.addCMD("26125", Fun_102_13);
            AppNet.main.addCMD("26126", Fun_102_14);
            AppNet.main.addCMD("26127", Fun_102_15);
            // Sub number 16 (26128) has no handler, so the list skips from 26127 to 26129.
            AppNet.main.addCMD("26129", Fun_102_17);
            AppNet.main.addCMD("26130", Fun_102_18);
            AppNet.main.addCMD("26131", Fun_102_19);
            AppNet.main.addCMD("26132", Fun_102_20);
        }

        void Fun_102_20(INetData data)
        {
            JobDuelVsBattleScoreMsg_102_20 msg = new JobDuelVsBattleScoreMsg_102_20();
            // Each handler first reads its message from the packet's memory stream; the matching
            // JobDuelMode call then takes the parsed result.
            msg.read(data.GetMemoryStream());
            Singleton<JobDuelMode>.Instance.UpdateVsScore(msg);
        }

        void Fun_102_19(INetData data)
        {
            JobDuelVsSingleResultMsg_102_19 msg = new JobDuelVsSingleResultMsg_102_19();
            msg.read(data.GetMemoryStream());
            Singleton<JobDuelMode>.Instance.UpdateVsResult(msg);
        }

        void Fun_102_18(INetData data)
        {
            JobDuelSectionMsg_102_18 msg = new JobDuelSectionMsg_102_18();
            msg.read(data.GetMemoryStream());
            // Only the section number is passed on from this message.
            Singleton<JobDuelMode>.Instance.UpdateMySection(msg.section);
        }

        void Fun_102_17(INetData data)
        {
            JobDuelVsBattleResultMsg_102_17 msg = new JobDuelVsBattleResultMsg_102_17();
            msg.read(data.GetMemoryStream());
            Singleton<JobDuelMode>.Instance.OnVsBattleResult(msg.type, msg.result);
        }

        void Fun_102_15(INetData data)
        {
            JobDuelMyVsMsg_102_15 msg = new JobDuelMyVsMsg_102_15();
            msg.read(data.GetMemoryStream());
            Singleton<JobDuelMode>.Instance.OnMyVs(msg);
        }

        void Fun_102_14(INetData data)
        {
            JobDuelSeeTotalBetTimesMsg_102_14 msg = new JobDuelSeeTotalBetTimesMsg_102_14();
            msg.read(data.GetMemoryStream());
            // A non-zero code shows the error and leaves the mode's total-bet data unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<JobDuelMode>.Instance.UpdateTotalBet(msg);
        }

        void Fun_102_13(INetData data)
        {
            JobDuelBetMsg_102_13 msg = new JobDuelBetMsg_102_13();
            msg.read(data.GetMemoryStream());
            // A rejected bet shows its error here and does not reach JobDuelMode.UpdateBet.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<JobDuelMode>.Instance.UpdateBet(msg);
        }

        void Fun_102_12(INetData data)
        {
            JobDuelVsTableMsg_102_12 msg = new JobDuelVsTableMsg_102_12();
            msg.read(data.GetMemoryStream());
            Singleton<JobDuelMode>.Instance.OnVsTable(msg);
        }

        void Fun_102_11(INetData data)
        {
            JobDuelStartFightMsg_102_11 msg = new JobDuelStartFightMsg_102_11();
            msg.read(data.GetMemoryStream());

            uint time = msg.time;

            // Zero means the countdown is over, so control goes back to the game through
            // SetGameControl(true).
            if (time == 0)
            {
				PkStartCountdownControl.SetGameControl(true);
            }
            else if (time <= 3)
            {
                // In the last one to three seconds the ready view is closed and the on-screen
                // countdown starts from that value.
                if (Singleton<JobDuelReadyView>.Instance.IsOpened)
                {
                    Singleton<JobDuelReadyView>.Instance.CloseView();
                }

				PkStartCountdownControl.StartCountdown(time, null);
            }
            else
            {
                // Above three seconds, e.g. time 5, the ready view is kept open and game control
                // stays off.
                if (!Singleton<JobDuelReadyView>.Instance.IsOpened)
                {
                    Singleton<JobDuelReadyView>.Instance.OpenView();
                }

				PkStartCountdownControl.SetGameControl(false);
            }
        }

        void Fun_102_10(INetData data)
        {
            JobDuelPkRobotResultMsg_102_10 msg = new JobDuelPkRobotResultMsg_102_10();
            msg.read(data.GetMemoryStream());
        }

        void Fun_102_9(INetData data)
        {
            JobDuelPkTypeMsg_102_9 msg = new JobDuelPkTypeMsg_102_9();
            msg.read(data.GetMemoryStream());
            // Only the robot field is forwarded to the mode.
            Singleton<JobDuelMode>.Instance.UpdateRobot(msg.robot);
        }

        void Fun_102_8(INetData data)
        {
            JobDuelMopUpMsg_102_8 msg = new JobDuelMopUpMsg_102_8();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // A successful reply passes mopUpState on; a failed one only shows the error.
            Singleton<JobDuelMode>.Instance.OnMopUp(msg.mopUpState);
        }

        void Fun_102_7(INetData data)
        {
            JobDuelBattleResultMsg_102_7 msg = new JobDuelBattleResultMsg_102_7();
            msg.read(data.GetMemoryStream());
            Singleton<JobDuelMode>.Instance.OnResult(msg);
        }

        void Fun_102_6(INetData data)
        {
            // The matching view closes before the match result is read and passed to the mode.
            Singleton<MatchingView>.Instance.CloseView();
            JobDuelMatchResultMsg_102_6 msg = new JobDuelMatchResultMsg_102_6();
            msg.read(data.GetMemoryStream());
            Singleton<JobDuelMode>.Instance.UpdateMathOk(msg);
        }

        void Fun_102_5(INetData data)
        {
            JobDuelCancelMatchMsg_102_5 msg = new JobDuelCancelMatchMsg_102_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The matching view closes only when the cancel succeeds; on error it stays open.
            Singleton<MatchingView>.Instance.CloseView();
        }

        void Fun_102_4(INetData data)
        {
            JobDuelClickMatchMsg_102_4 msg = new JobDuelClickMatchMsg_102_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The matching view opens only after the server accepts the request. Its cancel
            // callback sends 102/5 through CancelMatch.
            Singleton<MatchingView>.Instance.OpenView(delegate { CancelMatch(); });
        }

        void Fun_102_3(INetData data)
        {
            // Closes the waiting view that GetRankList opened before the rank data is handed over.
            Singleton<WaitingView>.Instance.CloseView();
            JobDuelQualifyRankMsg_102_3 msg = new JobDuelQualifyRankMsg_102_3();
            msg.read(data.GetMemoryStream());
            Singleton<JobDuelMode>.Instance.OnRank(msg);
        }

        void Fun_102_2(INetData data)
        {
            JobDuelQualifyInfoMsg_102_2 msg = new JobDuelQualifyInfoMsg_102_2();
            msg.read(data.GetMemoryStream());
            Singleton<JobDuelMode>.Instance.OnQualifyInfo(msg);
        }

        void Fun_102_1(INetData data)
        {
            JobDuelStateMsg_102_1 msg = new JobDuelStateMsg_102_1();
            msg.read(data.GetMemoryStream());
			Singleton<JobDuelMode>.Instance.OnState(msg.state, msg.countdown);
        }

        public void GetQualifyInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_102.write_102_2(stream);
            AppNet.gameNet.send(stream, 102, 2);
        }

        public void GetRankList(byte job, byte section)
        {
            // Stops paging once the total is known and reached. PageSum 0 counts as unknown, so
            // the first request always goes out.
            if (Singleton<JobDuelMode>.Instance.PageSum > 0 && Singleton<JobDuelMode>.Instance.Page >= Singleton<JobDuelMode>.Instance.PageSum)
            {
                return;
            }
            MemoryStream stream = new MemoryStream();
            // Requests the page after the current one, e.g. Page 0 asks for page 1.
            Module_102.write_102_3(stream, job, section, (byte)(Singleton<JobDuelMode>.Instance.Page + 1));
            AppNet.gameNet.send(stream, 102, 3);
            // Stays open until the rank reply reaches Fun_102_3.
            Singleton<WaitingView>.Instance.OpenView();
        }

        public void CancelMatch()
        {
            MemoryStream stream = new MemoryStream();
            Module_102.write_102_5(stream);
            AppNet.gameNet.send(stream, 102, 5);
        }

        public void ApplyMatch(bool _isMatch)
        {
            // Passing false sends the same cancel request as CancelMatch.
            if (_isMatch)
            {
                MemoryStream stream = new MemoryStream();
                Module_102.write_102_4(stream);
                AppNet.gameNet.send(stream, 102, 4);
            }
            else
            {
                CancelMatch();
            }
        }

        public void Mopup(byte mopUpOpr)
        {
            MemoryStream stream = new MemoryStream();
            Module_102.write_102_8(stream, mopUpOpr);
            AppNet.gameNet.send(stream, 102, 8);
        }

        public void FightEnd()
        {
            // A surviving player leaves the copy normally; a dead one goes through the
            // revive-return path. The result view closes in both cases.
            if (MeVo.instance.CurHp > 0)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
            Singleton<JobDuelResultView>.Instance.CloseView();
        }

        public void PlayerDeath(com.u3d.bases.display.character.PlayerDisplay playerDisplay)
        {
            // Reports a loss when the dead display is the local player, otherwise a win, and sends
            // it as 102/10.
            if (playerDisplay.GetVo().Id == MeVo.instance.Id)
            {
                SendResult(PkResult.IFail);
            }
            else
            {
                SendResult(PkResult.Iwin);
            }
        }

        private void SendResult(PkResult pkResult)
        {
            MemoryStream stream = new MemoryStream();
            Module_102.write_102_10(stream, (byte) pkResult);
            AppNet.gameNet.send(stream, 102, 10);
        }

        public void GetVsTable(byte job, byte section)
        {
            // When the mode reports that TryUpdateVsTable handled it, no request is sent.
            if (Singleton<JobDuelMode>.Instance.TryUpdateVsTable(job, section))
            {
                return;
            }
            MemoryStream stream = new MemoryStream();
            Module_102.write_102_12(stream, job, section);
            AppNet.gameNet.send(stream, 102, 12);
        }

        /// <summary>
        /// Type and index together name one matchup slot in the job/section table; the reply
        /// reaches Fun_102_14.
        /// </summary>
        public void SeeTotalBet(byte job, byte section, byte type, byte index)
        {
            MemoryStream stream = new MemoryStream();
            Module_102.write_102_14(stream, job, section, type, index);
            AppNet.gameNet.send(stream, 102, 14);
        }

        public void Bet(byte job, byte section, byte type, byte index, ushort betTimes)
        {
            MemoryStream stream = new MemoryStream();
            // The multiplier goes out as betTimes; the server's reply comes back in Fun_102_13.
            Module_102.write_102_13(stream, job, section, type, index, betTimes);
            AppNet.gameNet.send(stream, 102, 13);
        }

        public void IntoMyVs()
        {
			// Changes scene locally by a fixed scene id, without sending any module 102 request.
			Singleton<com.game.module.map.MapMode>.Instance.changeScene(60003);
        }
    }
}
