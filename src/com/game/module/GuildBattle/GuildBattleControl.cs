/*
 * Carries the guild war network traffic of module 55. NetListener binds seventeen command strings
 * to handlers, and each bound handler parses its message from the received stream. It then passes
 * the result to GuildBattleMode, GuildBattleResultView, MatchingView or the message and error
 * popups. The request methods write an optional body into a new MemoryStream and send it with
 * module 55 and a sub-command. StartMatch and GetReward open the waiting view before sending, and
 * Func_55_4 and Func_55_10 close it when their reply is handled.
 */
using Com.Game.Module.Manager;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.module;
using Com.Game.Module.Waiting;

using System.IO;

namespace com.game.module.GuildBattle
{
    public class GuildBattleControl : BaseControl<GuildBattleControl>
    {

        public GuildBattleControl()
        {
        }

        /// <summary>
        /// Each addCMD binds a command string to its handler, which runs when the network layer
        /// delivers that command.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("14081", Func_55_1);
            AppNet.main.addCMD("14084", Func_55_4);
            AppNet.main.addCMD("14085", Func_55_5);
            AppNet.main.addCMD("14086", Func_55_6);
            AppNet.main.addCMD("14087", Func_55_7);
            AppNet.main.addCMD("14088", Func_55_8);
            AppNet.main.addCMD("14089", Func_55_9);
            AppNet.main.addCMD("14090", Func_55_10);
            AppNet.main.addCMD("14091", Func_55_11);
            AppNet.main.addCMD("14092", Func_55_12);
            AppNet.main.addCMD("14093", Func_55_13);
            AppNet.main.addCMD("14094", Func_55_14);
            AppNet.main.addCMD("14096", Func_55_16);
            AppNet.main.addCMD("14097", Func_55_17);
            AppNet.main.addCMD("14098", Func_55_18);
            AppNet.main.addCMD("14099", Func_55_19);
            AppNet.main.addCMD("14100", Func_55_20);
        }

        void Func_55_1(INetData receiveData)
        {
            GuildWarStateMsg_55_1 proto = new GuildWarStateMsg_55_1();
            proto.read(receiveData.GetMemoryStream());

            bool showView = true;
            // State decides the calls: 1 calls BattleStart(1, time), and 2 calls BattleEnd(1). 3
            // or 4 sets the round, calls BattleStart(2, time) and passes true to BattleReady only
            // for 3. 5 calls BattleEnd(2) and clears showView. Example: state 4 with round 2 sets
            // the round to 2, starts 2 and passes false to BattleReady.
            if (proto.state == 1)
            {
                Singleton<GuildBattleMode>.Instance.BattleStart(1, proto.time);
            }
            else if (proto.state == 2)
            {
                Singleton<GuildBattleMode>.Instance.BattleEnd(1);
            }
            else if (proto.state == 3 || proto.state == 4)
            {
                Singleton<GuildBattleMode>.Instance.UpdateRound(proto.round);
                Singleton<GuildBattleMode>.Instance.BattleStart(2, proto.time);
                Singleton<GuildBattleMode>.Instance.BattleReady(proto.state == 3);
            }
            else if (proto.state == 5)
            {
                showView = false;
                Singleton<GuildBattleMode>.Instance.BattleEnd(2);
            }
            // These two calls run for every state, so a state outside 1 to 5 still refreshes the
            // view with showView true and updates canJoin.
            Singleton<GuildBattleMode>.Instance.OnGuildBattleChange(showView);
            Singleton<GuildBattleMode>.Instance.UpdateCanJoin(proto.canJoin);
        }

        void Func_55_20(INetData data)
        {
            GuildWarKillTipsMsg_55_20 msg = new GuildWarKillTipsMsg_55_20();
            msg.read(data.GetMemoryStream());
            // The kill score is appended directly after the localized prefix.
            MessageManager.Show(LanguageManager.GetWord("GuildBattleControl_700") + msg.score, MessageManager.ShowType.NORMAL);
        }

        private void Func_55_16(INetData data)
        {
            GuildWarGiveCollectMsg_55_16 msg = new GuildWarGiveCollectMsg_55_16();
            msg.read(data.GetMemoryStream());
            // A non-zero code shows the error and skips the score message.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("GuildBattleControl_800") + msg.score, MessageManager.ShowType.NORMAL);
        }

        void Func_55_17(INetData data)
        {
            GuildWarBossBornMsg_55_17 msg = new GuildWarBossBornMsg_55_17();
            msg.read(data.GetMemoryStream());
            // The message is parsed, but only a fixed localized text is shown.
            Singleton<GuildBattleMode>.Instance.OnShowMessage(LanguageManager.GetWord("GuildBattleControl_900"));
        }

        void Func_55_18(INetData data)
        {
            GuildWarBossDieMsg_55_18 msg = new GuildWarBossDieMsg_55_18();
            msg.read(data.GetMemoryStream());
            // The format string gets the guild name as {0} and the score as {1}.
            Singleton<GuildBattleMode>.Instance.OnShowMessage(string.Format(LanguageManager.GetWord("GuildBattleControl_1000"), msg.guildName, msg.score));
        }

        void Func_55_19(INetData data)
        {
            GuildWarResultMsg_55_19 msg = new GuildWarResultMsg_55_19();
            msg.read(data.GetMemoryStream());
            // The whole result message goes to GuildBattleResultView, which opens with it.
            Singleton<GuildBattleResultView>.Instance.OpenView(msg);
        }

