/*
 * Shows a shop's goods in a grid of 20 reusable slots and keeps the balance, prices and refresh
 * timer current. OpenView records the shop type on StoreMode before opening, and every later step
 * reads the type back from there. HandleAfterOpenView binds the shared confirmation popup, shows
 * the balance for that shop's currency, fills the slots and sets the title. Data-updated events
 * from StoreMode and from the modules that own each currency redraw the balance or the goods.
 * Clicking a slot opens StoreShopAlertView, and the resulting buy comes back as a StoreMode update
 * that marks the bought slot sold out. The refresh button asks for confirmation and then requests
 * new stock from StoreControl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.consts;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Guild;
using Com.Game.Module.PvpDuel;
using com.game.data;
using com.game.module.Experience;
using com.game.module.CrossTeamDuel;

namespace com.game.module.Store
{
    public class StoreShopView : BaseView<StoreShopView>
    {
        private Button btn_refresh;
        private Button btn_npcHead;

        /// <summary>
        /// Slot objects in grid order; index i is slot i + 1 in the 1-based positions used for
        /// buying.
        /// </summary>
        private List<Transform> commonGoodsList;
        private UIScrollView commonGoodsListScrollView;
        private UIGrid commonGoodsGrid;

        private GameObject shopItem;
        private UILabel refreshLabel;
        private UILabel moneyValueLabel;
        private UISprite moneyIcon;
        private UILabel titleLabel;
        private UISprite npcSayLabel;

        private UILabel lab_source;

        /// <summary>
        /// Ensures the popup's Init runs only once for each window object, because Init adds click
        /// handlers and containers; Init clears it, so a new window (the mall's, made anew on each
        /// open) binds the popup to its own "alertView".
        /// </summary>
        private bool isInstantiationAlertView = false;

        private List<PCustomDataType.PShopItem> storeItems;
        /// <summary>
        /// Set by the popup after a buy; showRightGoods reads it and clears it to skip a single
        /// grid reposition.
        /// </summary>
        public bool isClickBuy = false;
        /// <summary>
        /// Balance in the current shop's currency, set by updateMoneyInfo; slot price colours and
        /// the popup compare against it.
        /// </summary>
        private long myMoney;

        private bool bMove;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
        public override bool IsFullUI
        {
            get { return false; }
        }
        public override bool isDestroy
        {
            get { return false; }
        }
        protected override void Init()
        {
            isInstantiationAlertView = false;
            initView();
            initClick();
            initTextLanguage();
        }

        private void initView()
        {
            btn_refresh = FindInChild<Button>("mainView/btn_refresh");
            refreshLabel = FindInChild<UILabel>("mainView/txt_refresh");
            npcSayLabel = FindInChild<UISprite>("mainView/npctalk");
            moneyIcon = FindInChild<UISprite>("mainView/jb");
            moneyValueLabel = FindInChild<UILabel>("mainView/moneyValue");

            commonGoodsListScrollView = FindInChild<UIScrollView>("mainView/right/goodsListContainer");
            commonGoodsGrid = FindInChild<UIGrid>("mainView/right/goodsListContainer/grid");
            // Slot 01 in the prefab is the template: it becomes the first slot, and initClick
            // clones it for the rest.
            shopItem = FindChild("mainView/right/goodsListContainer/grid/01");
            commonGoodsList = new List<Transform>();
            commonGoodsList.Add(shopItem.GetComponent<Transform>());
            shopItem.SetActive(true);
            // Every grid Reposition also resets the scroll view to its start, which is why a buy
            // skips the reposition.
            commonGoodsGrid.onReposition += commonGoodsListScrollView.ResetPosition;

            lab_source = FindInChild<UILabel>("mainView/lab_source");
        }

        private void initClick()
        {
            // Tops the list up to 20 slots by cloning the template under the grid; because the
            // template is already in the list, 19 clones are made.
            while (commonGoodsList.Count < 20)
            {
                GameObject go = NGUITools.AddChild(commonGoodsGrid.gameObject, shopItem.gameObject);
                Transform item = go.GetComponent<Transform>();
                commonGoodsList.Add(item);
            }

            // All slots share one handler, which finds the clicked slot by comparing
            // ItemContainers.
            foreach (Transform item in commonGoodsList)
            {
                Button btn = item.gameObject.GetComponent<Button>();
                btn.onClick = commonItemOnClick;
            }
            btn_refresh.onClick = refreshOnClick;
        }

        private void initTextLanguage()
        {
            btn_refresh.label.text = LanguageManager.GetWord("StoreShopView.refresh");
        }

        private void closeOnClick(GameObject go)
        {
            CloseView();
        }

        private void refreshOnClick(GameObject go)
        {
            RefreshVo rvo = Singleton<StoreMode>.Instance.GetRefreshInfo();
            // A missing refresh record or a money type of 0 means no refresh is offered, so only a
            // message is shown.
            if (rvo == null || rvo.moneyType == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("StoreShopView.refreshOver"), MessageManager.ShowType.NORMAL);
                return;
            }

            // The prompt is built from the cost, its currency name and rvo.num; confirming it
            // calls refreshSureOnClick.
            string msg = LanguageManager.GetWord("StoreShopView.refreshTip1") + rvo.money + VoUtils.GetMoneyType(rvo.moneyType)
                                          + LanguageManager.GetWord("StoreShopView.refreshTip21") + rvo.num + LanguageManager.GetWord("StoreShopView.refreshTip22");
            ConfirmMgr.Instance.ShowCommonAlert(msg, "STROE_REFRESH", refreshSureOnClick,
                LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void refreshSureOnClick()
        {
            // Refreshes whichever shop StoreMode currently holds as shopType.
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            Singleton<StoreControl>.Instance.RefreshStore((byte)shopType);
        }

        private void refreshCancelOnClick(GameObject go)
        {
            DateTime time = TimeUtil.GetServerDateTime();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            StoreShopConst.StoreType shopTyp = Singleton<StoreMode>.Instance.shopType;
            // Binds the popup before any slot can be clicked; the binding happens only on the
            // first open after Init.
            instanticationAlertView();
            // updateMoneyInfo already redraws the goods with the new balance; the showRightGoods
            // call that follows draws them again.
            updateMoneyInfo();
            showRightGoods();
            updateOtherInfo();
            setTitle(shopTyp);
            // These two balances are held by other modules, so they are requested here;
            // updateSpiritPointHandler and updateGuildContribution redraw when those modules
            // report the new value.
            if (shopTyp == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                Singleton<ClimbTowerMode>.Instance.RequestSpiritSoul();
            }
            else if (shopTyp == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                Singleton<GuildMode>.Instance.RequestGuildContribution();
            }
        }

        private void setTitle(StoreShopConst.StoreType shopType)
        {
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            moneyIcon.atlas = atlas;
            // Shop types without a case here, such as the general and guild shops, leave name
            // empty, so the source label shows only its prefix.
            string name = string.Empty;
            if (shopType == StoreShopConst.StoreType.SHOPTYPE_ARENA)
            {
                name = LanguageManager.GetWord("StoreShopView_300");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
            {
                name = LanguageManager.GetWord("StoreShopView_400");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                name = LanguageManager.GetWord("StoreShopView_500");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_YUANZHENG)
            {
                name = LanguageManager.GetWord("StoreShopView_600");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                name = LanguageManager.GetWord("StoreShopView_700");
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_CTD)
            {
                name = LanguageManager.GetWord("StoreShopView_100");
            }
            lab_source.text = LanguageManager.GetWord("StoreShopView_800") + name;
            // The header icon comes from the store type, while each slot's icon comes from that
            // entry's own price type.
            moneyIcon.spriteName = StoreShopConst.getMoneyIconByStoreType(shopType);
        }

        public void OpenView(StoreShopConst.StoreType shopType)
        {
            // shopType must be set before CheckAndGetStoreItems and base.OpenView, because the
            // open handler and every update handler read it back from StoreMode.
            Singleton<StoreMode>.Instance.shopType = shopType;
            Singleton<StoreMode>.Instance.CheckAndGetStoreItems();
            base.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Clears a pending buy flag so the next open repositions the grid, and cancels the two
            // timers so the NPC speech callbacks do not run after closing.
            isClickBuy = false;
            vp_Timer.CancelAll("fadeOutSayContent");
            vp_Timer.CancelAll("hideSayContent");
        }

        public override void Clear()
        {
            // Drops the slot references; initView builds a new list.
            if (commonGoodsList != null)
                commonGoodsList.Clear();
            base.Clear();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Update()
        {
            base.Update();
        }

        public override void RegisterUpdateHandler()
        {
            // Each subscription here has a matching removal in CancelUpdateHandler, so handlers
            // must be added and removed in pairs.
            Singleton<StoreMode>.Instance.dataUpdated += updateCommonGoodsHandler;
            Singleton<RoleMode>.Instance.dataUpdated += updateRoleMoneyInfoHandler;
            Singleton<ClimbTowerMode>.Instance.dataUpdated += updateSpiritPointHandler;
            Singleton<GuildMode>.Instance.dataUpdated += updateGuildContribution;
            Singleton<PVPDuelMode>.Instance.dataUpdated += updateDragonCard;
            Singleton<ExperienceMode>.Instance.dataUpdated += updateLivenessCard;
            Singleton<CrossTeamDuelMode>.Instance.dataUpdated += updateCtdCoin;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<StoreMode>.Instance.dataUpdated -= updateCommonGoodsHandler;
            Singleton<RoleMode>.Instance.dataUpdated -= updateRoleMoneyInfoHandler;
            Singleton<ClimbTowerMode>.Instance.dataUpdated -= updateSpiritPointHandler;
            Singleton<GuildMode>.Instance.dataUpdated -= updateGuildContribution;
            Singleton<PVPDuelMode>.Instance.dataUpdated -= updateDragonCard;
            Singleton<ExperienceMode>.Instance.dataUpdated -= updateLivenessCard;
            Singleton<CrossTeamDuelMode>.Instance.dataUpdated -= updateCtdCoin;
        }

        private void updateMoneyInfo()
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            // Picks the balance of the currency this shop sells for; a shop type with no case here
            // keeps the previous myMoney.
            if (shopType == StoreShopConst.StoreType.SHOPTYPE_GERNAL)
            {
                myMoney = MeVo.instance.gold;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_ARENA)
            {
                myMoney = MeVo.instance.arenaCoin;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_YUANZHENG)
            {
                myMoney = MeVo.instance.expedition;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                myMoney = Singleton<ClimbTowerMode>.Instance.CurSpiritSoul;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                myMoney = Singleton<GuildMode>.Instance.contribution;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
            {
                myMoney = Singleton<PVPDuelMode>.Instance.DragonCard;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                myMoney = MeVo.instance.livenessCoin;
            } else if (shopType == StoreShopConst.StoreType.SHOPTYPE_CTD)
            {
                myMoney = MeVo.instance.ctdCoin;
            }
            moneyValueLabel.text = myMoney.ToString();
            // Prices are coloured against myMoney, so the goods are redrawn whenever the balance
            // changes.
            showRightGoods();
        }

        private void updateRoleMoneyInfoHandler(object sender, int code)
        {
            // Fortune updates cover the MeVo balances and are handled whatever the shop type.
            if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                updateMoneyInfo();
            }
        }

        private void updateSpiritPointHandler(object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            // Redraws only for the spirit soul update and only while the tower shop is open; other
            // ClimbTowerMode changes are ignored.
            if (Singleton<ClimbTowerMode>.Instance.UPDATE_SPIRIT_SOUL == code
                && shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                updateMoneyInfo();
            }
        }
        private void updateGuildContribution(object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            // Redraws only for a contribution update and only while the guild shop is open.
            if (Singleton<GuildMode>.Instance.UPDATE_CONTRIBUTION == code
                && shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                updateMoneyInfo();
            }
        }

        private void updateCtdCoin(object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            // Reacts only to update code 5 from CrossTeamDuelMode, and only in the CTD shop.
            if (code == 5 && shopType == StoreShopConst.StoreType.SHOPTYPE_CTD)
            {
                updateMoneyInfo();
            }
        }

        private void updateDragonCard(object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            // Reacts only to update code 5 from PVPDuelMode, and only in the PVP duel shop.
            if (code == 5 && shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
            {
                updateMoneyInfo();
            }
        }

        private void updateLivenessCard(object sender, int code)
        {
            StoreShopConst.StoreType shopType = Singleton<StoreMode>.Instance.shopType;
            // Reacts only to update code 4 from ExperienceMode, and only in the liveness shop.
            if (code == 4 && shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                updateMoneyInfo();
            }
        }

        private void updateOtherInfo()
        {
            refreshLabel.text = LanguageManager.GetWord("StoreShopView.nextAutoRefresh")
                                + Singleton<StoreMode>.Instance.GetNexRefreshTimeStr();
        }

        private void updateCommonGoodsHandler(object sender, int code)
        {
            // The next refresh time is redrawn on every StoreMode update, whatever its code.
            updateOtherInfo();
            if (code == Singleton<StoreMode>.Instance.UPDATE_GOODS)
            {
                showRightGoods();
            }
            else if (code == Singleton<StoreMode>.Instance.UPDATE_BUYGOODS)
            {
                // A buy only marks its own slot sold out; buyPos is the 1-based slot that
                // StoreMode recorded.
                updateViewAfterBuy(Singleton<StoreMode>.Instance.buyPos);
            }
        }

        private void showRightGoods()
        {
            StoreMode storeMode = Singleton<StoreMode>.Instance;
            List<PCustomDataType.PShopItem> shopItems = storeMode.GetStoreItems(storeMode.shopType);
            // Without items for this shop, the slots are left as they are.
            if (null == shopItems)
            {
                return;
            }
            int gridNum = storeMode.GetGridNum();

            // Slots past the item count are hidden: with 12 items, slots 0 to 11 show goods and
            // slots 12 to 19 are hidden.
            for (int i = 0; i < commonGoodsList.Count; i++)
            {
                Transform item = commonGoodsList[i];
                item.gameObject.SetActive(true);
                if (i < shopItems.Count)
                {
                    updateCommonGoods(item, shopItems[i]);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }

            // After a buy the reposition is skipped so the list does not jump back to its start;
            // the flag lasts for one redraw only.
            if (!isClickBuy)
            {
                commonGoodsGrid.Reposition();
            }
            isClickBuy = false;
        }

        private void updateCommonGoods(Transform item, PCustomDataType.PShopItem shopInfo)
        {
            string name = string.Empty;
            // AddMissingComponent creates the container on first use and reuses it afterwards;
            // commonItemOnClick later identifies the slot through this component.
            ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(item.Find("item").gameObject).initContainer();
            itemContainer.setGoods(shopInfo.goodsId);
            itemContainer.updateGoodsSprite();
            UISprite icon = NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON);
            // A count of 0 greys the icon and shows the sold-out mark; commonItemOnClick also
            // ignores such slots.
            NGUITools.SetSpriteGray(icon, shopInfo.count == 0);
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item.gameObject, "sellout"), shopInfo.count == 0);

            UILabel allNum = NGUITools.FindInChild<UILabel>(item.gameObject, "allNum");
            // The bracketed hex is an NGUI colour tag applied to the count/countLimit figures, for
            // example 3/5.
            allNum.text = LanguageManager.GetWord("StoreShopView_200") + "[279800]" + shopInfo.count + "/" + shopInfo.countLimit;
            // The count line shows only for type 2 entries that still have stock.
            NGUITools.SetActive(allNum, shopInfo.type == 2 && shopInfo.count > 0);

            Color color;
            GoodsConst.GetNameColor(shopInfo.goodsId, out name, out color);
            UILabel mz = item.Find("mz").GetComponent<UILabel>();
            mz.text = name + " ×" + shopInfo.num;
            mz.color = color;

            UILabel priceLabel = item.Find("price").GetComponent<UILabel>();
            priceLabel.text = "" + shopInfo.price;
            // Green when the balance covers this price, red otherwise.
            priceLabel.color = myMoney >= shopInfo.price ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;

            setGoodsCostIcon(item, shopInfo);
        }

        private void setGoodsCostIcon(Transform item, PCustomDataType.PShopItem shopInfo)
        {
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            UISprite icon = item.Find("jb").GetComponent<UISprite>();
            item.Find("jb").GetComponent<UISprite>().atlas = atlas;
            icon.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopInfo.priceType);
        }

        private void commonItemOnClick(GameObject go)
        {
            // 100 marks "not found"; real positions run from 1 to 20, so the two never collide.
            byte pos = 100;
            ItemContainer itemContainer = go.transform.Find("item").gameObject.GetComponent<ItemContainer>();
            for (byte i = 0; i < commonGoodsList.Count; i++)
            {
                if (commonGoodsList[i].Find("item").gameObject.GetComponent<ItemContainer>() == itemContainer
                    )
                {
                    // Positions are 1-based: the third slot (i = 2) gives pos 3, which reads
                    // shopItems[2].
                    pos = (byte)(i + 1);
                    break;
                }
            }
            StoreMode storeMode = Singleton<StoreMode>.Instance;
            List<PCustomDataType.PShopItem> shopItems = storeMode.GetStoreItems(storeMode.shopType);
            if (pos == 100 || null == shopItems)
            {
                return;
            }

            PCustomDataType.PShopItem shopItem = shopItems[pos - 1];
            // Sold-out slots open no popup.
            if (shopItem.count == 0)
            {
                return;
            }
            clickOpenTips(itemContainer.GoodsId, pos, shopItem);
        }

        private void clickOpenTips(uint GoodsId, byte pos, PCustomDataType.PShopItem shopItem)
        {
            // Exactly one lookup is made, chosen by GoodsConst.IsEquip; the other record stays
            // null, which tells the popup which kind it shows.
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
            // The current balance is passed along so the popup colours its price the same way the
            // slot does.
            Singleton<StoreShopAlertView>.Instance.setCurrentGoods(pos, shopItem, itemVo, equipVo, myMoney);
        }

        private void instanticationAlertView()
        {
            // Binds only once per Init; later opens reuse the bound popup.
            if (!isInstantiationAlertView)
            {
                Singleton<StoreShopAlertView>.Instance.Init(NGUITools.FindChild(gameObject, "alertView"));
            }
            isInstantiationAlertView = true;
        }

        private void fadeOutSayContent()
        {
            // Cancels any earlier scheduled hide, then hides after 2 seconds, the same length as
            // the fade from full to zero alpha.
            vp_Timer.CancelAll("hideSayContent");
            vp_Timer.In(2f, hideSayContent);
            changeContentAlpha(2f, 1f, 0f);
        }

        private void changeContentAlpha(float time, float fromAlpha, float toAlpha)
        {
            TweenAlpha ta = npcSayLabel.GetComponent<TweenAlpha>();
            if (null != ta)
            {
                // Removes an old tween so the new fade starts from fromAlpha instead of stacking
                // on a running one.
                UnityEngine.Object.Destroy(ta);
            }
            ta = npcSayLabel.gameObject.AddComponent<TweenAlpha>();
            ta.from = fromAlpha;
            ta.to = toAlpha;
            // Once plays the fade a single time with no loop.
            ta.style = UITweener.Style.Once;
            ta.method = UITweener.Method.EaseInOut;
            ta.duration = time;
        }

        private void hideSayContent()
        {
            NGUITools.SetActive(npcSayLabel, false);
        }

        private void updateViewAfterBuy(byte pos)
        {
            // pos is 1-based, hence pos - 1.
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(commonGoodsList[pos - 1].gameObject, "sellout"), true);
        }
    }
}
