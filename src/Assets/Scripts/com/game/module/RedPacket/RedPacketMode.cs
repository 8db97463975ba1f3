using System.Collections.Generic;
using com.game.module.test;
using Proto;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// Red packets: the ids of new packets waiting to be opened (54_3; the main screen's red
    /// packet button and dot show while there are any), the packet last opened (54_4), the
    /// result of the last grab (54_9), the diamonds sent in the whole game (54_0) and the pages of
    /// the player's sent and received packets (54_7, 54_8). Raises dataUpdated with its codes.
    /// </summary>
    public class RedPacketMode : BaseMode<RedPacketMode>
    {
        public const int UPDATE_NEW_PACKET = 1;
        public const int UPDATE_PACKET_INFO = 2;
        public const int UPDATE_GRAB = 3;
        public const int UPDATE_INFO = 4;
        public const int UPDATE_RECORDS = 5;

        public List<uint> RedPacketTipsIdList = new List<uint>();
        public RedPacketPacketInfoMsg_54_4 PacketInfo;
        public RedPacketGrabMsg_54_9 GrabInfo;
        /// <summary>The player's totals: sent, received, best luck (54_1).</summary>
        public RedPacketInfoMsg_54_1 Info;
        /// <summary>The packet last opened.</summary>
        public uint PacketId;
        public uint Money;
        public RedPacketSendInfoMsg_54_7 SendRecords;
        public RedPacketRecvInfoMsg_54_8 RecvRecords;

        public bool ShowMainViewTips
        {
            get { return RedPacketTipsIdList.Count > 0; }
        }

        public void UpdateInfo(RedPacketInfoMsg_54_1 msg)
        {
            Info = msg;
            DataUpdate(UPDATE_INFO);
        }

        public void UpdateNewPackets(List<uint> idList)
        {
            foreach (uint id in idList)
            {
                if (!RedPacketTipsIdList.Contains(id))
                {
                    RedPacketTipsIdList.Add(id);
                }
            }
            DataUpdate(UPDATE_NEW_PACKET);
        }

        /// <summary>An opened packet is no longer waiting.</summary>
        public void UpdatePacketInfo(uint packetId, RedPacketPacketInfoMsg_54_4 msg)
        {
            RedPacketTipsIdList.Remove(packetId);
            PacketId = packetId;
            PacketInfo = msg;
            DataUpdate(UPDATE_PACKET_INFO);
        }

        public void UpdateMoney(uint money)
        {
            Money = money;
            DataUpdate(UPDATE_INFO);
        }

        public void UpdateSendRecords(RedPacketSendInfoMsg_54_7 msg)
        {
            SendRecords = msg;
            DataUpdate(UPDATE_RECORDS);
        }

        public void UpdateRecvRecords(RedPacketRecvInfoMsg_54_8 msg)
        {
            RecvRecords = msg;
            DataUpdate(UPDATE_RECORDS);
        }

        public void UpdateGrab(RedPacketGrabMsg_54_9 msg)
        {
            RedPacketTipsIdList.Remove(msg.packetId);
            GrabInfo = msg;
            DataUpdate(UPDATE_GRAB);
        }
    }
}
