/*
 * Hosts the state-level screen inside a tabbed menu. Init takes the StateLevelView child object as
 * the StateLevelView singleton's gameObject and registers it as the only tab. Opening the menu
 * shows the tab named by currType. ChangeView closes the current tab's view before opening the
 * next one and ticks its toggle. OpenViewStateLevel sets currType and then opens the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.PrimordialSpirit;
using Assets.Scripts.com.game.module.StateLevel;


namespace com.game.module.StateLevel
{
    public class StateLevelMenuView : BaseView<StateLevelMenuView>
    {
        public UIToggle ckb_stateLevel;
        public UIToggle ckb_guard;

        private Dictionary<ViewTypeMenu, TabItem> viewDic = new Dictionary<ViewTypeMenu, TabItem>();
        /// <summary>
        /// Tab shown on the next open; OpenViewStateLevel sets it.
        /// </summary>
        private ViewTypeMenu currType = ViewTypeMenu.StateLevelView;
        /// <summary>
        /// Toggle last turned on, used to ignore repeat events from the same toggle.
        /// </summary>
        private UIToggle curr = null;
        private TabItem currView = null;

        public override string url
        {
            get
            {
                return "UI/GuardSprite/StateLevelMenu.assetbundle";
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
                return ViewLayer.MiddleLayer;
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            ckb_stateLevel = FindInChild<UIToggle>("tab/ckb_stateLevel");
            ckb_guard = FindInChild<UIToggle>("tab/ckb_guard");

            Singleton<StateLevelView>.Instance.gameObject = FindChild("StateLevelView");
            // Closed at once so the child stays hidden until ChangeView opens it.
            Singleton<StateLevelView>.Instance.CloseView();

            viewDic.Add(ViewTypeMenu.StateLevelView, new TabItem(LanguageManager.GetWord("StateLevelMenuView_100"), ckb_stateLevel, Singleton<StateLevelView>.Instance, 5));

            ckb_stateLevel.onStateChange = OnBtnChange;
            // Both toggles share one handler, but only ckb_stateLevel leads to a view change
            // there.
            ckb_guard.onStateChange = OnBtnChange;
        }

        protected override void HandleAfterOpenView()
        {
            this.ChangeView(currType);
        }

        protected override void HandleBeforeCloseView()
        {
        }

        private void OnBtnChange(bool state)
        {
            if (state)
            {
                // UIToggle.current tells which of the two toggles raised the event.
                UIToggle ckb = UIToggle.current;
                if (curr == ckb)
                {
                    return;
                }
                if (ckb == ckb_stateLevel)
                {
                    ChangeView(ViewTypeMenu.StateLevelView);
                }

                curr = ckb;
            }
        }

        public void ChangeView(ViewTypeMenu type)
        {
            // Indexing throws KeyNotFoundException for a type not added in Init; a tab that is
            // already shown is left as it is.
            if (viewDic[type] == currView)
            {
                return;
            }

            if (currView != null)
            {
                currView.view.CloseView();
            }
            currView = viewDic[type];
            currView.view.OpenView();
            currView.tabBtn.value = true;
        }

        public void OpenViewStateLevel()
        {
            this.currType = ViewTypeMenu.StateLevelView;
            // An open menu keeps its current tab; the new currType applies only at the next
            // HandleAfterOpenView.
            if (this.IsOpened)
            {
                return;
            }
            base.OpenView();
        }

        public override void Clear()
        {
            // Closes the child view first because it lives inside this view's object; the tabs
            // are built again by the next open's Init.
            Singleton<StateLevelView>.Instance.CloseView();
            // Dictionary.Add in Init throws on a key that is already present, so the map must be
            // empty before Init registers the tab again.
            viewDic.Clear();
            currView = null;
            curr = null;
            base.Clear();
        }
    }
}
