/*
 * Hosts a tabbed store panel in which six toggles each stand for one StoreShopConst.StoreType. The
 * active toggle decides which store the shared StoreShopView singleton shows inside this view's
 * "StoreView" child. OpenView(shopType) records the tab to preselect, HandleAfterOpenView turns
 * that toggle on and calls setTabView, and later selections reach setTabView through
 * onToggleChange. Closing, clearing or destroying this view also closes or clears the embedded
 * StoreShopView.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Tips;
using com.game.data;
using PCustomDataType;
using com.game.Public.Message;
using Com.Game;
using Com.Game.Module;
using com.game.manager;
using com.game.utils;
using com.game.module.effect;
using Assets.Scripts.com.game.module.VIP;
using Assets.Scripts.com.game.module.Tips;

namespace com.game.module.Mall
{
    class ConversionView : BaseView<ConversionView>
    {
	    #region vars
		public UIToggle toggle1;
        public UIToggle toggle2;
        public UIToggle toggle3;
        public UIToggle toggle4;
        public UIToggle toggle6;
        public UIToggle toggle7;
        /// <summary>
        /// Tab preselected on open; OpenView(shopType) overwrites it, so a plain OpenView() reuses
        /// whatever value was set last.
        /// </summary>
        public consts.StoreShopConst.StoreType openType = consts.StoreShopConst.StoreType.SHOPTYPE_PVPDUEL;
	    #endregion

        public ConversionView()
        { 
	    }

        #region override method
        override public ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        #endregion

        #region method
        protected override void Init()
        {
            toggle1 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle1");
            toggle2 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle2");
            toggle3 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle3");
            toggle4 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle4");
            toggle6 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle6");
            toggle7 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle7");
            toggle1.onStateChange = onToggleChange;
            toggle2.onStateChange = onToggleChange;
            toggle3.onStateChange = onToggleChange;
            toggle4.onStateChange = onToggleChange;
            toggle6.onStateChange = onToggleChange;
            toggle7.onStateChange = onToggleChange;

            // Points the StoreShopView singleton at this view's child, so the store is drawn
            // inside this panel; Init has to run before setTabView opens that singleton.
            Singleton<Store.StoreShopView>.Instance.gameObject = FindChild("StoreView");
        }

        public void OpenView(consts.StoreShopConst.StoreType shopType)
        {
            openType = shopType;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // The toggle7 tab is shown only while function id 219 is open in GameConfig, and the
            // check is repeated on every open.
            toggle7.SetActive(GameConfig.isFuncOpen(219));

            // Store types not listed here change no toggle, so setTabView falls back to whichever
            // toggle is still on.
            switch (openType)
            {
                case consts.StoreShopConst.StoreType.SHOPTYPE_ARENA:
                    toggle1.value = true;
                    break;
                case consts.StoreShopConst.StoreType.SHOPTYPE_PVPDUEL:
                    toggle2.value = true;
                    break;
                case consts.StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI:
                    toggle3.value = true;
                    break;
                case consts.StoreShopConst.StoreType.SHOPTYPE_YUANZHENG:
                    toggle4.value = true;
                    break;
                case consts.StoreShopConst.StoreType.SHOPTYPE_LIVENESS:
                    toggle6.value = true;
                    break;
                case consts.StoreShopConst.StoreType.SHOPTYPE_CTD:
                    toggle7.value = true;
                    break;
            }

            // Opens the store here as well as through onToggleChange, so a store is shown on every
            // open. For example, openType SHOPTYPE_ARENA sets toggle1 and opens the arena store.
            setTabView();
        }

        protected override void HandleBeforeCloseView()
        {
            // The embedded store view is closed together with its host.
            Singleton<Store.StoreShopView>.Instance.CloseView();
        }

        /// <summary>
        /// Off events are ignored, so switching tabs opens the store once, for the toggle that
        /// turned on.
        /// </summary>
        private void onToggleChange(bool state)
        {
            if (state)
            {
                setTabView();
            }
        }

        /// <summary>
        /// Checks the toggles in the fixed order 1, 2, 3, 4, 6, 7 and opens the store for the first
        /// one that is on; if none is on, nothing opens.
        /// </summary>
        private void setTabView()
        {
            if (toggle1.value)
            {
                Singleton<Store.StoreShopView>.Instance.OpenView(consts.StoreShopConst.StoreType.SHOPTYPE_ARENA);
            }
            else if (toggle2.value)
            {
                Singleton<Store.StoreShopView>.Instance.OpenView(consts.StoreShopConst.StoreType.SHOPTYPE_PVPDUEL);
            }
            else if (toggle3.value)
            {
                Singleton<Store.StoreShopView>.Instance.OpenView(consts.StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI);
            }
            else if (toggle4.value)
            {
                Singleton<Store.StoreShopView>.Instance.OpenView(consts.StoreShopConst.StoreType.SHOPTYPE_YUANZHENG);
            }
            else if (toggle6.value)
            {
                Singleton<Store.StoreShopView>.Instance.OpenView(consts.StoreShopConst.StoreType.SHOPTYPE_LIVENESS);
            }
            else if (toggle7.value)
            {
                Singleton<Store.StoreShopView>.Instance.OpenView(consts.StoreShopConst.StoreType.SHOPTYPE_CTD);
            }
        }

        public override void Clear()
        {
            // The store view is cleared before the base class, because its root object is a child
            // of this view.
            Singleton<Store.StoreShopView>.Instance.Clear();
            base.Clear();
        }

        public override void Destroy()
        {
            // Same order as Clear: the embedded store view is cleared before this view is
            // destroyed.
            Singleton<Store.StoreShopView>.Instance.Clear();
            base.Destroy();
        }

        #endregion
    }
}
