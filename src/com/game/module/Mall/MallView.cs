/*
 * Shows a mall screen of limited goods for one shop category (the open type). Opening the view
 * hides it, shows the waiting view and asks MallMode for that category's limit info; when MallMode
 * raises the limit-info code, the view becomes visible again and rebuilds. A rebuild refreshes the
 * left tabs through MallMode, then fills the grid with the goods of the current sub type, reusing
 * grid children and cloning a hidden template when more are needed. Timed goods add countdown
 * closures to a shared delegate that Update runs once per second. Clicking a goods item checks
 * VIP, stock and the sale window before opening the buy view.
 */
using Com.Game.Module.Waiting;
using System;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.consts;
using com.game.manager;
using com.game.module.effect;
using com.game.module.Guide.GuideLogic;
using com.game.module.Mall;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using PCustomDataType;

namespace com.game.module.Mall
{
    class MallView : BaseView<MallView>
    {
        /// <summary>
        /// Multicast delegate with one countdown refresher per timed goods item. It is set to null
        /// at the start of every rebuild, which drops the closures that still point at the previous
        /// list's labels.
        /// </summary>
        private UpdateTime updateTime;
        
        #region 属性
        private GameObject leftParentObj;
        private GameObject leftItem;
        public UIScrollView scrollView;
        public UIGrid grid;
        public GameObject baseGridItem;
        public GameObject NoneObj;
        public GameObject TabObj;
        public MallPuyView buyView;
        
        /// <summary>
        /// Cast to byte, this is both the key into MallMode.limit and the category sent in
        /// requests. NULL is replaced with Item when the view opens.
        /// </summary>
        MallShopView.OpenType openType = MallShopView.OpenType.Item;
        /// <summary>
        /// True only for the first request after opening; UpdateData clears it, so category
        /// switches while the view is open send false.
        /// </summary>
        bool forceApply = false;

        Dictionary<uint, PLimitGoods> goods;
        /// <summary>
        /// Counts the non-empty list fills. The first fill (value 0) never arms the guide and never
        /// sets its flag.
        /// </summary>
        private int guideNum = 0;
        /// <summary>
        /// Time.time after which Update runs the next countdown tick.
        /// </summary>
        private float nextTime;

        #endregion

        #region 系统函数

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Finds children by fixed paths. The "scrollView/1" template is hidden so it serves only
        /// as a clone source. The reposition hook resets the scroll view after each grid layout, so
        /// a shorter list does not stay scrolled past its end.
        /// </summary>
        protected override void Init()
        {
            scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "scrollView");
            grid = NGUITools.FindInChild<UIGrid>(gameObject, "scrollView/grid");
            baseGridItem = NGUITools.FindChild(gameObject,"scrollView/1");
            baseGridItem.SetActive(false);
            grid.onReposition = scrollView.ResetPosition;


            // Wraps the "buyMall" child; item clicks open it and Destroy releases it.
            buyView = new MallPuyView(NGUITools.FindChild(gameObject, "buyMall"));
            
            leftParentObj = NGUITools.FindChild(gameObject, "tab/scrollview/Grid");
            leftItem = NGUITools.FindChild(gameObject, "tab/scrollview/Grid/ckb0");

            NoneObj = NGUITools.FindChild(gameObject, "none");
            TabObj = NGUITools.FindChild(gameObject, "tab");
        }

        #endregion

        /// <summary>
        /// 用于执行打开 界面时候
        /// </summary>
        public void OpenViewForShop(MallShopView.OpenType openType)
        {
            // The type is stored first so both paths use it. A closed view reaches UpdateData
            // through OpenView and HandleAfterOpenView; an open view requests directly.
            this.openType = openType;
            if (IsOpened == false)
            {
                OpenView();
            }
            else
            {
                UpdateData();
            }
        }

        /// <summary>
        /// 请求数据
        /// </summary>
        private void UpdateData()
        {
            // Sends the request, then redraws at once from whatever MallMode already holds. The
            // redraw with fresh data comes later through DataUpdated.
            Singleton<MallMode>.Instance.ApplyLimitInfo((byte)openType, forceApply);
            forceApply = false;
            updateView();
        }

