/*
 * Connects the module 98 guild slay messages to GuildSlayMode. NetListener registers one handler
 * for each reply command. Each handler reads its message from the stream and passes it, or some of
 * its fields, to the mode. Replies that carry a code go through Failed first and stop there unless
 * the code is 0. The request methods write a body with the matching Module_98 writer and send it
 * under module 98. After a successful buy or strengthen, the handler sends a request again so the
 * mode gets fresh data.
 */
using System.IO;
using com.game.module.test;
using com.net.interfaces;
using com.game.cmd;
using Proto;

namespace com.game.module.GuildSlay
{
    /// <summary>
    /// The guild slay event (module 98): sends the info, rank and battle requests and hands each
    /// reply to GuildSlayMode. A reply with a non-zero code only shows the error.
    /// </summary>
    class GuildSlayControl : BaseControl<GuildSlayControl>
    {
        /// <summary>
        /// The singleton is fetched on every access, so handlers always reach the current
        /// GuildSlayMode instance.
        /// </summary>
        private GuildSlayMode Mode { get { return Singleton<GuildSlayMode>.Instance; } }

        protected override void NetListener()
        {
            // Replies reuse the request command numbers; e.g. GetInfo sends (98, 2) and its answer
            // arrives at Fun_98_2.
            AppNet.main.addCMD(CMD.CMD_98_1, Fun_98_1);
            AppNet.main.addCMD(CMD.CMD_98_2, Fun_98_2);
            AppNet.main.addCMD(CMD.CMD_98_3, Fun_98_3);
            AppNet.main.addCMD(CMD.CMD_98_4, Fun_98_4);
            AppNet.main.addCMD(CMD.CMD_98_5, Fun_98_5);
            AppNet.main.addCMD(CMD.CMD_98_6, Fun_98_6);
            AppNet.main.addCMD(CMD.CMD_98_7, Fun_98_7);
            AppNet.main.addCMD(CMD.CMD_98_9, Fun_98_9);
            AppNet.main.addCMD(CMD.CMD_98_10, Fun_98_10);
            AppNet.main.addCMD(CMD.CMD_98_11, Fun_98_11);
            AppNet.main.addCMD(CMD.CMD_98_12, Fun_98_12);
        }

        private static bool Failed(ushort code)
        {
            // A non-zero code is shown through ErrorCodeManager before the caller learns the
            // request failed.
            if (code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(code);
            }
            return code != 0;
        }

        private void Fun_98_1(INetData data)
        {
            GuildSlayStateMsg_98_1 msg = new GuildSlayStateMsg_98_1();
            msg.read(data.GetMemoryStream());
            // Only the state and remaining time are passed on, not the message object.
            Mode.OnState(msg.state, msg.restTime);
        }

        private void Fun_98_2(INetData data)
        {
            GuildSlayInfoMsg_98_2 msg = new GuildSlayInfoMsg_98_2();
            msg.read(data.GetMemoryStream());
            Mode.OnInfo(msg.availRoundTimes, msg.countdownTime, msg.buyRoundTimes);
        }

        private void Fun_98_3(INetData data)
        {
            GuildSlayMyRankInfoMsg_98_3 msg = new GuildSlayMyRankInfoMsg_98_3();
            msg.read(data.GetMemoryStream());
            Mode.OnMyRank(msg);
        }

        private void Fun_98_4(INetData data)
        {
            GuildSlayBossHpMsg_98_4 msg = new GuildSlayBossHpMsg_98_4();
            msg.read(data.GetMemoryStream());
            Mode.OnBossHp(msg);
        }

        /// <summary>A bought round changes the round counts, so the info is asked again.</summary>
        private void Fun_98_5(INetData data)
        {
            GuildSlayBuyRoundTimesMsg_98_5 msg = new GuildSlayBuyRoundTimesMsg_98_5();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                GetInfo();
            }
        }

        private void Fun_98_6(INetData data)
        {
            GuildSlayBattleInfoMsg_98_6 msg = new GuildSlayBattleInfoMsg_98_6();
            msg.read(data.GetMemoryStream());
            Mode.OnBattleInfo(msg);
        }

