using com.game.module.test;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The details of one copy with its ten-times sweep button (btn_fast_fight1), which works only
    /// once the copy is cleared with three stars.
    /// </summary>
    public class CopyDetailView : BaseView<CopyDetailView>
    {
        private const int SweepCount = 10;
        public Button btn_fast_fight1;
        private uint mapId;

        public override string url
        {
            get { return "UI/Copy/CopyDetailView.assetbundle"; }
        }

        protected override void Init()
        {
            btn_fast_fight1 = FindInChild<Button>("btn_fast_fight1");
            btn_fast_fight1.onClick = go => Singleton<FastFightHelp>.Instance.FastFightJudge(mapId, SweepCount, btn_fast_fight1);
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        /// <summary>Opens the details of the copy on map mapId.</summary>
        public void Show(uint mapId)
        {
            this.mapId = mapId;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            btn_fast_fight1.isEnabled = Singleton<CopyPointMode>.Instance.GetStarNum(mapId) >= 3;
        }
    }
}