        /// <summary>
        /// The view stays hidden behind the waiting view until DataUpdated receives the limit-info
        /// code, so a half-built list is not shown.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            forceApply = true;
            if (openType == MallShopView.OpenType.NULL)
                openType = MallShopView.OpenType.Item;
            gameObject.SetActive(false);
            Singleton<WaitingView>.Instance.OpenView();
            UpdateData();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {

        }

        /// <summary>
        /// The limit-info code reopens the view and rebuilds the tabs and the list. The buy-info
        /// code refreshes only the goods list. Other codes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<MallMode>.Instance.UPDATE_LIMIT_INFO)
            {
                gameObject.SetActive(true);
                Singleton<WaitingView>.Instance.CloseView();
                updateView();
            }
            else if (code == Singleton<MallMode>.Instance.UPDATE_BUY_INFO)
            {
                UpdateViewByBuy();
            }

        }
        public void updateView()
        {
            guideButton = null;
            updateTime = null;
            // With no entry for this category, the view returns without clearing anything and
            // keeps showing the previous items.
            if (Singleton<MallMode>.Instance.limit.ContainsKey((byte)openType) == false)
            {
                return;
            }
            UpdateLeftItem();
            // The tab bar is hidden when the category's limit list is empty.
            TabObj.SetActive((Singleton<MallMode>.Instance.limit[(byte)openType].Count == 0) ? false : true);
            UpdateViewByBuy();
        }
        public void UpdateViewByBuy()
        {
            // Runs MallShopView's callback, if one is set, before every goods-list refresh.
            if (Singleton<MallShopView>.Instance.openShopViewcallback != null)
            {
                Singleton<MallShopView>.Instance.openShopViewcallback();
            }

            List<PLimitGoods> m = Singleton<MallMode>.Instance.getListPlimitgoods((byte)(openType), Singleton<MallMode>.Instance.subType);
            updateViewBySubType(m); 
        }
        public void updateViewBySubType(List<PLimitGoods> goods)
        {
            guideButton = null;
            updateTime = null;
            // guideButton and updateTime are reset again here because this method is also called
            // directly, not only through updateView.
            int count = goods.Count;
            if (count > 0)
            {
                NoneObj.SetActive(false);
            }
            else
            {
                // With an empty list, every child is hidden and the tabs refresh. The method
                // returns before the guide logic, so guideNum does not grow.
                NoneObj.SetActive(true);
                for (int i = 0; i < grid.transform.childCount; ++i)
                {
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                }
                UpdateLeftItem();
                return;
            }

            // Runs up to the larger of the child count and the goods count. Example: 5 children
            // and 3 goods fill items 0 to 2 and hide 3 and 4; 2 children and 4 goods create two
            // clones.
            for (int i = 0; i < grid.transform.childCount || i < count; ++i)
            {

                GameObject item = null;
                if (i < grid.transform.childCount)
                {
                    item = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    // Clones get zero position and unit scale; grid.Reposition below lays them
                    // out.
                    item = GameObject.Instantiate(baseGridItem) as GameObject;
                    item.transform.parent = grid.transform;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                }
                if (i < count)
                {
                    initGridItem(item, goods[i]);
                    // The guide target is only the item for goods id 60, and never on the first
                    // fill.
                    if (goods[i].id == 60 && guideNum != 0)
                    {
                        guideButton = item.GetComponent<Button>();
                    }
                }
                else
                {
                    item.SetActive(false);
                }
            }
            grid.Reposition();

            // The guide begins only when that item exists and the flag is unset. The next check
            // then sets the flag in the same call, so the guide starts at most once. Example: if
            // the second fill has no id-60 item, the flag is still set and the guide is never
            // offered.
            if (guideButton != null && !GuideManager.Instance.GetGuideFlag(41))
            {
                GuideManager.Instance.CurrentGuideType = 41;
                GuideBase logic = GuideManager.Instance.GetGuideLogic(41);
                logic.BeginGuide();
            }
            if (!GuideManager.Instance.GetGuideFlag(41) && guideNum != 0)
            {
                GuideManager.Instance.SetGuideFlag(41, true);
            }
            guideNum++;
        }

        /// <summary>
        /// Throttles the countdown refresh to about once per second instead of every frame.
        /// </summary>
        public override void Update()
        {
            if (Time.time > nextTime)
            {
                if (updateTime != null)
                {
                    updateTime();
                }
                nextTime = Time.time + 1;
            }
        }
        private void initGridItem(GameObject item, PLimitGoods plGoods)
        {

            item.SetActive(true);
            // Item names take the form "order:id".
            item.name = plGoods.order + ":" + plGoods.id;
            // 在满足购买条件下即不可购买时置灰；
            bool btemp = (MeVo.instance.vip >= plGoods.vipLimit);
            // The "sq" marker shows when saleType is not 1, count is 0, the VIP level is met and
            // sum is above 0. Example: count 0, sum 5 and enough VIP show it.
            NGUITools.FindChild(item, "sq").SetActive(plGoods.saleType != 1 && plGoods.count == 0 && btemp && plGoods.sum > 0);

            ItemContainer ic = NGUITools.FindChild(item, "item").GetComponent<ItemContainer>();

            // Cloned items get their ItemContainer on first use, and later rebuilds reuse it. The
            // container shows the first entry of items: key is the goods id and val is the count.
            if (ic == null)
            {
                ic = NGUITools.FindChild(item, "item").AddComponent<ItemContainer>().initContainer();
            }
            ic.setGoods(plGoods.items[0].key, 0, false);
            ic.setItemCount(plGoods.items[0].val);
            ic.updateGoodsSprite();
            // The container's collider is disabled so clicks reach the item's Button.
            BoxCollider icBox = ic.GetComponent<BoxCollider>();
            if (icBox != null)
            {
                icBox.enabled = false;
            }
            // 静态资源释放机制修改；特效引用删除，保证特效可以加载，
            GameObject effect = NGUITools.FindChild(ic.gameObject, "effect");
            if (effect != null)
            {
                effect.name = "_effect";
                UnityEngine.Object.Destroy(effect);
                effect = null;
            }

            if (plGoods.effect > 0)
            {
                string url = UrlUtils.GetUIEffectUrl(plGoods.effect.ToString());
                // The load completes later, possibly after the item has been rebuilt, so the
                // callback first checks that the container still exists and removes any current
                // "effect" child. The prefab keeps its own scale, while position and rotation are
                // reset under the container.
                AssetManager.Instance.LoadAsset<GameObject>(url, (effectPrefab) =>
                {
                    if (ic == null )
                    {
                        return;
                    }
                    effect = NGUITools.FindChild(ic.gameObject, "effect");
                    if (effect != null)
                    {
                        effect.name = "_effect";
                        UnityEngine.Object.Destroy(effect);
                        effect = null;
                    }
                    if (effectPrefab != null)
                    {
                        GameObject effectObject = GameObject.Instantiate(effectPrefab) as GameObject;
                        CommonEffectControler.DoGameObject(effectObject, url);
                        effectObject.SetActive(false);
                        effectObject.name = "effect";
                        Vector3 prefabScale = effectObject.transform.localScale;
                        effectObject.transform.parent = ic.transform;
                        effectObject.transform.localPosition = Vector3.zero;
                        effectObject.transform.localScale = prefabScale;
                        effectObject.transform.localEulerAngles = Vector3.zero;
                        effectObject.SetActive(true);
                    }
                });
                
            }
            else
            {
                // Removes an effect left on a reused item by goods it showed before.
                effect = NGUITools.FindChild(ic.gameObject, "effect");
                if (effect != null)
                {
                    UnityEngine.Object.Destroy(effect);
                    effect = null;
                }
            }
            

            UILabel itemName = NGUITools.FindInChild<UILabel>(item, "name");
            UILabel old_price = NGUITools.FindInChild<UILabel>(item, "price/old_price");
            UILabel cur_price = NGUITools.FindInChild<UILabel>(item, "price/cur_price");
            UISprite line = NGUITools.FindInChild<UISprite>(item, "price/line");
            UILabel desc = NGUITools.FindInChild<UILabel>(item, "desc");
            UILabel txtTime = NGUITools.FindInChild<UILabel>(item, "time");
            UISprite iconOldCoin = NGUITools.FindInChild<UISprite>(item, "price/old_price/icon");
            UISprite iconCurCoin = NGUITools.FindInChild<UISprite>(item, "price/cur_price/icon");
            UISprite tag = NGUITools.FindInChild<UISprite>(item, "tag");


            // A name with '|' after its first character is split into one part per job, and job 1
            // takes the first part. Example: "A|B|C" with job 2 shows "B". A leading '|' leaves
            // the whole name as it is.
            if (plGoods.name.IndexOf('|') > 0)
            {
                string[] s = plGoods.name.Split('|');
                itemName.text = s[MeVo.instance.job - 1];
            }
            else
            {
                itemName.text = plGoods.name;
            }

            tag.spriteName = "mall_" + plGoods.tag;

            if (plGoods.items.Count > 0)
            {
                itemName.color = GoodsConst.GetColor(plGoods.items[0].key);
            }
            iconCurCoin.spriteName = iconOldCoin.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType);
            // When value is 0, only price shows, in the old_price slot and without a line.
            // Otherwise value shows as the old price with a line and price as the current price.
            // Example: value 100 and price 80 show 100 with a line and 80.
            if (plGoods.value == 0)
            {
                NGUITools.SetActive(cur_price, false);
                old_price.text = plGoods.price.ToString();
                NGUITools.SetActive(line, false);
            }
            else
            {
                NGUITools.SetActive(cur_price, true);
                old_price.text = plGoods.value.ToString();
                cur_price.text = plGoods.price.ToString();
                NGUITools.SetActive(line, true);
            }
            // The description is built in two passes. The first pass works by saleType: when VIP
            // is not met it shows the required VIP in red plus count/sum, and type 6 shows sum, or
            // the MallView_1300 word when sum is uint.MaxValue. The second pass, for met VIP,
            // appends count/sum for types 2 to 5.
            desc.text = string.Empty;
            if (plGoods.saleType == 2) // 每人
            {
                if (btemp)
                {
                    desc.text = ColorConst.Color2Text("VIP " + MeVo.instance.vip);
                }
                else
                {
                    desc.text = ColorConst.RedText("VIP " + plGoods.vipLimit) + ColorConst.Color2Text(LanguageManager.GetWord("MallView_400")) + ColorConst.Color1Text(plGoods.count + "/" + plGoods.sum);
                }
            }
            else if (plGoods.saleType == 4 || plGoods.saleType == 5)
            {
                if (btemp)
                {
                    desc.text = ColorConst.Color2Text("VIP " + MeVo.instance.vip);
                }
                else
                {
                    desc.text = ColorConst.RedText("VIP " + plGoods.vipLimit) + ColorConst.Color2Text(LanguageManager.GetWord("MallView_500")) + ColorConst.Color1Text(plGoods.count + "/" + plGoods.sum);
                }
            }
            else if (plGoods.saleType == 6)    //全部
            {
                desc.text = ColorConst.Color2Text(String.Format(LanguageManager.GetWord("MallView_700"), plGoods.sum == uint.MaxValue ? LanguageManager.GetWord("MallView_1300") : plGoods.sum.ToString()));
            }

            if (btemp)
            {
                if (plGoods.saleType == 2 || plGoods.saleType == 3)
                {
                    desc.text += ColorConst.Color2Text(LanguageManager.GetWord("MallView_600")) + ColorConst.GreenText(plGoods.count + "/" + plGoods.sum);
                }
                else if (plGoods.saleType == 4 || plGoods.saleType == 5)
                {
                    desc.text += ColorConst.Color2Text(LanguageManager.GetWord("MallView_800")) + ColorConst.GreenText(plGoods.count + "/" + plGoods.sum);
                }
            }

            // Each timed item adds a closure that captures its own label and goods. The closure
            // shows endTime minus the server timestamp as hh:mm:ss, and shows an empty label after
            // endTime.
            if (plGoods.startTime > 0)
            {
                NGUITools.SetActive(txtTime, true);

                updateTime += () =>
                {
                    if (ServerTime.Instance.Timestamp < plGoods.endTime)
                    {
                        txtTime.text = TimeUtil.GetTimeHhmmss((int)(plGoods.endTime - ServerTime.Instance.Timestamp));
                    }
                    else
                    {
                        txtTime.text = string.Empty;
                    }
                };
                // Visibility is decided once per build, for the window from startTime to endTime.
                // The countdown ticks only change the label text.
                item.SetActive(plGoods.startTime <= ServerTime.Instance.Timestamp && plGoods.endTime >= ServerTime.Instance.Timestamp);
            }
            else
            {
                txtTime.text = null;
                NGUITools.SetActive(txtTime, false);
                item.SetActive(true);
            }

            // Assigning onClick, rather than adding to it, keeps reused items from piling up
            // handlers from earlier goods.
            item.GetComponent<Button>().onClick = delegate(GameObject obj)
            {
                if (MeVo.instance.vip < plGoods.vipLimit)
                {
                    MessageManager.ShowError(string.Format(LanguageManager.GetWord("MallView_900"), plGoods.vipLimit));
                    return;
                }
                // The stock checks are skipped when MallMode allows gifting and giveMax is
                // positive. The checks run in this order: VIP, stock, sale window, then the buy
                // view.
                if (!Singleton<MallMode>.Instance.CanGif || plGoods.giveMax <= 0)
                {
                    if (plGoods.saleType == 2 || plGoods.saleType == 3)
                    {
                        if (plGoods.count <= 0)
                        {
                            MessageManager.Show(LanguageManager.GetWord("MallView_1000"), MessageManager.ShowType.NORMAL);
                            return;
                        }
                    }
                }
                if (!Singleton<MallMode>.Instance.CanGif || plGoods.giveMax <= 0)
                {
                    if (plGoods.saleType == 4 || plGoods.saleType == 5 || plGoods.saleType == 6)
                    {
                        if (plGoods.count <= 0)
                        {
                            MessageManager.Show(LanguageManager.GetWord("MallView_1100"), MessageManager.ShowType.NORMAL);
                            return;
                        }
                    }
                }
                // Untimed goods (startTime 0) skip the window check.
                if (plGoods.startTime > 0)
                {
                    if (plGoods.startTime > ServerTime.Instance.Timestamp || plGoods.endTime < ServerTime.Instance.Timestamp)
                    {
                        MessageManager.Show(LanguageManager.GetWord("MallView_1200"), MessageManager.ShowType.NORMAL);
                        return;
                    }
                }
                buyView.OpenView(plGoods, (byte)openType);

            };

        }
        public override void Destroy()
        {
            if (buyView != null)
                buyView.destroy();
        }
        /// <summary>
        /// 更新左侧标签
        /// </summary>
        public void UpdateLeftItem()
        {
            // A null list leaves the current tabs unchanged. Otherwise the list is sorted in place
            // with MallMode's comparer before MallMode builds the tab items.
            List<PSubTypeInfo> listInfo = Singleton<MallMode>.Instance.GetListSubTypeInfo((byte)openType);
            if (listInfo == null)
            {
                return;
            }
            listInfo.Sort(Singleton<MallMode>.Instance.CompareListsubTypeFunc);
            Singleton<MallMode>.Instance.MakeLeftItems(leftParentObj, (byte)(this.openType), listInfo.Count, leftItem, listInfo);

        }

        /// <summary>
        /// Delegate type of the per-second countdown hook held in updateTime.
        /// </summary>
        private delegate void UpdateTime();
    }
}