        private void Fun_98_7(INetData data)
        {
            GuildSlayAttackMsg_98_7 msg = new GuildSlayAttackMsg_98_7();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.OnHurt(msg);
            }
        }

        private void Fun_98_9(INetData data)
        {
            GuildSlayRankMsg_98_9 msg = new GuildSlayRankMsg_98_9();
            msg.read(data.GetMemoryStream());
            Mode.OnRank(msg);
        }

        /// <summary>Strengthening changes the board state, so the battle info is asked again.</summary>
        private void Fun_98_10(INetData data)
        {
            GuildSlayStrenMsg_98_10 msg = new GuildSlayStrenMsg_98_10();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                GetBattleInfo();
            }
        }

        private void Fun_98_11(INetData data)
        {
            GuildSlayStartBattleMsg_98_11 msg = new GuildSlayStartBattleMsg_98_11();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code))
            {
                Mode.OnStart();
            }
        }

        private void Fun_98_12(INetData data)
        {
            GuildSlayPersonalRankMsg_98_12 msg = new GuildSlayPersonalRankMsg_98_12();
            msg.read(data.GetMemoryStream());
            Mode.OnPersonalRank(msg);
        }

        private static void Send(byte cmd, MemoryStream msdata)
        {
            AppNet.gameNet.send(msdata, 98, cmd);
        }

        public void GetInfo()
        {
            MemoryStream msdata = new MemoryStream();
            Module_98.write_98_2(msdata);
            Send(2, msdata);
        }

        public void GetMyRankInfo()
        {
            MemoryStream msdata = new MemoryStream();
            Module_98.write_98_3(msdata);
            Send(3, msdata);
        }

        public void GetBossHp()
        {
            MemoryStream msdata = new MemoryStream();
            Module_98.write_98_4(msdata);
            Send(4, msdata);
        }

        public void GetBattleInfo()
        {
            MemoryStream msdata = new MemoryStream();
            Module_98.write_98_6(msdata);
            Send(6, msdata);
        }

        /// <summary>Asks for the page after the stored one (page 1 after the view reset it to 0), while pages remain.</summary>
        public void GetRankList()
        {
            // Page 0 means nothing loaded yet, so page 1 is asked. For example, page 2 of PageSum
            // 4 asks page 3, and page 4 of 4 sends nothing.
            if (Mode.Page > 0 && Mode.Page >= Mode.PageSum)
            {
                return;
            }
            MemoryStream msdata = new MemoryStream();
            Module_98.write_98_9(msdata, (byte)(Mode.Page + 1));
            Send(9, msdata);
        }

        public void GetPersonalRank()
        {
            // The personal rank uses its own page and sum fields, so the two rank lists page
            // independently with the same rule.
            if (Mode.Personal_Page > 0 && Mode.Personal_Page >= Mode.Personal_PageSum)
            {
                return;
            }
            MemoryStream msdata = new MemoryStream();
            Module_98.write_98_12(msdata, (byte)(Mode.Personal_Page + 1));
            Send(12, msdata);
        }

        public void BuyRoundTimes()
        {
            MemoryStream msdata = new MemoryStream();
            Module_98.write_98_5(msdata);
            Send(5, msdata);
        }

        /// <summary>Attacks with the linked tiles, each as its x (key) and y (val).</summary>
        public void Attack(System.Collections.Generic.List<PCustomDataType.PKeyValue> link)
        {
            MemoryStream msdata = new MemoryStream();
            // The tiles are written in list order, each as a key/value pair.
            Module_98.write_98_7(msdata, link);
            Send(7, msdata);
        }

        public void Stren()
        {
            MemoryStream msdata = new MemoryStream();
            Module_98.write_98_10(msdata);
            Send(10, msdata);
        }

        public void StartBattle()
        {
            MemoryStream msdata = new MemoryStream();
            Module_98.write_98_11(msdata);
            Send(11, msdata);
        }
    }
}
