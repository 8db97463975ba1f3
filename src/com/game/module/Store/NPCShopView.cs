/*
 * Runs the NPC shop window. OpenView marks StoreMode's current shop as the NPC shop and asks
 * StoreMode to fetch its items if they are missing or stale. HandleAfterOpenView then fills the
 * grid from whatever StoreMode already holds. Up to 20 slot objects are cloned from a template
 * row, each drawing one PShopItem by index, and StoreMode or RoleMode updates redraw the grid
 * through the registered handlers. Clicking an in-stock slot opens StoreShopAlertView, and the
 * refresh button asks for confirmation before StoreControl sends a refresh request.
 */
namespace com.game.module.Store
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.utils;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class NPCShopView : BaseView<NPCShopView>
    {
        private UIScrollView commonGoodsListScrollView;
        private List<Transform> commonGoodsList;
        private UIGrid commonGoodsGrid;
        private GameObject shopItem;
        private Button btn_refresh;
        private UILabel refreshLabel;
        private Button btn_npcHead;
        private UILabel moneyValueLabel;
        /// <summary>
        /// Set once StoreShopAlertView has been initialised against this window's alertView child.
        /// </summary>
        private bool isInstantiationAlertView;
        /// <summary>
        /// When true, the next showRightGoods call skips the grid reposition and then resets the
        /// flag; HandleBeforeCloseView also resets it.
        /// </summary>
        public bool isClickBuy;
        private List<PShopItem> storeItems;
        private long myMoney;
        private bool bMove;

        private void cgo(GameObject obj)
        {
            this.CloseView();
        }

        private void closeOnClick(GameObject go)
        {
            this.CloseView();
        }

        /// <summary>
        /// Maps a clicked slot to its 1-based shop position by finding which commonGoodsList entry
        /// holds the same ItemContainer. 100 marks "not found", and a byte counter is enough for at
        /// most 20 slots. Example: a click on the third slot gives i = 2, slotPos = 3, and items[2]
        /// is read. Sold-out items (count 0) open nothing.
        /// </summary>
        private void commonItemOnClick(GameObject go)
        {
            byte slotPos = 100;
            ItemContainer clickedContainer = go.transform.Find("item").gameObject.GetComponent<ItemContainer>();
            for (byte i = 0; i < this.commonGoodsList.Count; i = (byte) (i + 1))
            {
                if (this.commonGoodsList[i].Find("item").gameObject.GetComponent<ItemContainer>() == clickedContainer)
                {
                    slotPos = (byte)(i + 1);
                    break;
                }
            }
            StoreMode mode = Singleton<StoreMode>.Instance;
            List<PShopItem> items = mode.GetStoreItems(mode.shopType);
            if ((slotPos != 100) && (items != null))
            {
                PShopItem clickedItem = items[slotPos - 1];
                if (clickedItem.count != 0)
                {
                    this.clickOpenTips(clickedContainer.GoodsId, slotPos, clickedItem);
                }
            }
        }

        /// <summary>
        /// Looks the goods id up in either the equipment table or the item table and leaves the
        /// other record null. Both records go to StoreShopAlertView together with the player's
        /// balance in the item's price currency.
        /// </summary>
        private void clickOpenTips(uint GoodsId, byte pos, PShopItem shopItem)
        {
            SysEquipVo equipVo = null;
            SysItemVo itemVo = null;
            if (GoodsConst.IsEquip(GoodsId))
            {
                equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(GoodsId);
            }
            else
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(GoodsId);
            }
            Singleton<StoreShopAlertView>.Instance.setCurrentGoods(pos, shopItem, itemVo, equipVo, this.GetMyMoneyByType(shopItem.priceType));
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Clear()
        {
            if (this.commonGoodsList != null)
            {
                this.commonGoodsList.Clear();
            }
            base.Clear();
        }

        /// <summary>
        /// Must mirror RegisterUpdateHandler exactly; an event left subscribed keeps the singleton
        /// models calling into this view.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<StoreMode>.Instance.dataUpdated -= new DataUpateHandler(this.updateCommonGoodsHandler);
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.updateRoleMoneyInfoHandler);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<StoreMode>.Instance.dataUpdated += new DataUpateHandler(this.updateCommonGoodsHandler);
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.updateRoleMoneyInfoHandler);
        }

        /// <summary>
        /// Price type 2 is paid in gold and 1 in diamonds. Any other type counts as a balance of 0,
        /// so its prices show red unless the price is 0.
        /// </summary>
        private long GetMyMoneyByType(byte moneyType)
        {
            if (moneyType == 2)
            {
                return vo.MeVo.instance.gold;
            }
            if (moneyType == 1)
            {
                return vo.MeVo.instance.diamond;
            }
            return 0L;
        }

        /// <summary>
        /// shopType has to be set before CheckAndGetStoreItems, which reads it to pick the shop to
        /// request. The request is asynchronous, so the first open may find no items yet.
        /// </summary>
        public override void OpenView()
        {
            Singleton<StoreMode>.Instance.shopType = StoreShopConst.StoreType.SHOPTYPE_NPCSHOP;
            Singleton<StoreMode>.Instance.CheckAndGetStoreItems();
            base.OpenView();
        }

        /// <summary>
        /// If StoreMode has no items for the shop yet, showRightGoods returns early here. The grid
        /// is filled later by updateCommonGoodsHandler when StoreMode raises an update.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            this.instanticationAlertView();
            this.updateMoneyInfo();
            this.showRightGoods();
            this.updateOtherInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            this.isClickBuy = false;
        }

        protected override void Init()
        {
            this.isInstantiationAlertView = false;
            this.initView();
            this.initClick();
            this.initTextLanguage();
        }

        /// <summary>
        /// Clones the template slot until the list holds 20 entries (the template itself is entry
        /// 0), then points every slot's button at commonItemOnClick.
        /// </summary>
        private void initClick()
        {
            while (this.commonGoodsList.Count < 20)
            {
                GameObject slotObj = NGUITools.AddChild(this.commonGoodsGrid.gameObject, this.shopItem.gameObject);
                Transform slot = slotObj.GetComponent<Transform>();
                this.commonGoodsList.Add(slot);
            }
            foreach (Transform slotTransform in this.commonGoodsList)
            {
                Button slotButton = slotTransform.gameObject.GetComponent<Button>();
                slotButton.onClick = new UIWidgetContainer.VoidDelegate(this.commonItemOnClick);
            }
            this.btn_refresh.onClick = new UIWidgetContainer.VoidDelegate(this.refreshOnClick);
        }

        private void initTextLanguage()
        {
            this.btn_refresh.label.text = LanguageManager.GetWord("StoreShopView.refresh");
        }

        /// <summary>
        /// The template row "01" stays active as the first list entry; slots beyond the shop's item
        /// count are hidden later by showRightGoods.
        /// </summary>
        private void initView()
        {
            this.btn_refresh = base.FindInChild<Button>("duihuan/StoreView/mainView/temp/btn_refresh");
            Button closeButton = base.FindInChild<Button>("btn_close");
            closeButton.onClick = new UIWidgetContainer.VoidDelegate(this.closeOnClick);
            this.refreshLabel = base.FindInChild<UILabel>("duihuan/StoreView/mainView/temp/txt_refresh");
            this.moneyValueLabel = base.FindInChild<UILabel>("duihuan/StoreView/mainView/temp/moneyValue");
            this.commonGoodsListScrollView = base.FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer");
            this.commonGoodsGrid = base.FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
            this.shopItem = base.FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/01");
            this.commonGoodsList = new List<Transform>();
            this.commonGoodsList.Add(this.shopItem.GetComponent<Transform>());
            this.shopItem.SetActive(true);
            UIGrid commonGoodsGrid = this.commonGoodsGrid;
            // Chains the scroll view's ResetPosition onto the grid's reposition callback, so each
            // Reposition also resets the scroll position.
            commonGoodsGrid.onReposition = (UIGrid.OnReposition) Delegate.Combine(commonGoodsGrid.onReposition, new UIGrid.OnReposition(this.commonGoodsListScrollView.ResetPosition));
        }

        private void instanticationAlertView()
        {
            // The alert view is set up only once per window (Init clears the flag: the window is
            // made anew on each open); the flag guards against running Init twice.
            if (!this.isInstantiationAlertView)
            {
                Singleton<StoreShopAlertView>.Instance.Init(NGUITools.FindChild(base.gameObject, "duihuan/StoreView/alertView"));
            }
            this.isInstantiationAlertView = true;
        }

        private void refreshCancelOnClick(GameObject go)
        {
            DateTime serverDateTime = TimeUtil.GetServerDateTime();
        }

        /// <summary>
        /// A missing refresh record or a money type of 0 means no paid refresh is offered, so only
        /// a notice is shown. Otherwise the confirm text joins the refresh cost, the name of its
        /// currency and refreshInfo.num between the language fragments.
        /// </summary>
        private void refreshOnClick(GameObject go)
        {
            RefreshVo refreshInfo = Singleton<StoreMode>.Instance.GetRefreshInfo(StoreShopConst.StoreType.SHOPTYPE_NPCSHOP);
            if ((refreshInfo == null) || (refreshInfo.moneyType == 0))
            {
                MessageManager.Show(LanguageManager.GetWord("StoreShopView.refreshOver"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                object[] alertParts = new object[] { LanguageManager.GetWord("StoreShopView.refreshTip1"), refreshInfo.money, VoUtils.GetMoneyType(refreshInfo.moneyType), LanguageManager.GetWord("StoreShopView.refreshTip21"), refreshInfo.num, LanguageManager.GetWord("StoreShopView.refreshTip22") };
                string message = string.Concat(alertParts);
                ConfirmMgr.Instance.ShowCommonAlert(message, "STROE_REFRESH", new ClickCallback(this.refreshSureOnClick), LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            }
        }

        /// <summary>
        /// Only sends the request; no local state changes here, and the view redraws only when
        /// StoreMode raises an update.
        /// </summary>
        private void refreshSureOnClick()
        {
            StoreShopConst.StoreType storeType = StoreShopConst.StoreType.SHOPTYPE_NPCSHOP;
            Singleton<StoreControl>.Instance.RefreshStore((byte) storeType);
        }

        /// <summary>
        /// The balance label always shows diamonds, whatever currency the items are priced in. The
        /// goods are redrawn too because price colours depend on the balance.
        /// </summary>
        private void updateMoneyInfo()
        {
            this.myMoney = (long) vo.MeVo.instance.diamond;
            this.moneyValueLabel.text = this.myMoney.ToString();
            this.showRightGoods();
        }

        /// <summary>
        /// Only RoleMode's fortune update triggers a redraw; other RoleMode codes are ignored.
        /// </summary>
        private void updateRoleMoneyInfoHandler(object sender, int code)
        {
            if (Singleton<Com.Game.Module.Role.RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                this.updateMoneyInfo();
            }
        }

        private void updateOtherInfo()
        {
            this.refreshLabel.text = LanguageManager.GetWord("StoreShopView.nextAutoRefresh") + Singleton<StoreMode>.Instance.GetNexRefreshTimeStr();
        }

        /// <summary>
        /// Reacts alike to every StoreMode update code, including purchases and new item lists.
        /// </summary>
        private void updateCommonGoodsHandler(object sender, int code)
        {
            this.updateOtherInfo();
            this.showRightGoods();
        }

        /// <summary>
        /// Gives slot i item i for each item the shop has and hides the remaining slots; items past
        /// the 20 slots are not shown. Example: with 7 items, slots 7 to 19 are hidden. Returns
        /// without touching the grid while the shop has no item list.
        /// </summary>
        private void showRightGoods()
        {
            StoreMode mode = Singleton<StoreMode>.Instance;
            List<PShopItem> items = mode.GetStoreItems(mode.shopType);
            if (items == null)
            {
                return;
            }
            int gridNum = mode.GetGridNum();
            for (int i = 0; i < this.commonGoodsList.Count; i++)
            {
                Transform item = this.commonGoodsList[i];
                item.gameObject.SetActive(true);
                if (i < items.Count)
                {
                    this.updateCommonGoods(item, items[i]);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            if (!this.isClickBuy)
            {
                this.commonGoodsGrid.Reposition();
            }
            this.isClickBuy = false;
        }

        /// <summary>
        /// Redraws one slot. When count is 0 the icon is greyed and the sellout mark shown. The
        /// count/countLimit stock label appears only for type 2 items still in stock. The name
        /// label shows the item's name colour and quantity num. The price is green when the balance
        /// in its currency covers it, red otherwise.
        /// </summary>
        private void updateCommonGoods(Transform item, PShopItem shopInfo)
        {
            string name = string.Empty;
            // AddMissingComponent reuses the container on later redraws instead of adding a new
            // one each time.
            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(item.Find("item").gameObject).initContainer();
            container.setGoods(shopInfo.goodsId, 0, true);
            container.updateGoodsSprite();
            UISprite icon = NGUITools.FindInChild<UISprite>(container.gameObject, ItemContainer.IC_ICON);
            NGUITools.SetSpriteGray(icon, shopInfo.count == 0);
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item.gameObject, "sellout"), shopInfo.count == 0);
            UILabel allNumLabel = NGUITools.FindInChild<UILabel>(item.gameObject, "allNum");
            allNumLabel.text = string.Concat(new object[] { LanguageManager.GetWord("NPCShopView_100"), "[279800]", shopInfo.count, "/", shopInfo.countLimit });
            NGUITools.SetActive(allNumLabel, (shopInfo.type == 2) && (shopInfo.count > 0));
            Color color;
            GoodsConst.GetNameColor(shopInfo.goodsId, out name, out color);
            UILabel nameLabel = item.Find("mz").GetComponent<UILabel>();
            nameLabel.text = name + "×" + shopInfo.num;
            nameLabel.color = color;
            UILabel priceLabel = item.Find("price").GetComponent<UILabel>();
            priceLabel.text = string.Empty + shopInfo.price;
            priceLabel.color = (this.GetMyMoneyByType(shopInfo.priceType) >= shopInfo.price) ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
            this.setGoodsCostIcon(item, shopInfo);
        }

        /// <summary>
        /// The common atlas is assigned first, then the sprite name for the item's price type is
        /// set on it.
        /// </summary>
        private void setGoodsCostIcon(Transform item, PShopItem shopInfo)
        {
            UIAtlas atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("common");
            UISprite costIcon = item.Find("jb").GetComponent<UISprite>();
            item.Find("jb").GetComponent<UISprite>().atlas = atlas;
            costIcon.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopInfo.priceType);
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

        public override int panelID
        {
            get
            {
                return 0x55;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Mall/NPCShopView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
    }
}
