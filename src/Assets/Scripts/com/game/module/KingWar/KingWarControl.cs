/*
 * Connects the king war protocol (module 65) to the client. Reply handlers read each packet into a
 * new message and mostly hand it to a KingWarMode update. Replies with a result code reach the
 * mode only on 0 and show the error text otherwise. The battle result opens KingWarResultView and
 * records whether the next match should be queued automatically. FightEnd leaves the fight, either
 * quitting the copy or returning to the city by the revive path. Requests write their fields with
 * the Module_65 writer, or send an empty stream when the command has none.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Copy;
using Proto;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// Client side of protocol module 65 (the king war): hands every reply to KingWarMode (the
    /// battle result to KingWarResultView, the fight countdown to PkStartCountdownControl) and
    /// sends the info, rank, match and finals requests.
    /// </summary>
    public class KingWarControl : BaseControl<KingWarControl>
    {
        protected override void NetListener()
        {
            // Keys rise by one with the command number, 16641 for 65_1; each handler must stay
            // paired with the key of its own command.
            AppNet.main.addCMD("16641", Fun_65_1);
            AppNet.main.addCMD("16642", Fun_65_2);
            AppNet.main.addCMD("16643", Fun_65_3);
            AppNet.main.addCMD("16644", Fun_65_4);
            AppNet.main.addCMD("16645", Fun_65_5);
            AppNet.main.addCMD("16646", Fun_65_6);
            AppNet.main.addCMD("16647", Fun_65_7);
            AppNet.main.addCMD("16649", Fun_65_9);
            AppNet.main.addCMD("16650", Fun_65_10);
            AppNet.main.addCMD("16651", Fun_65_11);
            AppNet.main.addCMD("16652", Fun_65_12);
            AppNet.main.addCMD("16653", Fun_65_13);
            AppNet.main.addCMD("16654", Fun_65_14);
            AppNet.main.addCMD("16655", Fun_65_15);
            AppNet.main.addCMD("16656", Fun_65_16);
            AppNet.main.addCMD("16657", Fun_65_17);
            AppNet.main.addCMD("16658", Fun_65_18);
            AppNet.main.addCMD("16659", Fun_65_19);
            AppNet.main.addCMD("16660", Fun_65_20);
            AppNet.main.addCMD("16661", Fun_65_21);
            AppNet.main.addCMD("16662", Fun_65_22);
        }

        /// <summary>My qualifying info.</summary>
        public void request2()
        {
            // Uses the writer although no arguments are passed, unlike request5, request12 and
            // request16, which send an empty stream directly.
            MemoryStream msdata = new MemoryStream();
            Module_65.write_65_2(msdata);
            AppNet.gameNet.send(msdata, 65, 2);
        }

        /// <summary>A page of the qualifying ranking.</summary>
        public void request3(byte page)
        {
            MemoryStream msdata = new MemoryStream();
            // The page is a byte, so only pages 0 to 255; the reply is read by Fun_65_3.
            Module_65.write_65_3(msdata, page);
            AppNet.gameNet.send(msdata, 65, 3);
        }

        /// <summary>Asks for a qualifying match (no fields).</summary>
        public void request5()
        {
            // Sent with no body; the reply, read in Fun_65_5, calls UpdateMatch only when its code
            // is 0.
            AppNet.gameNet.send(new MemoryStream(), 65, 5);
        }

        /// <summary>
        /// Its reply comes back as 65_6, read in Fun_65_6 as the cancel-match message.
        /// </summary>
        public void request6()
        {
            MemoryStream msdata = new MemoryStream();
            Module_65.write_65_6(msdata);
            AppNet.gameNet.send(msdata, 65, 6);
        }

        /// <summary>My finals info (no fields).</summary>
        public void request12()
        {
            AppNet.gameNet.send(new MemoryStream(), 65, 12);
        }

        /// <summary>A page of the finals ranking.</summary>
        public void request13(byte page)
        {
            MemoryStream msdata = new MemoryStream();
            // Same byte limit as request3; the reply is read by Fun_65_13.
            Module_65.write_65_13(msdata, page);
            AppNet.gameNet.send(msdata, 65, 13);
        }

        /// <summary>Asks to enter the finals' battlefield (no fields).</summary>
        public void request16()
        {
            AppNet.gameNet.send(new MemoryStream(), 65, 16);
        }

        /// <summary>After a fight: a living player leaves the copy, a dead one goes back to the city through the revive path; the result screen closes.</summary>
        public void FightEnd()
        {
            // Alive means CurHp above 0: at CurHp 0 or below, the revive path runs instead of
            // quitting the copy.
            if (MeVo.instance.CurHp > 0)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
            // Runs after either branch, so the result screen is closed whichever way the fight
            // ended.
            Singleton<KingWarResultView>.Instance.CloseView();
        }

        private void Fun_65_1(INetData data)
        {
            KingWarRaceStateMsg_65_1 msg = new KingWarRaceStateMsg_65_1();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateState(msg.state);
        }

        private void Fun_65_2(INetData data)
        {
            KingWarQualifyInfoMsg_65_2 msg = new KingWarQualifyInfoMsg_65_2();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdatePrimaryInfo(msg);
        }

        private void Fun_65_3(INetData data)
        {
            KingWarQualifyRankMsg_65_3 msg = new KingWarQualifyRankMsg_65_3();
            msg.read(data.GetMemoryStream());
            // 65_3 and 65_4 call UpdateCrossRankInfo with different message types, so the compiler
            // picks the mode's overload by argument type.
            Singleton<KingWarMode>.Instance.UpdateCrossRankInfo(msg);
        }

        private void Fun_65_4(INetData data)
        {
            KingWarCrossQualifyRankMsg_65_4 msg = new KingWarCrossQualifyRankMsg_65_4();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateCrossRankInfo(msg);
        }

        private void Fun_65_5(INetData data)
        {
            KingWarQualifyMatchMsg_65_5 msg = new KingWarQualifyMatchMsg_65_5();
            msg.read(data.GetMemoryStream());
            // Only code 0 reaches the mode; any other code is shown by ErrorCodeManager and the
            // mode keeps its state. 65_6 and 65_7 follow the same rule.
            if (msg.code == 0)
            {
                Singleton<KingWarMode>.Instance.UpdateMatch();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_65_6(INetData data)
        {
            KingWarCancelMatchMsg_65_6 msg = new KingWarCancelMatchMsg_65_6();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<KingWarMode>.Instance.UpdateCancelMatch();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_65_7(INetData data)
        {
            KingWarQualifyMatchResultMsg_65_7 msg = new KingWarQualifyMatchResultMsg_65_7();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // On success the mode gets the reply's job and name.
                Singleton<KingWarMode>.Instance.UpdateMathOk(msg.job, msg.name);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_65_9(INetData data)
        {
            KingWarFightCountdownMsg_65_9 msg = new KingWarFightCountdownMsg_65_9();
            msg.read(data.GetMemoryStream());
            // Starts the fight countdown from the reply's value; nothing of this reply reaches
            // KingWarMode.
            PkStartCountdownControl.StartCountdown(msg.countdown, null);
        }

        private void Fun_65_10(INetData data)
        {
            KingWarQualifyBattleResultMsg_65_10 msg = new KingWarQualifyBattleResultMsg_65_10();
            msg.read(data.GetMemoryStream());
            // The result view opens first. The flag set after it is true only when the mode's
            // state is ranking at the moment the result arrives, and false once the state has
            // moved on.
            Singleton<KingWarResultView>.Instance.OpenView(msg);
            // Read in OnEnterCity to queue the next match automatically, while the qualifier runs.
            Singleton<KingWarMode>.Instance.AutoMatchNext = Singleton<KingWarMode>.Instance.state == KingWarState.ranking;
        }

        private void Fun_65_11(INetData data)
        {
            KingWarPhaseChangeMsg_65_11 msg = new KingWarPhaseChangeMsg_65_11();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateKingWarUpInfo(msg);
        }

        private void Fun_65_12(INetData data)
        {
            KingWarFinalInfoMsg_65_12 msg = new KingWarFinalInfoMsg_65_12();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsInfo(msg);
        }

        private void Fun_65_13(INetData data)
        {
            KingWarFinalRankMsg_65_13 msg = new KingWarFinalRankMsg_65_13();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsRankInfo(msg);
        }

        private void Fun_65_14(INetData data)
        {
            KingWarRealRecordMsg_65_14 msg = new KingWarRealRecordMsg_65_14();
            msg.read(data.GetMemoryStream());
            // 65_14 and 65_15 both go to UpdateFightInfo, each resolving to the overload for its
            // own message type.
            Singleton<KingWarMode>.Instance.UpdateFightInfo(msg);
        }

        private void Fun_65_15(INetData data)
        {
            KingWarRecordUpdateMsg_65_15 msg = new KingWarRecordUpdateMsg_65_15();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFightInfo(msg);
        }

        private void Fun_65_16(INetData data)
        {
            KingWarFinalMatchMsg_65_16 msg = new KingWarFinalMatchMsg_65_16();
            msg.read(data.GetMemoryStream());
            // Success does nothing here; only a non-zero code is acted on, by showing its error
            // text.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_65_17(INetData data)
        {
            KingWarEncourageInfoMsg_65_17 msg = new KingWarEncourageInfoMsg_65_17();
            msg.read(data.GetMemoryStream());
            // 65_17 and 65_18 share UpdataCheerInfo the same way, by overload on message type.
            Singleton<KingWarMode>.Instance.UpdataCheerInfo(msg);
        }

        private void Fun_65_18(INetData data)
        {
            KingWarUpdateEncourageMsg_65_18 msg = new KingWarUpdateEncourageMsg_65_18();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdataCheerInfo(msg);
        }

        private void Fun_65_19(INetData data)
        {
            KingWarFinalResultMsg_65_19 msg = new KingWarFinalResultMsg_65_19();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalResult(msg);
        }

        private void Fun_65_20(INetData data)
        {
            KingWarFinalTopMsg_65_20 msg = new KingWarFinalTopMsg_65_20();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateFinalsTop3(msg);
        }

        private void Fun_65_21(INetData data)
        {
            KingWarWinnerMsg_65_21 msg = new KingWarWinnerMsg_65_21();
            msg.read(data.GetMemoryStream());
            // Only the role nested in msg.role is passed, not the wrapper that holds it.
            Singleton<KingWarMode>.Instance.UpdateTopRole(msg.role.role);
        }

        private void Fun_65_22(INetData data)
        {
            KingWarQualifyRankInMapMsg_65_22 msg = new KingWarQualifyRankInMapMsg_65_22();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateKingTipsRank(msg);
        }
    }
}
