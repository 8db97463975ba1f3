/*
 * Drives the red packet screen from RedPacketMode. Opening asks for the totals with request1 and
 * draws what the mode holds at once. After that, each mode update code redraws only its own part:
 * the totals, the opened packet, or the sent-packet record. The grab button and the send form go
 * out through RedPacketControl. A grab counts as done only when the mode's grab result names the
 * packet now open. The record panel starts hidden and asks for page 1 each time it is shown.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// The red packet screen: the game's and the player's totals (asked for on opening), the form
    /// to send packets to the world or the guild: diamonds, number of packets and blessing words;
    /// the packet opened (its words, grabbed by its button, then the diamonds got) and the record
    /// (RedPacketSubViewType.record) of the packets sent and received.
    /// </summary>
    public class RedPacketView : BaseView<RedPacketView>
    {
        private UILabel labSendMoney;
        private UILabel labSendPacket;
        private UILabel labReceiveDiam;
        private UILabel labReceivePacket;
        private UILabel labBestLuck;
        private UIInput inputMoney;
        private UIInput inputNum;
        private UIInput inputWords;
        private UIToggle toggleGuild;
        private UILabel labMoney;
        private GameObject packet;
        private UILabel labWords;
        private UILabel labGrabbed;
        private Button btnGrab;
        private GameObject record;
        private GameObject recordItem;
        private UILabel labRecvNum;

        public override string url
        {
            get { return "UI/RedPacket/RedPacketView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            labSendMoney = FindInChild<UILabel>("info/sendMoney");
            labSendPacket = FindInChild<UILabel>("info/sendPacket");
            labReceiveDiam = FindInChild<UILabel>("info/receiveDiam");
            labReceivePacket = FindInChild<UILabel>("info/receivePacket");
            labBestLuck = FindInChild<UILabel>("info/bestLuck");
            inputMoney = FindInChild<UIInput>("send/money");
            inputNum = FindInChild<UIInput>("send/num");
            inputWords = FindInChild<UIInput>("send/words");
            toggleGuild = FindInChild<UIToggle>("send/guild");
            FindInChild<Button>("send/btn_send").onClick = OnSendClick;
            labMoney = FindInChild<UILabel>("info/money");
            packet = FindChild("packet");
            labWords = FindInChild<UILabel>("packet/words");
            labGrabbed = FindInChild<UILabel>("packet/diam");
            btnGrab = FindInChild<Button>("packet/btn_grab");
            // The packet id is read at click time, so the grab goes for whichever packet the mode
            // holds then.
            btnGrab.onClick = go => Singleton<RedPacketControl>.Instance.request9(Singleton<RedPacketMode>.Instance.PacketId);
            record = FindChild("record");
            recordItem = FindChild("record/grid/item");
            labRecvNum = FindInChild<UILabel>("record/recvNum");
            // Hidden after recordItem is found, so the record panel starts closed and the first
            // toggle opens it.
            record.SetActive(false);
            FindInChild<Button>("btn_record").onClick = OnRecordClick;
        }

        protected override void HandleAfterOpenView()
        {
            // Sent before drawing; the draws below show what the mode already holds, and
            // DataUpdated redraws the totals on UPDATE_INFO.
            Singleton<RedPacketControl>.Instance.request1();
            ShowInfo();
            ShowPacket();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == RedPacketMode.UPDATE_INFO)
            {
                ShowInfo();
            }
            else if (code == RedPacketMode.UPDATE_PACKET_INFO || code == RedPacketMode.UPDATE_GRAB)
            {
                // Grab results redraw the packet too, so the grab button and the diamonds got
                // change together.
                ShowPacket();
            }
            else if (code == RedPacketMode.UPDATE_RECORDS)
            {
                ShowRecords();
            }
        }

        private void ShowInfo()
        {
            RedPacketInfoMsg_54_1 info = Singleton<RedPacketMode>.Instance.Info;
            // With no totals yet the five labels are blank; the money label is filled either way.
            labSendMoney.text = info == null ? string.Empty : info.sendMoney.ToString();
            labSendPacket.text = info == null ? string.Empty : info.sendPacket.ToString();
            labReceiveDiam.text = info == null ? string.Empty : info.receiveDiam.ToString();
            labReceivePacket.text = info == null ? string.Empty : info.receivePacket.ToString();
            labBestLuck.text = info == null ? string.Empty : info.bestLuck.ToString();
            labMoney.text = Singleton<RedPacketMode>.Instance.Money.ToString();
        }

        /// <summary>The packet opened, until grabbed; a grab of it shows the diamonds got.</summary>
        private void ShowPacket()
        {
            RedPacketMode mode = Singleton<RedPacketMode>.Instance;
            packet.SetActive(mode.PacketInfo != null);
            if (mode.PacketInfo == null)
            {
                return;
            }
            labWords.text = mode.PacketInfo.blessWords;
            // The grab shown must be of this packet: a grab of packet 5 leaves packet 6 with its
            // button on and no diamonds.
            bool grabbed = mode.GrabInfo != null && mode.GrabInfo.packetId == mode.PacketId;
            btnGrab.isEnabled = !grabbed;
            labGrabbed.text = grabbed ? mode.GrabInfo.receiveDiam.ToString() : string.Empty;
        }

        private void OnRecordClick(GameObject go)
        {
            // Toggles the panel; records are asked for only when it opens, and always for page 1.
            record.SetActive(!record.activeSelf);
            if (record.activeSelf)
            {
                Singleton<RedPacketControl>.Instance.requestRecords(1);
            }
        }

        /// <summary>A row a packet sent (its diamonds, and how many of its packets are taken), and the number received.</summary>
        private void ShowRecords()
        {
            RedPacketMode mode = Singleton<RedPacketMode>.Instance;
            labRecvNum.text = mode.RecvRecords == null ? string.Empty : mode.RecvRecords.list.Count.ToString();
            // With no send records held, an empty list is used, so every row is hidden.
            List<PSendRedPacket> sent = mode.SendRecords == null ? new List<PSendRedPacket>() : mode.SendRecords.list;
            Transform grid = recordItem.transform.parent;
            // Runs over the larger of the record count and the existing rows. With 5 rows and 3
            // records, rows 3 and 4 are hidden rather than destroyed; with 3 rows and 5 records,
            // two rows are cloned from the template.
            for (int i = 0; i < Mathf.Max(sent.Count, grid.childCount); i++)
            {
                // Existing grid children are used first, so the template, itself one of the grid's
                // children, can be reused as a row.
                GameObject row = i < grid.childCount ? grid.GetChild(i).gameObject : NGUITools.AddChild(grid.gameObject, recordItem);
                row.SetActive(i < sent.Count);
                if (i < sent.Count)
                {
                    // Four-digit names keep rows in order, so row 12 is named 0012.
                    row.name = i.ToString("d4");
                    NGUITools.FindInChild<UILabel>(row, "money").text = sent[i].money.ToString();
                    // A packet with 3 of 10 taken shows 3/10.
                    NGUITools.FindInChild<UILabel>(row, "num").text = sent[i].recvNum + "/" + sent[i].packetNum;
                }
            }
            grid.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>Sends only with a whole number of diamonds and of packets (1 to 255).</summary>
        private void OnSendClick(GameObject go)
        {
            uint money;
            byte packetNum;
            // TryParse rejects text and negatives, and for packets anything above 255; zero of
            // either is rejected too, and the click then does nothing.
            if (!uint.TryParse(inputMoney.value, out money) || !byte.TryParse(inputNum.value, out packetNum) || money == 0 || packetNum == 0)
            {
                return;
            }
            // The guild toggle chooses the guild type, otherwise the world type.
            byte type = (byte)(toggleGuild.value ? RedPacketType.Guild : RedPacketType.World);
            Singleton<RedPacketControl>.Instance.request2(type, money, packetNum, inputWords.value);
        }
    }
}
