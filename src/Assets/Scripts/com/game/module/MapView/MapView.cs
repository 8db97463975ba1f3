/*
 * Runs the map window, which has a current-map tab and a world-map tab backed by two singleton
 * subviews, plus a button that opens the FenXian view. Init gives each subview its child
 * GameObject and the shared title label, and the two toggles open or close those subviews. Manor
 * events are forwarded to both subviews. Closing the window closes the FenXian view and both
 * subviews before the base close runs.
 */
using Assets.Scripts.com.game.module.SystemSetting;
using com.game.module.Manor;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.SystemSetting;
using System;
using UnityEngine;

namespace Assets.Scripts.com.game.module.MapView
{
    class MapView: BaseView<MapView>
    {
        UILabel labelTitle;
        Button btnFenXian;
        GameObject fenXianView;
        bool openWorldMap = true;
        UILabel lblFenXian;

        #region 界面基础
        public override string url { get { return "UI/Map/MapView.assetbundle"; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        protected override void Init()
        {
            // Each toggle handler only opens or closes its own subview and never touches the other
            // tab.
            FindInChild<UIToggle>("toggleCur").onStateChange = onToggleCur;
            FindInChild<UIToggle>("toggleWorld").onStateChange = onToggleWorld;
            labelTitle = FindInChild<UILabel>("title");

            // Both subviews get the same title label, so whichever one writes to it last decides
            // the title shown.
            Singleton<SubCurMapView>.Instance.gameObject = FindChild("curMap");
            Singleton<SubCurMapView>.Instance.LabelTitle = labelTitle;

            Singleton<SubWorldMapView>.Instance.gameObject = FindChild("worldMap");
            Singleton<SubWorldMapView>.Instance.LabelTitle = labelTitle;

            FindInChild<Button>("btnClose").onClick = delegate (GameObject o)
            {
                CloseView();
            };

            btnFenXian = FindInChild<Button>("fenxianButton");
            // Players below level 40 get the "MapView_100" message instead of the view; for
            // example, level 39 sees the message and level 40 opens the view.
            btnFenXian.onClick = delegate(GameObject go)
            {
                if (MeVo.instance.Level >= 40)
                {
                    Singleton<SystemSetting.FenXianView>.Instance.OpenView();
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("MapView_100"));
                }
            };
            lblFenXian = FindInChild<UILabel>("fenxianButton/Label");
            // This fixed text stays until UpdateMyInstance replaces it with a count.
            lblFenXian.text = LanguageManager.GetWord("MapView_200");
        }

        
        /// <summary>
        /// The two handlers added here are removed by CancelUpdateHandler, and the pair must stay
        /// matched or events would be delivered twice or after close.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
            Singleton<ManorMode>.Instance.dataUpdatedWithParam += DataUpdated_Manor;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<ManorMode>.Instance.dataUpdatedWithParam -= DataUpdated_Manor;
        }
        private void DataUpdated_Manor(object sender, int code, object param)
        {
            // Every manor event reaches both subviews, current first, whichever tab is showing.
            Singleton<SubCurMapView>.Instance.DataUpdated_Manor(sender, code, param);
            Singleton<SubWorldMapView>.Instance.DataUpdated_Manor(sender, code, param);
        }
        /// <summary>
        /// 界面数据更新接口，用于属性更新类型
        /// </summary>
        /// <param name="code"> code消息码，用于可能的通知式刷新 </param>
        public override void DataUpdated(object sender, int code)
        {
            // Only code 40000 sent by MapMode closes the window, and any other sender or code is
            // ignored.
            if (sender == Singleton<MapMode>.Instance && code == 40000)
            {
                this.CloseView();
            }
        }
        protected override void HandleAfterOpenView()
        {
            Singleton<SystemSettingMode>.Instance.RequestMy_instance();
            Singleton<ManorControl>.Instance.GetInfo(0);
        }
        void onToggleCur(bool state)
        {
            if (state)
            {
                Singleton<SubCurMapView>.Instance.OpenView();
            }
            else
            {
                Singleton<SubCurMapView>.Instance.CloseView();
            }
        }
        void onToggleWorld(bool state)
        {
            if (state)
            {
                Singleton<SubWorldMapView>.Instance.OpenView();
            }
            else
            {
                Singleton<SubWorldMapView>.Instance.CloseView();
            }
        }
        /// <summary>
        /// Only the current-map subview is cleared here, and openWorldMap goes back to true.
        /// </summary>
        public override void Clear()
        {
            Singleton<SubCurMapView>.Instance.Clear();
            openWorldMap = true;
        }
        public override void CloseView()
        {
            // The FenXian view and both subviews close before base.CloseView, so they go down with
            // the window.
            Singleton<SystemSetting.FenXianView>.Instance.CloseView();
            Singleton<SubCurMapView>.Instance.CloseView();
            Singleton<SubWorldMapView>.Instance.CloseView();
            base.CloseView();
        }
        /// <summary>
        /// Reads the instance id from SystemSettingMode, gets the list count for that id and shows
        /// it before the "MapView_300" word; a count of 3 shows "3" followed by that word. Init
        /// must have run first so that lblFenXian is set.
        /// </summary>
        public void UpdateMyInstance()
        {
            UInt32 id = Singleton<SystemSettingMode>.Instance.My_instance;
            int count = Singleton<SystemSettingMode>.Instance.getListNum(id);
            lblFenXian.text = count.ToString() + LanguageManager.GetWord("MapView_300");
        }
        #endregion
    }
}
