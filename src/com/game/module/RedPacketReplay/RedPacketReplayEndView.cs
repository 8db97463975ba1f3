// 抢红包的结束界面
namespace com.game.module.RedPacketReplay
{
    using com.game.module.test;
    using UnityEngine;

    /// <summary>
    /// Result window on the top layer, destroyed when closed. The text it shows is held in content
    /// and copied to labelContent after each open.
    /// </summary>
    class RedPacketReplayEndView : BaseView<RedPacketReplayEndView>
    {
        private UILabel labelContent;
        private string content;
        public override string url
        {
            get
            {
                return "UI/RedPacketReplay/RedPacketReplayEndView.assetbundle";
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            base.Init();
            labelContent = FindInChild<UILabel>("content");
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o) {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            labelContent.text = content;
        }

        /// <summary>
        /// Leaves the view closed, so it can never be shown through this entry point without
        /// content being set.
        /// </summary>
        public override void OpenView()
        {
            Debug.LogError("请调用OpenView(String)");
        }

        /// <summary>
        /// Stores the text before calling base.OpenView so that HandleAfterOpenView reads the new
        /// value. Each call overwrites the previous text.
        /// </summary>
        public void OpenView(string content)
        {
            this.content = content;
            base.OpenView();
        }
    }
}
