/*
 * Root of the adventure UI, loaded from its asset bundle onto the middle layer. Init binds the
 * child objects MainView, InfoView and ChestView to the three singleton sub-views, initializes
 * each one and hides the root. Destroy clears them again, and a reconnect closes the whole
 * adventure view.
 */
using com.game.module.test;

namespace Com.Game.Module.Adventure
{
    public class AdventureView : BaseView<AdventureView>
    {
        public override string url
        {
            get { return "UI/Adventure/AdventureView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {

            get
            {
                return 20;
            }
        }


        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }


        /// <summary>
        /// 是否显示等待页面
        /// </summary>
        public override bool waiting
        {
            get
            {
                return false;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            Singleton<AdventureMainView>.Instance.Clear();
            Singleton<AdventureInfoView>.Instance.Clear();
            Singleton<AdventureShowChestView>.Instance.Clear();
        }
        #region 覆盖父类


        protected override void HandleAfterOpenView()
        {
        }

        /// <summary>
        /// Each sub-view's gameObject has to be assigned before its Init, because Init looks up
        /// widgets beneath it. The root is hidden here; AdventureMode.SetMyAdventureInfo activates
        /// it again once adventure data arrives.
        /// </summary>
        protected override void Init()
        {

            Singleton<AdventureMainView>.Instance.gameObject = FindChild("MainView");
            Singleton<AdventureMainView>.Instance.Init();
            Singleton<AdventureMainView>.Instance.OpenView();
            Singleton<AdventureInfoView>.Instance.gameObject = FindChild("InfoView");
            Singleton<AdventureInfoView>.Instance.gameObject.SetActive(false);
            Singleton<AdventureInfoView>.Instance.Init();
            Singleton<AdventureShowChestView>.Instance.gameObject = FindChild("ChestView");
            Singleton<AdventureShowChestView>.Instance.gameObject.SetActive(false);
            Singleton<AdventureShowChestView>.Instance.Init();
            this.gameObject.SetActive(false);
        }

        public override void OnReConnect()
        {
            Singleton<AdventureControl>.Instance.CloseAdventureView();
        }
        #endregion
    }
}
