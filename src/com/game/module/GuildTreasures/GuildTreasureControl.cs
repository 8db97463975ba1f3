/*
 * Connects the guild treasure UI with the server for message module 97. NetListener binds each
 * incoming command key to a handler that reads the matching message from the data stream. Handlers
 * that carry a code show it through ErrorCodeManager when it is positive and then stop; otherwise
 * they pass the payload to the GuildTreasureMode singleton, which raises the update events the
 * views listen to. The public methods write request messages into a MemoryStream and send them
 * with module 97 and a sub-id. Help-list requests page forward using the mode's page and maxPage,
 * and they open a waiting view that the reply handler closes.
 */
using com.game.Public.Confirm;
using Com.Game.Module.Waiting;
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using PCustomDataType;
using Proto;

namespace com.game.module.GuildTreasures
{
    using com.net;
    using com.net.interfaces;
    using com.game.module.test;
    using System.IO;

    class GuildTreasureControl : BaseControl<GuildTreasureControl>
    {
        public GuildTreasureControl()
        {

        }


        protected override void NetListener()
        {
            // Each string key is registered with the handler whose name carries the sub-id 1 to 16
            // in order, so changing a key detaches that reply from its handler.
            AppNet.main.addCMD("24833", CMD_97_1);
            AppNet.main.addCMD("24834", CMD_97_2);
            AppNet.main.addCMD("24835", CMD_97_3);
            AppNet.main.addCMD("24836", CMD_97_4);
            AppNet.main.addCMD("24837", CMD_97_5);
            AppNet.main.addCMD("24838", CMD_97_6);
            AppNet.main.addCMD("24839", CMD_97_7);
            AppNet.main.addCMD("24840", CMD_97_8);
            AppNet.main.addCMD("24841", CMD_97_9);
            AppNet.main.addCMD("24842", CMD_97_10);
            AppNet.main.addCMD("24843", CMD_97_11);
            AppNet.main.addCMD("24844", CMD_97_12);
            AppNet.main.addCMD("24845", CMD_97_13);
            AppNet.main.addCMD("24846", CMD_97_14);
            AppNet.main.addCMD("24847", CMD_97_15);
            AppNet.main.addCMD("24848", CMD_97_16);
        }

