/*
 * Hosts the mall window with four tab toggles: items, limited goods, bind-diamond and exchange.
 * The item, limit and bind tabs drive the shared MallView, and the exchange tab drives
 * ConversionView. Each OpenView overload records the requested tab, sub-type and exchange store
 * type before calling the base OpenView. HandleAfterOpenView then switches on the matching toggle,
 * and its state-change handler opens the right sub-view. In TW_CHECK function mode every open is
 * forced to the item tab, and Init hides the other three toggles.
 */
using com.game.manager;
using com.game.vo;
using UnityEngine;
using Com.Game;
using Com.Game.Utils;
using com.game.module.test;
using com.game.consts;

namespace com.game.module.Mall
{
    public class MallShopView : BaseView<MallShopView>
    {
        /// <summary>
        /// The VIP value selects the bind tab, which opens MallView as BindDiamond. OpenPushGoods
        /// casts MallMode.PushGoodsPage into this enum.
        /// </summary>
        public enum OpenType : int { NULL = 0, Item = 1, Limit = 2, VIP = 3, Conversion = 4, BindDiamond = 5 }
        private OpenType openType = OpenType.Item;
        /// <summary>
        /// Passed to MallMode on the first tab switch after opening, then reset to 1, so later tab
        /// clicks use 1.
        /// </summary>
        private byte subType = 1;
        private UISprite bind_hhhd;
        public UIToggle btn_item;

        public UIToggle btn_limit;

        public UIToggle btn_bind;
        
        public UIToggle btn_dh;
        

        /// <summary>
        /// Store type handed to ConversionView when the exchange tab is switched on.
        /// </summary>
        private StoreShopConst.StoreType ConversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_ARENA;

		/// <summary>
		/// Set by OpenPushGoods and consumed once in HandleAfterOpenView to pop the buy dialog for
		/// the pushed goods.
		/// </summary>
		public bool isPushGoods = false;

        public override string url
        {
            get { return "UI/Mall/MallShopView.assetbundle"; }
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

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            gameObject.FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            btn_item = gameObject.FindInChild<UIToggle>("function/grid/0btn_menu_item");
            btn_limit = gameObject.FindInChild<UIToggle>("function/grid/1btn_menu_limit");
            btn_bind = gameObject.FindInChild<UIToggle>("function/grid/2btn_menu_bind");
            bind_hhhd = this.FindInChild<UISprite>("function/grid/2btn_menu_bind/hhhd");
            bind_hhhd.SetActive(false);
            btn_dh = gameObject.FindInChild<UIToggle>("function/grid/3btn_menu_duihuan");
          
            

            // Binds the shared sub-view singletons to this window's children and hides them until
            // a tab switches one on.
            Singleton<MallView>.Instance.gameObject = gameObject.FindChild("mall");
            Singleton<MallView>.Instance.CloseView();

            Singleton<ConversionView>.Instance.gameObject = gameObject.FindChild("duihuan");
            Singleton<ConversionView>.Instance.CloseView();

            // One handler serves three toggles and tells them apart through UIToggle.current.
            btn_bind.onStateChange = btn_item.onStateChange = btn_limit.onStateChange 
                = onToggleChange;
            btn_dh.onStateChange =  onConversionChage;

            // Check mode leaves only the item tab, moved to the origin.
            if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                (btn_item.transform.localPosition) = new Vector3(0,0, 0);
                btn_limit.SetActive(false);
                btn_bind.SetActive(false);
                btn_dh.SetActive(false);
            }

        }

        protected override void HandleAfterOpenView()
        {
            Singleton<MallMode>.Instance.IsChangeList = false;
            // Switching a toggle on fires its state-change handler, which opens the sub-view. NULL
            // and BindDiamond match no case, so neither selects a tab here.
            switch (openType)
            {
                case OpenType.Item:
                    btn_item.value = true;
                    break;
                case OpenType.Limit:
                    btn_limit.value = true;
                    break;
                case OpenType.VIP:
                    btn_bind.value = true;
                    break;
                case OpenType.Conversion:
                    btn_dh.value = true;
                    break;
                default:
                    break;
            }

            // MallView.buyView is only opened if MallMode finds goods for the pushed page and id;
            // the page also serves as the buy view's openType byte.
            if (isPushGoods)
            {
                isPushGoods = false;
                PCustomDataType.PLimitGoods goods = Singleton<MallMode>.Instance.GetLimitGoods(Singleton<MallMode>.Instance.PushGoodsPage, Singleton<MallMode>.Instance.PushGoodsID);

                if (goods != null)
                    Singleton<MallView>.Instance.buyView.OpenView(goods, Singleton<MallMode>.Instance.PushGoodsPage);

            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated +=DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only the VIP red-point code is handled: it toggles the marker sprite on the bind tab.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<MallMode>.Instance.UPDATE_VIP_RED_POINT_UPDATE)
                bind_hhhd.SetActive(Singleton<MallMode>.Instance.VipRedPoint);

        }

