/*
 * Shows one received-flower record held by FlowerMode: the sender's name and the times count,
 * blank when no record is held. Opening with readNext first sends request 52_6. The view then
 * draws whatever the mode holds on opening, and redraws whenever the mode reports UPDATE_CODE_6,
 * so a record that comes in after opening still appears. The send button closes this note and
 * opens FlowerView for the sender of the record on screen.
 */
using com.game.module.test;
using Proto;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// The note of flowers received (52_6): who sent them, how many times of that kind; its button
    /// sends flowers back to the sender.
    /// </summary>
    public class FlowerAlertView : BaseView<FlowerAlertView>
    {
        private UILabel labName;
        private UILabel labTimes;

        public override string url
        {
            get { return "UI/Flower/FlowerAlertView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            labName = FindInChild<UILabel>("name");
            labTimes = FindInChild<UILabel>("times");
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            FindInChild<Button>("btn_send").onClick = OnSendClick;
        }

        /// <summary>Opens the note; with readNext the next unread record is asked for first.</summary>
        public void OpenView(bool readNext)
        {
            if (readNext)
            {
                // The request goes out before the view opens; its reply is drawn by DataUpdated
                // when the mode reports UPDATE_CODE_6.
                Singleton<FlowerControl>.Instance.request6();
            }
            OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            ShowRecord();
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<FlowerMode>.Instance.UPDATE_CODE_6)
            {
                ShowRecord();
            }
        }

        private void ShowRecord()
        {
            FlowerReadMsg_52_6 msg = Singleton<FlowerMode>.Instance.ReceiveFlowerMsg;
            // A null record leaves both labels blank instead of dereferencing sender.
            labName.text = msg == null ? string.Empty : msg.sender.name;
            labTimes.text = msg == null ? string.Empty : msg.times.ToString();
        }

        private void OnSendClick(UnityEngine.GameObject go)
        {
            // Read before CloseView so the sender comes from the record on screen; with no record,
            // the note just closes.
            FlowerReadMsg_52_6 msg = Singleton<FlowerMode>.Instance.ReceiveFlowerMsg;
            CloseView();
            if (msg != null)
            {
                Singleton<FlowerView>.Instance.OpenView(msg.sender.roleId);
            }
        }
    }
}
