using System.IO;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// Client side of protocol module 54 (red packets): the player's totals, new packets, a
    /// packet's info and grabs go to RedPacketMode; sends packets and opens them.
    /// </summary>
    public class RedPacketControl : BaseControl<RedPacketControl>
    {
        private uint openingPacketId;

        protected override void NetListener()
        {
            AppNet.main.addCMD("13825", Fun_54_1);
            AppNet.main.addCMD("13826", Fun_54_2);
            AppNet.main.addCMD("13827", Fun_54_3);
            AppNet.main.addCMD("13828", Fun_54_4);
            AppNet.main.addCMD("13833", Fun_54_9);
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
            }
            else
            {
                // A packet that is gone waits no more.
                Singleton<RedPacketMode>.Instance.RedPacketTipsIdList.Remove(openingPacketId);
                ErrorCodeManager.ShowError(msg.code);
            }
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
    }
}
