using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;

namespace com.game.module.map
{
    /// <summary>
    /// The loading screen of a map change: its bar follows the share of the scene's loaders
    /// (loaderList, filled by MapParser) that have finished, and it closes once all have.
    /// </summary>
    public class StartLoadingView : BaseView<StartLoadingView>
    {
        public List<AssetBundleLoader> loaderList = new List<AssetBundleLoader>();
        private UISlider progress;

        public override string url
        {
            get { return "UI/Loading/StartLoadingView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            progress = FindInChild<UISlider>("progress");
        }

        protected override void HandleAfterOpenView()
        {
            progress.value = 0f;
        }

        public override void Update()
        {
            if (!IsOpened || loaderList.Count == 0)
            {
                return;
            }
            int done = 0;
            foreach (AssetBundleLoader loader in loaderList)
            {
                if (loader.state != DownLoadState.Init && loader.state != DownLoadState.Loading)
                {
                    done++;
                }
            }
            progress.value = (float)done / loaderList.Count;
            if (done == loaderList.Count)
            {
                loaderList.Clear();
                CloseView();
            }
        }
    }
}
