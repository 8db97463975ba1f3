/*
 * Shows the black-market window: the coin balance, a grid of slots built from
 * BlackMarketMode.posInfo, the refresh cost and the countdown to the next refresh. Show sends the
 * coin and list requests, and the window opens from the list reply. After that, model
 * notifications redraw only the part that changed. Clicking an available slot asks for
 * confirmation and then sends the purchase. The refresh button picks its request type from the
 * count of item 100012 in the bag. GoodsView is closed while this window is open and reopened when
 * it closes.
 */
using Assets.Scripts.com.game.module.BlackMarket;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.BlackMarket
{
    class BlackMarketView : BaseView<BlackMarketView>
    {
        private UILabel txtCoinOwn;
        private UILabel txtItemCount;
        private UILabel txtDiam;
        private UILabel txtTime;
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridItemTemplate;
        private UILabel txtCost;
        /// <summary>
        /// Public so code outside this class can reach the refresh button.
        /// </summary>
        public Button btnRefresh;

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        /// <summary>
        /// Asset bundle the base view loads the window from.
        /// </summary>
        public override string url
        {
            get { return "UI/BlackMarket/BlackMarketView.assetbundle"; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }
       
        /// <summary>
        /// The template row is hidden at once, and its coin icon is set here so that every cloned
        /// row inherits it. The bottom cost icon uses item 100012's icon from the CommonIcon atlas.
        /// </summary>
        protected override void Init()
        {
            base.FindInChild<Button>("window/btn_close").onClick = (GameObject e) =>
            {
                CloseView();
            };

            btnRefresh = base.FindInChild<Button>("window/bottom/btn_refresh");
            btnRefresh.onClick = OnBtnRefreshClick;
            scrollView = base.FindInChild<UIScrollView>("window/part1/ScrollView");
            grid = base.FindInChild<UIGrid>("window/part1/ScrollView/Grid");
            gridItemTemplate = base.FindChild("window/part1/ScrollView/Grid/01");
            gridItemTemplate.SetActive(false);
            txtTime = base.FindInChild<UILabel>("window/bottom/time");
            txtCoinOwn = base.FindInChild<UILabel>("window/bottom/moneyValue");
            txtItemCount = base.FindInChild<UILabel>("window/bottom/cost/item/num");
            txtDiam = base.FindInChild<UILabel>("window/bottom/cost/money/num");
            txtCost = base.FindInChild<UILabel>("window/bottom/cost/txt");
            SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(gridItemTemplate, "icon"));
            SetBlackCoinIcon(NGUITools.FindInChild<UISprite>(gameObject, "window/bottom/jb"));
            UISprite clfCoinItem = base.FindInChild<UISprite>("window/bottom/cost/item/icon");
            clfCoinItem.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            clfCoinItem.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(100012).icon.ToString();
        }

        /// <summary>
        /// Does not open the window itself; BlackMarketControl opens it when the list reply
        /// arrives.
        /// </summary>
        public void Show()
        {
            Singleton<BlackMarketControl>.Instance.request1();
            Singleton<BlackMarketControl>.Instance.request2();
        }

        /// <summary>
        /// Redraws everything on open, resetting the grid, and replaces GoodsView for as long as
        /// the window stays open.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<GoodsView>.Instance.CloseView();
            txtItemCount.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100012).ToString();
            UpdateCoin();
            UpdateGrid();
            updateRefreshInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GoodsView>.Instance.OpenView();
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<BlackMarketMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BlackMarketMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Ignores senders other than BlackMarketMode. Codes 2 and 3 rebuild the grid and
        /// refresh-cost text, then run and clear any pending updateCallback; code 4 only redraws
        /// the countdown.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == (object)Singleton<BlackMarketMode>.Instance)
            {
                //当前金币
                if (code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_1)
                {
                    UpdateCoin();
                }
                else if (code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_2 || code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_3)
                {
                    UpdateGrid(false);
                    updateRefreshInfo();
                    if (updateCallback != null)
                    {
                        updateCallback();
                        updateCallback = null;
                    }
                }
                else if (code == Singleton<BlackMarketMode>.Instance.UPDATE_CODE_4)
                {
                    updateTime();
                }              
            }
        }

        private void UpdateCoin()
        {
            txtCoinOwn.text = Singleton<BlackMarketMode>.Instance.coin.ToString();
        }

        /// <summary>
        /// Reuses existing grid children by index and clones the template only when the list is
        /// longer than the number of children. Children beyond the list stay hidden. The template
        /// sits under the grid, so it is one of the children that can be reused here.
        /// </summary>
        private void UpdateGrid(bool resetScrollView = true)
        {
            //原来的物品全部隐藏
            for (var i = grid.transform.childCount - 1; i >= 0; i--)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            //当前物品列表并添加
            List<PCustomDataType.PBlackMarket> data = Singleton<BlackMarketMode>.Instance.posInfo;
            PCustomDataType.PBlackMarket shopInfo;
            GameObject rowObj;
            ItemContainer commonContainer;
            SysEquipVo sysEquip = null;
            SysItemVo sysItem = null;
            for (int i = 0; i < data.Count; i++)
            {
                if (i >= grid.transform.childCount)
                {
                    rowObj = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                }
                else
                {
                    rowObj = grid.transform.GetChild(i).gameObject;
                }

                // The row is named by its list index; OnShopItemClick parses this name back into a
                // posInfo index.
                rowObj.name = (i.ToString());
                rowObj.SetActive(true);


                rowObj.GetComponent<Button>().onClick = this.OnShopItemClick;
                if (i == 0)
                {
                    // The first row's button is kept in guideButton.
                    guideButton = rowObj.GetComponent<Button>();
                }
                shopInfo = data[i];
                // The goods id decides which table supplies the colour and name; only the branch
                // taken assigns its variable before it is used below.
                bool isEquip = GoodsConst.IsEquip(shopInfo.goodsId);
                
                if (isEquip)
                {
                    sysEquip = BaseDataMgr.instance.GetDataById<SysEquipVo>(shopInfo.goodsId) as SysEquipVo;
                }
                else {
                    sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(shopInfo.goodsId) as SysItemVo;
                }
                
                //common的物品
                commonContainer = NGUITools.AddMissingComponent<ItemContainer>(rowObj.transform.Find("item").gameObject).initContainer();
                commonContainer.equipTipsModeClick = false;
                commonContainer.setGoods(shopInfo.goodsId);
                commonContainer.updateGoodsSprite();

                // Sold-out rows keep their place in the grid and show a sellout mark.
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(rowObj, "sellout"), !shopInfo.canBuy);

                UILabel mz = NGUITools.FindInChild<UILabel>(rowObj, "mz");
                if (isEquip)
                {
                    mz.text = ColorUtils.GetEquipColor(sysEquip.color, sysEquip.name + "X" + shopInfo.num);
                }
                else {
                    mz.text = ColorUtils.GetEquipColor(sysItem.color, sysItem.name + "X" + shopInfo.num);
                }

                UILabel jg = NGUITools.FindInChild<UILabel>(rowObj, "price");

                jg.text = (String.Empty + shopInfo.price);
                // Green when the current coin balance covers the price, red otherwise.
                jg.color = (Singleton<BlackMarketMode>.Instance.coin >= shopInfo.price) ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
            }

            grid.Reposition();
        }

        public override void CloseView()
        {
            base.CloseView();
        }


        /// <summary>
        /// With item 100012 in the bag, the text shows its name and count. Otherwise it shows the
        /// diamond price from SysPriceVo 4604, indexed by diamRefreshCount and clamped to the last
        /// entry. For example, with diam {10, 20, 50}, a count of 1 gives 20 and a count of 5 gives
        /// 50.
        /// </summary>
        void updateRefreshInfo()
        {
            int n = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100012);
            //更新消耗
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(100012);
            if (n > 0)
            {
                txtCost.text = string.Format(LanguageManager.GetWord("BlackMarketView_100"), itemVo.name, n);
            }
            else {
                //刷新价格
                SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4604);
                uint price = Singleton<BlackMarketMode>.Instance.diamRefreshCount >= priceVo.diam.Length ? priceVo.diam[priceVo.diam.Length - 1] : priceVo.diam[Singleton<BlackMarketMode>.Instance.diamRefreshCount];
                txtCost.text = string.Format(LanguageManager.GetWord("BlackMarketView_200"), price, Singleton<BlackMarketMode>.Instance.diamRefreshCount, Singleton<BlackMarketMode>.Instance.diamRefreshCountMax);
            }

        }

        /// <summary>
        /// Formats the remaining seconds with TimeUtil.GetTimeHhmmss; called for each countdown
        /// tick.
        /// </summary>
        void updateTime()
        {
            txtTime.text = LanguageManager.GetWord("BlackMarketView_300")  + TimeUtil.GetTimeHhmmss(Singleton<BlackMarketMode>.Instance.nextTimeRe);
        }

        /// <summary>
        /// Sold-out slots ignore clicks. The confirmation shows the coloured goods name with its
        /// count, and only OK sends the purchase, which carries the slot's pos.
        /// </summary>
        private void OnShopItemClick(GameObject go)
        {
            int index = int.Parse(go.name);
            PCustomDataType.PBlackMarket info = Singleton<BlackMarketMode>.Instance.posInfo[index];

            if (!info.canBuy)
            {
                return;
            }
            bool isEquip = GoodsConst.IsEquip(info.goodsId);
         

            SysEquipVo sysEquip;
            SysItemVo sysItem;
            string tips = string.Empty;
            if (isEquip)
            {
                sysEquip = BaseDataMgr.instance.GetDataById<SysEquipVo>(info.goodsId);
                tips = string.Format(LanguageManager.GetWord("BlackMarketView_400"), ColorUtils.GetEquipColor(sysEquip.color, sysEquip.name) + "X" + info.num);
            }
            else {
                sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(info.goodsId);
                tips = string.Format(LanguageManager.GetWord("BlackMarketView_500"), ColorUtils.GetEquipColor(sysItem.color, sysItem.name) + "X" + info.num);
            }
           
            ConfirmMgr.Instance.ShowOkCancelAlert(tips, "Equip_Destory", ()=>
            {
                    Singleton<BlackMarketControl>.Instance.request3(info.pos);
            }, NGUIText.Alignment.Automatic);
        }

        /// <summary>
        /// Type 1 when item 100012 is in the bag, 2 otherwise, matching the cost text in
        /// updateRefreshInfo.
        /// </summary>
        private void OnBtnRefreshClick(GameObject go)
        {
            bool hasMoney = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100012) > 0;
            Singleton<BlackMarketControl>.Instance.request4(hasMoney ? (byte)1 : (byte)2);
        }

        /// <summary>
        /// Shared with BlackMarketAlertView so that both windows show the same coin sprite.
        /// </summary>
        public void SetBlackCoinIcon(UISprite sp)
        {
            sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            sp.spriteName = "900022";
        }

    }
}