        /// <summary>
        /// Clears both sub-views and MallMode's list_leftItem before the base teardown, matching
        /// isDestroy returning true.
        /// </summary>
        public override void Destroy()
        {
            Singleton<ConversionView>.Instance.Clear();
            Singleton<MallView>.Instance.Clear();

            Singleton<MallMode>.Instance.list_leftItem.Clear();

            base.Destroy();
        }

        /// <summary>
        /// Hides both sub-views so neither stays open once the host closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<ConversionView>.Instance.CloseView();
            Singleton<MallView>.Instance.CloseView();
            base.HandleBeforeCloseView();
        }

        /// <summary>
        /// Only the toggle being switched on acts; the deselect event from the previous tab is
        /// ignored.
        /// </summary>
        private void onToggleChange(bool state)
        {
            if (state)
            {
                Singleton<MallMode>.Instance.subType = subType;
                subType = 1;
                Singleton<ConversionView>.Instance.CloseView();
                if (UIToggle.current == btn_item)
                {
                    Singleton<MallView>.Instance.OpenViewForShop(OpenType.Item);
                }
                else if (UIToggle.current == btn_limit)
                {
                    Singleton<MallView>.Instance.OpenViewForShop(OpenType.Limit);
                }
                else if (UIToggle.current == btn_bind)
                {
                    Singleton<MallView>.Instance.OpenViewForShop(OpenType.BindDiamond);
                }
            }
        }

		/// <summary>
		/// Hides MallView first so only the exchange content is visible.
		/// </summary>
		private void onConversionChage(bool state)
		{
			if(state)
			{
				Singleton<MallView>.Instance.CloseView();
				Singleton<ConversionView>.Instance.OpenView(ConversionViewOpenType);
			}
		}

        /// <summary>
        /// Opens on the limited tab with the given sub-type and resets the exchange store type to
        /// arena.
        /// </summary>
        public void OpenLimitView(byte subType)
        {
            openType = OpenType.Limit;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                openType = OpenType.Item;
            }
            this.subType = subType;
            ConversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_ARENA;
            OpenView();
        }

        /// <summary>
        /// The callback is stored after OpenView returns, so it is set once the open handlers have
        /// run; MallPuyView.CloseView clears it.
        /// </summary>
        public void OpenView(OpenType openType, byte subType, OpenShopViewCallBack callback)
        {
            this.openType = openType;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.openType = OpenType.Item;
            }
            this.subType = subType;
            ConversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_ARENA;
            OpenView();
            openShopViewcallback = callback;
        }

		/// <summary>
		/// Opens on the tab for the pushed page; HandleAfterOpenView then opens the buy dialog for
		/// the pushed goods.
		/// </summary>
		public void OpenPushGoods()
		{
            isPushGoods = true;
            OpenView((OpenType)(int)Singleton<MallMode>.Instance.PushGoodsPage, (StoreShopConst.StoreType)(byte)2);
		}

        /// <summary>
        /// Opens on the given tab with an optional exchange store type, leaving subType as it was.
        /// </summary>
        public void OpenView(OpenType openType, StoreShopConst.StoreType _conversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_ARENA)
        {
            this.openType = openType;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.openType = OpenType.Item;
            }
            ConversionViewOpenType = _conversionViewOpenType;
            OpenView();
        }

        public void OpenView(OpenType openType, OpenShopViewCallBack callback, StoreShopConst.StoreType _conversionViewOpenType = StoreShopConst.StoreType.SHOPTYPE_ARENA)
        {
            this.openType = openType;
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.openType = OpenType.Item;
            }
            ConversionViewOpenType = _conversionViewOpenType;
            OpenView();
            openShopViewcallback = callback;
        }
         
		public OpenShopViewCallBack openShopViewcallback;
    }
}
