using com.game.module.test;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.RedPacket
{
    /// <summary>
    /// The red packet screen: the player's totals (asked for on opening) and the form to send
    /// packets to the world or the guild: diamonds, number of packets and blessing words.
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
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<RedPacketControl>.Instance.request1();
            ShowInfo();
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
        }

        private void ShowInfo()
        {
            RedPacketInfoMsg_54_1 info = Singleton<RedPacketMode>.Instance.Info;
            labSendMoney.text = info == null ? string.Empty : info.sendMoney.ToString();
            labSendPacket.text = info == null ? string.Empty : info.sendPacket.ToString();
            labReceiveDiam.text = info == null ? string.Empty : info.receiveDiam.ToString();
            labReceivePacket.text = info == null ? string.Empty : info.receivePacket.ToString();
            labBestLuck.text = info == null ? string.Empty : info.bestLuck.ToString();
        }

        /// <summary>Sends only with a whole number of diamonds and of packets (1 to 255).</summary>
        private void OnSendClick(GameObject go)
        {
            uint money;
            byte num;
            if (!uint.TryParse(inputMoney.value, out money) || !byte.TryParse(inputNum.value, out num) || money == 0 || num == 0)
            {
                return;
            }
            byte type = (byte)(toggleGuild.value ? RedPacketType.Guild : RedPacketType.World);
            Singleton<RedPacketControl>.Instance.request2(type, money, num, inputWords.value);
        }
    }
}
