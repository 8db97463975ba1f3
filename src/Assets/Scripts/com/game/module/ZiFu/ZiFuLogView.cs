using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// The furnace's record: a defense tab and an attack tab (ZiFuLogType), each asking for the
    /// first page of its log (60_12). Seeing the defense record clears the furnace's robbed tip.
    /// </summary>
    public class ZiFuLogView : BaseView<ZiFuLogView>
    {
        private UIToggle tabDefense;

        public override string url
        {
            get { return "UI/ZiFu/ZiFuLogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            tabDefense = FindInChild<UIToggle>("tab/defense");
            tabDefense.onStateChange = state => { if (state) ShowLog(ZiFuLogType.defense); };
            FindInChild<UIToggle>("tab/attack").onStateChange = state => { if (state) ShowLog(ZiFuLogType.attack); };
        }

        protected override void HandleAfterOpenView()
        {
            // Turning the tab on shows its log; a tab already on is shown directly.
            if (tabDefense.value)
            {
                ShowLog(ZiFuLogType.defense);
            }
            else
            {
                tabDefense.value = true;
            }
        }

        private void ShowLog(ZiFuLogType type)
        {
            if (type == ZiFuLogType.defense)
            {
                Singleton<ZiFuMode>.Instance.showDefenseTips = false;
            }
            Singleton<ZiFuControl>.Instance.RequestLog((byte)type, 1);
        }
    }
}