        private void CMD_97_16(INetData data)
        {
            var msg = new GuildTreasureRumorDigMsg_97_16();
            msg.read(data.GetMemoryStream());
            // A positive code means failure; on success this handler does nothing further.
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void CMD_97_15(INetData data)
        {
            GuildTreasureNotifyNotRecvHelpMsg_97_15 msg = new GuildTreasureNotifyNotRecvHelpMsg_97_15();
            msg.read(data.GetMemoryStream());
            // The notice is only stored here; the mode sets ShowNeedOpenTips, and the alert
            // appears only when OnNeedOpenTip is called later.
            Singleton<GuildTreasureMode>.Instance.UpdateNotifyNotRecv(msg);
        }

        private void CMD_97_14(INetData data)
        {
            GuildTreasureDiggingDeleteMsg_97_14 msg = new GuildTreasureDiggingDeleteMsg_97_14();
            msg.read(data.GetMemoryStream());
            // The mode removes the entry from whichever list, my digs or help, holds this id.
            Singleton<GuildTreasureMode>.Instance.DeleteDigging(msg.uniqueId);
        }

        private void CMD_97_13(INetData data)
        {
            var msg = new GuildTreasureDiggingUpdateMsg_97_13();
            msg.read(data.GetMemoryStream());
            // Type 0 merges entries into my dig list; any other type only patches help-list
            // entries that are already present.
            Singleton<GuildTreasureMode>.Instance.UpdateDigging(msg.type, msg.list);
        }

        private void CMD_97_12(INetData data)
        {
            var msg = new GuildTreasureNotifyGetRewardMsg_97_12();
            msg.read(data.GetMemoryStream());

            Singleton<GuildTreasureMode>.Instance.UpdateGetReward(msg.type, msg.uniqueId);
        }

        private void CMD_97_11(INetData data)
        {
            var msg = new GuildTreasureGetRewardMsg_97_11();
            msg.read(data.GetMemoryStream());
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success the mode shows the reward goods, lowers its pending-reward count and
            // deletes the dig entry by id.
            Singleton<GuildTreasureMode>.Instance.GetReward(msg.uniqueId);
        }

        private void CMD_97_10(INetData data)
        {
            var msg = new GuildTreasureSpeedupMsg_97_10();
            msg.read(data.GetMemoryStream());
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void CMD_97_9(INetData data)
        {
            var msg = new GuildTreasureGiveHelpMsg_97_9();
            msg.read(data.GetMemoryStream());
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void CMD_97_8(INetData data)
        {
            // The waiting view opened by GetHelpList is closed before the error check, so it also
            // goes away when the reply fails.
            Singleton<WaitingView>.Instance.CloseView();
            var msg = new GuildTreasureHelpListMsg_97_8();
            msg.read(data.GetMemoryStream());
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Page 1 replaces the help list; later pages are appended to it.
            Singleton<GuildTreasureMode>.Instance.UpdateHelpList(msg.page, msg.maxPage, msg.list);
        }

        private void CMD_97_7(INetData data)
        {
            var msg = new GuildTreasureDiggingListMsg_97_7();
            msg.read(data.GetMemoryStream());

            Singleton<GuildTreasureMode>.Instance.UpdateMyTreasure(msg.list);
        }

        private void CMD_97_6(INetData data)
        {
            var msg = new GuildTreasureDigMsg_97_6();
            msg.read(data.GetMemoryStream());
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The table row id combines treasure id and type: treaId 3 and type 2 give 3 * 100 + 2
            // = 302.
            var vo = BaseDataMgr.instance.GetDataById<SysGuildTreasureVo>(msg.treaId * 100u + msg.type);
            // 挖宝成功
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("GuildTreasureControl_100"), GuildTreasureMode.GetColorName(vo.name, msg.star)), "OK_CANCEL", () =>
            {
                var _ms = new MemoryStream();
                // The OK callback captures this reply, so it sends request 16 with this reply's
                // dig id; cancel sends nothing.
                Module_97.write_97_16(_ms, msg.id);
                AppNet.gameNet.send(_ms, 97, 16);
            });
        }

        private void CMD_97_5(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            var msg = new GuildTreasureRefreshStarMsg_97_5();
            msg.read(data.GetMemoryStream());
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            MessageManager.Show(LanguageManager.GetWord("GuildTreasureControl_200"), MessageManager.ShowType.NORMAL);
        }

        private void CMD_97_4(INetData data)
        {
            var msg = new GuildTreasureFreeTimesMsg_97_4();
            msg.read(data.GetMemoryStream());
            Singleton<GuildTreasureMode>.Instance.UpdateRemain(msg.remain);
        }

        private void CMD_97_3(INetData data)
        {
            var msg = new GuildTreasureBuyShovelMsg_97_3();
            msg.read(data.GetMemoryStream());
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        private void CMD_97_2(INetData data)
        {
            var msg = new GuildTreasureShovelInfoMsg_97_2();
            msg.read(data.GetMemoryStream());
            Singleton<GuildTreasureMode>.Instance.UpdateShovel(msg.remain);
        }

        private void CMD_97_1(INetData data)
        {
            var msg = new GuildTreasureInfoMsg_97_1();
            msg.read(data.GetMemoryStream());
            Singleton<GuildTreasureMode>.Instance.UpdateTreasure(msg.list);
        }

        /// <summary>
        /// Sends request 5 with no body fields; its reply is handled by CMD_97_5.
        /// </summary>
        public void Flash()
        {
            MemoryStream ms = new MemoryStream();
            Module_97.write_97_5(ms);
            AppNet.gameNet.send(ms, 97, 5);
        }

        public void BuyShovel()
        {
            MemoryStream ms = new MemoryStream();
            Module_97.write_97_3(ms);
            AppNet.gameNet.send(ms, 97, 3);
        }

        /// <summary>
        /// The dig index goes out as a single byte; CMD_97_6 handles the reply and offers the
        /// follow-up dig request.
        /// </summary>
        public void TreasureDig(byte index)
        {
            var ms = new MemoryStream();
            Module_97.write_97_6(ms, index);
            AppNet.gameNet.send(ms, 97, 6);
        }

        public void GetMyTreasures()
        {
            var ms = new MemoryStream();
            Module_97.write_97_7(ms);
            AppNet.gameNet.send(ms, 97, 7);
        }

        /// <summary>
        /// uniqueId is a dig entry's id; the replies to this request, and to GetReward and HelpOpen
        /// below, come back through CMD_97_10, CMD_97_11 and CMD_97_9.
        /// </summary>
        public void Speedup(uint uniqueId)
        {
            var ms = new MemoryStream();
            Module_97.write_97_10(ms, uniqueId);
            AppNet.gameNet.send(ms, 97, 10);
        }

        public void GetReward(uint uniqueId)
        {
            var ms = new MemoryStream();
            Module_97.write_97_11(ms, uniqueId);
            AppNet.gameNet.send(ms, 97, 11);
        }

        public void HelpOpen(uint uniqueId)
        {
            var ms = new MemoryStream();
            Module_97.write_97_9(ms, uniqueId);
            AppNet.gameNet.send(ms, 97, 9);
        }

        public void GetHelpList()
        {
            // Stops once the last page is loaded: page 3 with maxPage 3 returns early, while
            // maxPage 0 always sends. The request asks for page + 1, so after the help view resets
            // page to 0 the first request is for page 1.
            if (Singleton<GuildTreasureMode>.Instance.maxPage > 0 && Singleton<GuildTreasureMode>.Instance.page >= Singleton<GuildTreasureMode>.Instance.maxPage) return;
            var ms = new MemoryStream();
            Module_97.write_97_8(ms, (ushort)(Singleton<GuildTreasureMode>.Instance.page + 1));
            AppNet.gameNet.send(ms, 97, 8);
            // The waiting view opens only when a request was actually sent, and CMD_97_8 closes
            // it.
            Singleton<WaitingView>.Instance.OpenView();
        }
    }
}
