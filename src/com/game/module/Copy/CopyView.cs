using com.game.module.test;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The copy screen: the copy points of the copy or copy type chosen, with the money bar
    /// unless _isShowMoney is cleared (as when a copy is opened from an item's sources).
    /// </summary>
    public class CopyView : BaseView<CopyView>
    {
        public bool _isShowMoney = true;

        /// <summary>The copy chosen (0: the copies of copyType).</summary>
        public uint copyId;
        public CopyType copyType;

        public override string url
        {
            get { return "UI/Copy/CopyView.assetbundle"; }
        }

        public override bool IsShowMoney
        {
            get { return _isShowMoney; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        public void OpenView(uint copyId)
        {
            this.copyId = copyId;
            OpenView();
        }

        public void OpenView(CopyType type)
        {
            copyId = 0;
            copyType = type;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<CopyPointView>.Instance.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<CopyPointView>.Instance.CloseView();
            _isShowMoney = true;
        }
    }
}
