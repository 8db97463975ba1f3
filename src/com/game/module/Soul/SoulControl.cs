/*
 * Networking for soul module 81. It registers one handler per server command; each string id
 * equals 81*256 plus the sub-command, e.g. 20737 = 20736 + 1 for Fun_81_1. Each handler decodes
 * its message, then updates SoulMode or shows errors and messages. Some handlers also close the
 * waiting view. The request methods write a body through Module_81 and send it with module 0x51
 * (81) and the matching sub-command. request3 and request4 record a repository in a field, which
 * the failure handlers for those sub-commands later pass to SoulMode for a refresh.
 */
namespace Com.Game.Module.Soul
{
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using Com.Game.Module.Waiting;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using System.IO;

    internal class SoulControl : BaseControl<SoulControl>
    {
        private byte fromRepos;
        private byte fromRepos1;

        /// <summary>
        /// Initialises SoulMode config first, then maps each command id to its handler.
        /// </summary>
        protected override void NetListener()
        {
            Singleton<SoulMode>.Instance.InitConfig();
            AppNet.main.addCMD("20737", new NetMsgCallback(this.Fun_81_1));
            AppNet.main.addCMD("20738", new NetMsgCallback(this.Fun_81_2));
            AppNet.main.addCMD("20739", new NetMsgCallback(this.Fun_81_3));
            AppNet.main.addCMD("20740", new NetMsgCallback(this.Fun_81_4));
            AppNet.main.addCMD("20741", new NetMsgCallback(this.Fun_81_5));
            AppNet.main.addCMD("20742", new NetMsgCallback(this.Fun_81_6));
            AppNet.main.addCMD("20743", new NetMsgCallback(this.Fun_81_7));
            AppNet.main.addCMD("20744", new NetMsgCallback(this.Fun_81_8));
            AppNet.main.addCMD("20745", new NetMsgCallback(this.Fun_81_9));
            AppNet.main.addCMD("20746", new NetMsgCallback(this.Fun_81_10));
            AppNet.main.addCMD("20747", new NetMsgCallback(this.Fun_81_11));
            AppNet.main.addCMD("20748", new NetMsgCallback(this.Fun_81_12));
            AppNet.main.addCMD("20749", new NetMsgCallback(this.Fun_81_13));
        }

        /// <summary>
        /// The decoded soul list goes to SoulMode.UpdateSoulList as a whole.
        /// </summary>
        private void Fun_81_1(INetData data)
        {
            SoulInfoMsg_81_1 msg = new SoulInfoMsg_81_1();
            msg.read(data.GetMemoryStream());
            Singleton<SoulMode>.Instance.UpdateSoulList(msg);
        }

        private void Fun_81_10(INetData data)
        {
            SoulMonsterMsg_81_10 msg = new SoulMonsterMsg_81_10();
            msg.read(data.GetMemoryStream());
            Singleton<SoulMode>.Instance.UpdateSoulMonsterId(msg.id);
        }

        /// <summary>
        /// Closes the waiting view for either outcome. On success, a message with the soul's name
        /// and eaten exp appears only when the soul id is in config and eatExp is positive.
        /// </summary>
        private void Fun_81_11(INetData data)
        {
            SoulOneKeyHuntMsg_81_11 msg = new SoulOneKeyHuntMsg_81_11();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                SysSoul dataById = BaseDataMgr.instance.GetDataById<SysSoul>(msg.soulId);
                if ((dataById != null) && (msg.eatExp > 0))
                {
                    MessageManager.Show(string.Format(LanguageManager.GetWord("SoulControl_200"), dataById.name, msg.eatExp), MessageManager.ShowType.NORMAL);
                }
            }
        }

