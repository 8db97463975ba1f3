using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// Client side of protocol module 54 (red packets): the game's and the player's totals, new
    /// packets, a packet's info, grabs and the records of sent and received packets go to
    /// RedPacketMode; sends packets, opens them (the red packet screen shows the one opened) and
    /// grabs them.
    /// </summary>
    public class RedPacketControl : BaseControl<RedPacketControl>
    {
        private uint openingPacketId;

        protected override void NetListener()
        {
            AppNet.main.addCMD("13824", Fun_54_0);
            AppNet.main.addCMD("13825", Fun_54_1);
            AppNet.main.addCMD("13826", Fun_54_2);
            AppNet.main.addCMD("13827", Fun_54_3);
            AppNet.main.addCMD("13828", Fun_54_4);
            AppNet.main.addCMD("13831", Fun_54_7);
            AppNet.main.addCMD("13832", Fun_54_8);
            AppNet.main.addCMD("13833", Fun_54_9);
            AppNet.main.addCMD("13834", Fun_54_10);
        }

        /// <summary>Asks for the player's red packet totals.</summary>
        public void request1()
        {
            MemoryStream msdata = new MemoryStream();
            Module_54.write_54_1(msdata);
            AppNet.gameNet.send(msdata, 54, 1);
        }

        /// <summary>Sends money diamonds as num packets of type (RedPacketType) with the words.</summary>
        public void request2(byte type, uint money, byte num, string words)
        {
            MemoryStream msdata = new MemoryStream();
            Module_54.write_54_2(msdata, type, money, num, words);
            AppNet.gameNet.send(msdata, 54, 2);
        }

        /// <summary>Asks for the packet's info.</summary>
        public void request4(uint packetId)
        {
            openingPacketId = packetId;
            MemoryStream msdata = new MemoryStream();
            Module_54.write_54_4(msdata, packetId);
            AppNet.gameNet.send(msdata, 54, 4);
        }

        /// <summary>Asks for a page of the packets the player sent (7) or received (8).</summary>
        public void requestRecords(byte page)
        {
            MemoryStream msdata = new MemoryStream();
            Module_54.write_54_7(msdata, page);
            AppNet.gameNet.send(msdata, 54, 7);
            msdata = new MemoryStream();
            Module_54.write_54_8(msdata, page);
            AppNet.gameNet.send(msdata, 54, 8);
        }

        /// <summary>Grabs the packet.</summary>
        public void request9(uint packetId)
        {
            MemoryStream msdata = new MemoryStream();
            Module_54.write_54_9(msdata, packetId);
            AppNet.gameNet.send(msdata, 54, 9);
        }

        private void Fun_54_0(INetData data)
        {
            RedPacketMoneyMsg_54_0 msg = new RedPacketMoneyMsg_54_0();
            msg.read(data.GetMemoryStream());
            Singleton<RedPacketMode>.Instance.UpdateMoney(msg.packetMoney);
        }

        private void Fun_54_1(INetData data)
        {
            RedPacketInfoMsg_54_1 msg = new RedPacketInfoMsg_54_1();
            msg.read(data.GetMemoryStream());
            Singleton<RedPacketMode>.Instance.UpdateInfo(msg);
        }

        /// <summary>A packet sent changes the totals, so they are asked for again.</summary>
        private void Fun_54_2(INetData data)
        {
            RedPacketPresentPacketMsg_54_2 msg = new RedPacketPresentPacketMsg_54_2();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                request1();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_54_3(INetData data)
        {
            RedPacketNewMsg_54_3 msg = new RedPacketNewMsg_54_3();
            msg.read(data.GetMemoryStream());
            Singleton<RedPacketMode>.Instance.UpdateNewPackets(msg.idList);
        }

        private void Fun_54_4(INetData data)
        {
            RedPacketPacketInfoMsg_54_4 msg = new RedPacketPacketInfoMsg_54_4();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<RedPacketMode>.Instance.UpdatePacketInfo(openingPacketId, msg);
                Singleton<RedPacketView>.Instance.OpenView();
            }
            else
            {
                // A packet that is gone waits no more.
                Singleton<RedPacketMode>.Instance.RedPacketTipsIdList.Remove(openingPacketId);
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void Fun_54_7(INetData data)
        {
            RedPacketSendInfoMsg_54_7 msg = new RedPacketSendInfoMsg_54_7();
            msg.read(data.GetMemoryStream());
            Singleton<RedPacketMode>.Instance.UpdateSendRecords(msg);
        }

        private void Fun_54_8(INetData data)
        {
            RedPacketRecvInfoMsg_54_8 msg = new RedPacketRecvInfoMsg_54_8();
            msg.read(data.GetMemoryStream());
            Singleton<RedPacketMode>.Instance.UpdateRecvRecords(msg);
        }

        private void Fun_54_9(INetData data)
        {
            RedPacketGrabMsg_54_9 msg = new RedPacketGrabMsg_54_9();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<RedPacketMode>.Instance.UpdateGrab(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>Someone grabbed a packet: who, and how many diamonds.</summary>
        private void Fun_54_10(INetData data)
        {
            RedPacketNotifyGrabedMsg_54_10 msg = new RedPacketNotifyGrabedMsg_54_10();
            msg.read(data.GetMemoryStream());
            MessageManager.Show(string.Format(LanguageManager.GetWord("RedPacketControl_100"), msg.name, msg.diam));
        }
    }
}