        private void Func_55_10(INetData data)
        {
            // Closes the waiting view that GetReward opened before looking at the code, so it
            // closes on success and on failure alike.
            Singleton<WaitingView>.Instance.CloseView();
            GuildWarGetRewardMsg_55_10 proto = new GuildWarGetRewardMsg_55_10();
            proto.read(data.GetMemoryStream());
            if (proto.code == 0)
            {
                // Only a zero code updates rewards in GuildBattleMode; any other code shows its
                // error instead.
                Singleton<GuildBattleMode>.Instance.UpdateReward(proto.id);
            }
            else
            {
                ErrorCodeManager.ShowError(proto.code);
            }
        }

        /// <summary>
        /// The rank, role-rank, totem-rank, enter-num and collect requests build their body with
        /// the matching Module_55 writer before sending; the self-info, match, cancel and ready
        /// requests send an empty stream.
        /// </summary>
        public void GetGuildWarRank()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_14(stream);
            AppNet.gameNet.send(stream, 55, 14);
        }

        void Func_55_2(INetData data)
        {
            GuildWarStartMsg_55_2 msg = new GuildWarStartMsg_55_2();
            msg.read(data.GetMemoryStream());

            Singleton<GuildBattleMode>.Instance.BattleStart((byte)msg.type, msg.time);
        }

        void Func_55_3(INetData data)
        {
            GuildWarEndMsg_55_3 msg = new GuildWarEndMsg_55_3();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.BattleEnd(msg.type);
        }

        void Func_55_6(INetData data)
        {
            GuildWarScoreRankMsg_55_6 msg = new GuildWarScoreRankMsg_55_6();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.UpdateRankInfo(msg);
        }

        private int RankListSort(PGuildWarScoreRank p1, PGuildWarScoreRank p2)
        {
            return p1.rank - p2.rank;
        }

        void Func_55_7(INetData data)
        {
            GuildWarSelfInfoMsg_55_7 msg = new GuildWarSelfInfoMsg_55_7();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.UpdateSelfInfo(msg);
        }

        void Func_55_8(INetData data)
        {
            GuildWarRealRecordMsg_55_8 msg = new GuildWarRealRecordMsg_55_8();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.UpdateRealRecord(msg);
        }

        /// <summary>
        /// Opens the waiting view and sends an empty body; Func_55_4 closes that view and, on code
        /// 0, opens MatchingView with CancelMatch as its callback.
        /// </summary>
        public void StartMatch()
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 55, 4);
        }

        /// <summary>
        /// Sends an empty body; Func_55_5 closes MatchingView only when the reply code is 0.
        /// </summary>
        public void CancelMatch()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 55, 5);
        }


        void Func_55_4(INetData data)
        {
            // The waiting view closes before the code is checked, so it closes on either outcome.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            GuildWarStartMatchMsg_55_4 msg = new GuildWarStartMatchMsg_55_4();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<MatchingView>.Instance.OpenView(CancelMatch);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void Func_55_5(INetData data)
        {
            GuildWarCancelMatchMsg_55_5 msg = new GuildWarCancelMatchMsg_55_5();
            msg.read(data.GetMemoryStream());
            // On failure MatchingView stays open and only the error shows.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MatchingView>.Instance.CloseView();
        }

        void Func_55_9(INetData data)
        {
            GuildWarRecordUpdateMsg_55_9 msg = new GuildWarRecordUpdateMsg_55_9();
            msg.read(data.GetMemoryStream());
            // Only the info part of the record update is passed on.
            Singleton<GuildBattleMode>.Instance.UpdateRecord(msg.info);
        }

        public void ImReady()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 55, 10);
        }

        void Func_55_11(INetData data)
        {
            GuildWarTotemRankMsg_55_11 proto = new GuildWarTotemRankMsg_55_11();
            proto.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.OnWarTotemRank(proto.list);
        }

        void Func_55_12(INetData data)
        {
            GuildWarRoleRankMsg_55_12 proto = new GuildWarRoleRankMsg_55_12();
            proto.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.OnWarRoleRank(proto.list);
        }

        void Func_55_13(INetData data)
        {
            GuildWarEnterNumMsg_55_13 proto = new GuildWarEnterNumMsg_55_13();
            proto.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.OnEnterNum(proto.num);
        }

        void Func_55_14(INetData data)
        {
            GuildWarRankMsg_55_14 proto = new GuildWarRankMsg_55_14();
            proto.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.OnWarRank(proto.info);
        }

        void Func_55_15(INetData data)
        {
            GuildWarFlagMsg_55_15 proto = new GuildWarFlagMsg_55_15();
            proto.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.OnGuildBattleChange(proto.flag);
        }

        public void GetSelfInfo()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 55, 7);
        }

        /// <summary>
        /// Unlike the empty-body requests, this body carries the requested page.
        /// </summary>
        internal void GetRankInfo(byte page)
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_6(stream, page);
            AppNet.gameNet.send(stream, 55, 6);
        }

        /// <summary>
        /// The id list goes into the body; the waiting view opened here is closed by Func_55_10
        /// whatever the reply code.
        /// </summary>
        internal void GetReward(List<ushort> id)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_10(stream, id);
            AppNet.gameNet.send(stream, 55, 10);
        }

        public void GetGuildWarRoleRank()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_12(stream);
            AppNet.gameNet.send(stream, 55, 12);
        }

        public void GetGuildWarTotemRank()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_11(stream);
            AppNet.gameNet.send(stream, 55, 11);
        }

        public void GetGuildEnterNum()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_13(stream);
            AppNet.gameNet.send(stream, 55, 13);
        }

        public void GiveCollect()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_16(stream);
            AppNet.gameNet.send(stream, 55, 16);
        }
    }
}