        /// <summary>
        /// Only closes the waiting view and reports a nonzero code; success needs no further
        /// handling here.
        /// </summary>
        private void Fun_81_12(INetData data)
        {
            SoulCatchMsg_81_12 msg = new SoulCatchMsg_81_12();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_81_13(INetData data)
        {
            SoulCatchTimesMsg_81_13 msg = new SoulCatchTimesMsg_81_13();
            msg.read(data.GetMemoryStream());
            Singleton<SoulMode>.Instance.UpdateCatchTimes(msg);
        }

        private void Fun_81_2(INetData data)
        {
            SoulDeleteMsg_81_2 msg = new SoulDeleteMsg_81_2();
            msg.read(data.GetMemoryStream());
            Singleton<SoulMode>.Instance.RemoveSoul(msg);
        }

        /// <summary>
        /// On failure, asks SoulMode to refresh the repository recorded by the last request3, then
        /// shows the error.
        /// </summary>
        private void Fun_81_3(INetData data)
        {
            SoulMoveMsg_81_3 msg = new SoulMoveMsg_81_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                Singleton<SoulMode>.Instance.DataUpdateWithParam(Singleton<SoulMode>.Instance.UPDATE_1, (SoulRepos) this.fromRepos);
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Same as the move failure, but uses the reposB recorded by the last request4.
        /// </summary>
        private void Fun_81_4(INetData data)
        {
            SoulEateMsg_81_4 msg = new SoulEateMsg_81_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                Singleton<SoulMode>.Instance.DataUpdateWithParam(Singleton<SoulMode>.Instance.UPDATE_1, (SoulRepos) this.fromRepos1);
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_81_5(INetData data)
        {
            SoulOneKeyEateMsg_81_5 msg = new SoulOneKeyEateMsg_81_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Closes the waiting view and reports a nonzero code.
        /// </summary>
        private void Fun_81_6(INetData data)
        {
            SoulHuntMsg_81_6 msg = new SoulHuntMsg_81_6();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// On success, shows a fixed confirmation message.
        /// </summary>
        private void Fun_81_7(INetData data)
        {
            SoulExchangeMsg_81_7 msg = new SoulExchangeMsg_81_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SoulControl_100"), MessageManager.ShowType.NORMAL);
            }
        }

        private void Fun_81_8(INetData data)
        {
            SoulCrystalInfoMsg_81_8 msg = new SoulCrystalInfoMsg_81_8();
            msg.read(data.GetMemoryStream());
            Singleton<SoulMode>.Instance.UpdateSoulCrystal(msg.num);
        }

        private void Fun_81_9(INetData data)
        {
            SoulChipInfoMsg_81_9 msg = new SoulChipInfoMsg_81_9();
            msg.read(data.GetMemoryStream());
            Singleton<SoulMode>.Instance.UpdateSoulChip(msg.num);
        }

        /// <summary>
        /// Each request builds a new stream, writes through Module_81 and sends with the
        /// sub-command number of the handler that decodes its reply.
        /// </summary>
        public void request1(byte repos)
        {
            MemoryStream stream = new MemoryStream();
            Module_81.write_81_1(stream, repos);
            AppNet.gameNet.send(stream, 0x51, 1);
        }

        public void request11(byte autoEatType)
        {
            MemoryStream stream = new MemoryStream();
            Module_81.write_81_11(stream, autoEatType);
            AppNet.gameNet.send(stream, 0x51, 11);
        }

        public void request12()
        {
            MemoryStream stream = new MemoryStream();
            Module_81.write_81_12(stream);
            AppNet.gameNet.send(stream, 0x51, 12);
        }

        /// <summary>
        /// Only one pending move is remembered, so a second request3 before the first reply
        /// overwrites fromRepos.
        /// </summary>
        public void request3(byte fromRepos, uint id, byte toRepos, ushort pos)
        {
            this.fromRepos = fromRepos;
            MemoryStream stream = new MemoryStream();
            Module_81.write_81_3(stream, fromRepos, id, toRepos, pos);
            AppNet.gameNet.send(stream, 0x51, 3);
        }

        /// <summary>
        /// Records reposB rather than reposA for the failure refresh in Fun_81_4.
        /// </summary>
        public void request4(byte reposA, uint ida, byte reposB, uint idb)
        {
            this.fromRepos1 = reposB;
            MemoryStream stream = new MemoryStream();
            Module_81.write_81_4(stream, reposA, ida, reposB, idb);
            AppNet.gameNet.send(stream, 0x51, 4);
        }

        /// <summary>
        /// Always writes 1 before id and autoEatType.
        /// </summary>
        public void request5(uint id, byte autoEatType)
        {
            MemoryStream stream = new MemoryStream();
            Module_81.write_81_5(stream, 1, id, autoEatType);
            AppNet.gameNet.send(stream, 0x51, 5);
        }

        public void request6()
        {
            MemoryStream stream = new MemoryStream();
            Module_81.write_81_6(stream);
            AppNet.gameNet.send(stream, 0x51, 6);
        }

        public void request7(uint soulId)
        {
            MemoryStream stream = new MemoryStream();
            Module_81.write_81_7(stream, soulId);
            AppNet.gameNet.send(stream, 0x51, 7);
        }
    }
}
