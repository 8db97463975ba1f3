/*
 * Bag window that lays out the goods of one category over up to 10 side-by-side pages of 20 slots
 * each. Slots carry 1-based positions across pages, with page p and index i giving position
 * p*20+i+1. Goods are matched to slots by these positions from GoodsMode's per-category
 * dictionary. Pages are built lazily through ItemAsynCreater, the current page and the next one at
 * a time, and slot views are kept in posDic. Outside the Debris category, slots beyond GoodsMode's
 * capacity are locked and the first locked slot carries the extend button. A guide can name a
 * goods id and a callback, which fires once that goods' slot exists and scrolling has stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.Tips;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.module.Bag;
using com.game.data;
using com.game.manager;
using com.game.module.Guide.GuideLogic;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Role
{
    public class GoodsView : BaseView<GoodsView>
    {

        #region

        /// <summary>
        /// Goods id a guide wants to point at; 0 means none. It is reset to 0 once its slot is
        /// found, so the callback is started only once, and it is also cleared on close.
        /// </summary>
        public uint GuideGoodsId = 0;
        /// <summary>
        /// ChangeBagCategory jumps to the guide goods' page only when the category being shown
        /// equals this one.
        /// </summary>
        public GoodsMode.BagCategory GuideCategory;

        /// <summary>
        /// Called by CheckMoveToCenter after the page scroll has settled, then set to null.
        /// </summary>
        public EventDelegate.Callback GuideCallback = null;

        //当引导指向格子是，格子gameobject
        public Button GuideButton = null;

        #endregion

        #region
        //每页展示的物品个数
        const int PageItemNum = 20;
        //页数上限
        const int PageNumMax = 10;

        /// <summary>
        /// Index of the page now shown, 0 to PageNumMax-1. ChangePage sets it and itemGrid reads
        /// it.
        /// </summary>
        int _pageIndex = 0;
        public PCustomDataType.PGoods currentGoods;

        /// <summary>
        /// Category whose goods fill the slots. Each slot build also carries the category it
        /// started under, so that a slot finishing after a switch is not filled with the old
        /// category's goods.
        /// </summary>
        GoodsMode.BagCategory currentShowedCategory = GoodsMode.BagCategory.Equip;
        /// <summary>
        /// Page index to its ItemAsynCreater. InitPage fills this for all 10 pages, even though
        /// their slots are built later.
        /// </summary>
        private Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();
        /// <summary>
        /// Slot position to slot view, for pages already built only. Dictionary.Add throws on a
        /// repeated key, and building each page once keeps positions unique.
        /// </summary>
        private Dictionary<int, BagItemView> posDic = new Dictionary<int, BagItemView>();
        /// <summary>
        /// Pages whose slots have already been requested; InitPageGrid checks this so that no page
        /// is built twice.
        /// </summary>
        private Dictionary<int, bool> gridInitedDic = new Dictionary<int, bool>();
        private vp_Timer.Handle rightClickHandle = new vp_Timer.Handle();
        private vp_Timer.Handle leftClickHandle = new vp_Timer.Handle();
 
        public ResetPositionDelegate ResetPositionDelegate;

        #endregion

        /// <summary>
        /// UI相关对象 
        /// </summary>
        public UIToggle[] bagToggles;

        public Button closeButton;

        private GameObject gridGOTemplete;
        private UIGrid pageViewGrid;
        private UICenterOnChild centerOnChild;
        private UIScrollView scrollView;

        private GameObject btn_extend;
        public Button btn_sort;
        public Button btn_destory;
        public Button btn_market;

        private GameObject debrisTipsGo;

        private UILabel lab_capacity;

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/Bag/BagView.assetbundle"; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 1; }
        }

        /// <summary>
        /// Creator of the current page, or null if _pageIndex has no entry.
        /// </summary>
        private ItemAsynCreater itemGrid
        {
            get
            {
                if (pageViewDic.ContainsKey(_pageIndex))
                {
                    return pageViewDic[_pageIndex];
                }

                return null;
            }
        }

        protected override void Init()
        {
            Singleton<GoodsView>.Instance.RegisterUpdateHandler();
            Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsDetailView>.Instance.RegisterUpdateHandler();

            closeButton = FindInChild<Button>("btn_close");
            closeButton.onClick = (GameObject e) => { CloseView(); };

            scrollView = FindInChild<UIScrollView>("content");
            btn_extend = FindChild("content/extend");
            lab_capacity = FindInChild<UILabel>("lab_capacity");

            btn_sort = FindInChild<Button>("btn_sort");
            btn_destory = FindInChild<Button>("btn_breakingup");
            btn_market = FindInChild<Button>("btn_market");

            pageViewGrid = FindInChild<UIGrid>("content/PageView");
            // The page grid is turned off so that the pages keep the positions InitPage gives them
            // by hand.
            pageViewGrid.enabled = false;

            centerOnChild = pageViewGrid.GetComponent<UICenterOnChild>();
            // After a swipe, OnCenterFinish reads the centered page's name, which InitPage sets to
            // its index, and switches to that page.
            centerOnChild.onCenterFinish = OnCenterFinish;
            gridGOTemplete = FindChild("content/PageView/grid");
            gridGOTemplete.SetActive(false);

            InitPage();

            //初始化分页按钮
            for (int i = 0; i < PageNumMax; i++)
            {
                // Buttons are named 1 to 10, and OnPageBtnClick subtracts 1 to get the page index.
                FindInChild<Button>("pageBar/" + (i + 1)).onClick = OnPageBtnClick;
            }



            //整理
            btn_sort.onClick = OnSortBtnClick;

			//合并或分解
            btn_destory.onClick = (go) =>
            {
                Singleton<Com.Game.Module.Equip.EquipDestroyView>.Instance.OpenView();
            };

            //黑市
            btn_market.onClick = go =>
            {
                Singleton<Assets.Scripts.com.game.module.BlackMarket.BlackMarketView>.Instance.Show();
            };

            //5页toggle
            bagToggles = new UIToggle[Convert.ToInt32(GoodsMode.BagCategory.MaxFlag)];
            // Each toggle's index equals its BagCategory value: the code casts categories to
            // indexes (Debris, Store, currentShowedCategory) and indexes back to categories in
            // onToggleChangedHandler.
            this.bagToggles[0] = this.FindInChild<UIToggle>("function/ckb_item");
            this.bagToggles[1] = this.FindInChild<UIToggle>("function/ckb_debris");
            this.bagToggles[2] = this.FindInChild<UIToggle>("function/ckb_store");
            this.bagToggles[3] = this.FindInChild<UIToggle>("function/ckb_gem");
            this.bagToggles[4] = this.FindInChild<UIToggle>("function/ckb_book");

            //在页码修改时，变更对应页面内容

            for (uint index = 0; index < bagToggles.Length; index++)
            {
                if (bagToggles[index] != null)
                {
                    EventDelegate.Add(bagToggles[index].onChange, onToggleChangedHandler);
                }
            }

            debrisTipsGo = NGUITools.FindChild(bagToggles[(int)GoodsMode.BagCategory.Debris].gameObject, "hhhd");
            debrisTipsGo.SetActive(false);
        }

        public override void Update()
        {
            // Runs every frame, so the debris marker follows GoodsMode.ShowTips without any update
            // event.
            debrisTipsGo.SetActive(Singleton<GoodsMode>.Instance.ShowTips);
        }

        protected override void HandleAfterOpenView()
        {
            // Turning the first toggle on runs onToggleChangedHandler when its value changes,
            // which switches to that category and its page.
            bagToggles[0].value = true;
            Singleton<GoodsMode>.Instance.mergeGoodsId = 0;
            UpdateCapacity();
            checkNeedUseMoneyItem();
        }

        public override void RegisterUpdateHandler()
        {
            // Init registers too, before the open does: once is enough, as one close cancels it.
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateGoodsHandler;
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsDetailView>.Instance.CloseView();
			Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsSellView>.Instance.CloseView();
            GuideGoodsId = 0;
        }

        /// <summary>
        /// GoodsMode中数据更新回调处理
        /// </summary>
        private void UpdateGoodsHandler(object sender, int code)
        {
            // A goods change refreshes every built slot and the count. A bag count change only
            // refreshes the count and the locks.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateGoodsInfo();
                UpdateCapacity();
            }
            else if (code == Singleton<GoodsMode>.Instance.UPDATE_BAG_COUNT)
            {
                UpdateCapacity();
                UpdateLockState();
            }
        }

        private void UpdateCapacity()
        {
            // Shows used slots over capacity, where used is the number of entries in goodsPosDic;
            // for example, 37 goods and capacity 60 give "37/60".
            lab_capacity.text = Singleton<GoodsMode>.Instance.goodsPosDic.Count + "/" + Singleton<GoodsMode>.Instance.capacity;
        }

        /// <summary>
        /// 排序按钮事件
        /// </summary>
        private void OnSortBtnClick(GameObject go)
        {
            Singleton<GoodsControl>.Instance.ReqSort(0);
        }

        #region 背包分页
        //初始化分页组件
        private void InitPage()
        {
            // A bag opened again has new pages (the window is destroyed on close).
            posDic.Clear();
            pageViewDic.Clear();
            gridInitedDic.Clear();
            // The cached first locked slot belongs to the old slot views, so it is dropped as
            // well.
            firstLockItem = null;

            for (int i = 0; i < PageNumMax; i++)
            {
                var go = NGUITools.AddChild(pageViewGrid.gameObject, gridGOTemplete);
                go.SetActive(true);

                go.name = i.ToString();
                // Pages sit side by side: page i at x = i * cellWidth.
                go.transform.localPosition = new Vector3(i * pageViewGrid.cellWidth, 0f, 0f);

                ItemAsynCreater itemAsynCreater = go.AddComponent<ItemAsynCreater>();
                //复用物品
                itemAsynCreater.itemTemplete = NGUITools.FindChild(go, "item");

                pageViewDic.Add(i, itemAsynCreater);

                // Each page's own grid is turned off because OnAddComplete places every slot
                // itself.
                itemAsynCreater.grid.enabled = false;
            }

            // Page 0 is built at once through Add so that it is filled on open. Page 1 goes
            // through AddAsyn so that the next page is ready for a swipe.
            InitPageGrid(0, false);
            InitPageGrid(1, true);
        }

        /// <summary>
        /// 初始化指定页
        /// </summary>
        private void InitPageGrid(int page, bool isAsyn = true)
        {
            // Out-of-range pages are ignored; for example, ChangePage(9) also asks for page 10,
            // which returns here.
            if (page < 0 || page >= PageNumMax)
            {
                return;
            }

            // A page is built only once. Later category changes reuse its slots through
            // UpdateGoodsInfo.
            if (gridInitedDic.ContainsKey(page))
            {
                return;
            }

            gridInitedDic.Add(page, true);

            var grid = pageViewDic[page];

            var tempGoodsDic = Singleton<GoodsMode>.Instance.GetPGoodsByCategory(currentShowedCategory);

            for (int i = 0; i < PageItemNum; i++)
            {
                // Tuple items: item1 the page grid, item2 the slot index within the page, item3
                // the page, item4 the goods keyed by position, item5 the category at request time.
                var data = new com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, GoodsMode.BagCategory>(grid.grid, i, page, tempGoodsDic, currentShowedCategory);

                if (isAsyn)
                {
                    grid.AddAsyn<BagItemView>(OnAddComplete, data);
                }
                else
                {
                    grid.Add<BagItemView>(OnAddComplete, data);
                }
            }
        }

        //执行结构初始化
        private void OnAddComplete(BagItemView itemView, object parm)
        {
            var data = (com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, GoodsMode.BagCategory>)parm;

            // Column times cellWidth, shifted left by cellWidth*maxPerLine/2.5. With maxPerLine 5
            // and cellWidth 100, for example, index 7 is column 2, giving 200 - 200 = 0, and row
            // 7/5 = 1 puts it one cellHeight down.
            var x = (data.item2 % data.item1.maxPerLine) * data.item1.cellWidth - data.item1.cellWidth * data.item1.maxPerLine / 2.5f;

            itemView.transform.localPosition = new Vector3(x, (data.item2 / data.item1.maxPerLine) * -data.item1.cellHeight, 0);
            itemView.gameObject.name = data.item2.ToString();
            itemView.OnClickHandler = ShowRightTips;

            // Positions are 1-based across pages: page 1, index 0 gives 1*20+1 = 21.
            var pos = data.item3 * PageItemNum + (data.item2 + 1);
            itemView.pos = pos;
            if (IsShowLock)
            {
                // With capacity 40, slots 41 and up are locked.
                itemView.isLock = itemView.pos > Singleton<GoodsMode>.Instance.capacity;
            }
            else
            {
                itemView.isLock = false;
            }

            PCustomDataType.PGoods item = null;
            // If the category changed while this slot was being built, the slot is left empty
            // rather than filled from the old dictionary.
            if (data.item5 == currentShowedCategory && data.item4.ContainsKey(pos))
            {
                item = data.item4[pos];
            }

            itemView.SetInfo(item);

            // First slot holding the guide goods: becomes GuideButton, and the callback waits for
            // the scroll to stop.
            if (item != null && item.goodsId == GuideGoodsId && GuideCallback != null)
            {
                GuideGoodsId = 0;
                GuideButton = itemView.item;
                CoroutineManager.StartCoroutine(CheckMoveToCenter());
            }
            posDic.Add(itemView.pos, itemView);

            // Slots arrive one by one, so each new slot checks whether it is the first locked one
            // that should carry the extend button.
            UpdateUnLockText();
        }

        IEnumerator CheckMoveToCenter()
        {
            // A SpringPanel that is still enabled means the scroll is still moving. The check
            // repeats every 0.2 seconds until it stops, and then the callback runs once.
            while (scrollView.panel.cachedGameObject.GetComponent<SpringPanel>().enabled == true)
            {
                yield return new WaitForSeconds(0.2f);
            }

            GuideCallback();
            GuideCallback = null;
        }

        public void UpdateGoodsInfo()
        {
            // Refreshes every built slot from the current category's goods. Slots on unbuilt pages
            // are filled when InitPageGrid creates them.
            var tempGoodsDic = Singleton<GoodsMode>.Instance.GetPGoodsByCategory(currentShowedCategory);

            guideButton = null;

            foreach (var item in posDic.Values)
            {
                PCustomDataType.PGoods pgoods = null;
                if (tempGoodsDic.ContainsKey(item.pos))
                {
                    pgoods = tempGoodsDic[item.pos];
                }

                if (IsShowLock)
                {
                    item.isLock = item.pos > Singleton<GoodsMode>.Instance.capacity;
                }
                else
                {
                    item.isLock = false;
                }

                if (pgoods != null && guideButton == null)
                {
                    guideButton = item.item;
                }

                item.SetInfo(pgoods);

                // Same guide hook as in OnAddComplete, for slots that already existed when the
                // goods arrived.
                if (pgoods != null && pgoods.goodsId == GuideGoodsId && GuideCallback != null)
                {
                    GuideGoodsId = 0;
                    GuideButton = item.item;
                    CoroutineManager.StartCoroutine(CheckMoveToCenter());
                }
            }

            // Debris slots are never locked, so the extend button is hidden there.
            if (IsShowLock)
            {
                UpdateLockState();
            }
            else
            {
                btn_extend.SetActive(false);
            }

            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        private bool IsShowLock
        {
            get
            {
                // Only the Debris category ignores capacity when locking slots.
                return currentShowedCategory != GoodsMode.BagCategory.Debris;
            }
        }


        private void UpdateLockState()
        {
            // If the cached first locked slot is still at capacity+1, nothing has changed and the
            // extend button just stays shown.
            var pos = 0;
            if (firstLockItem != null)
            {
                pos = firstLockItem.pos;
                if (firstLockItem.pos == Singleton<GoodsMode>.Instance.capacity + 1)
                {
                    btn_extend.SetActive(true);
                    return;
                }
            }

            // Cleared so that UpdateUnLockText searches for the first locked slot again.
            firstLockItem = null;

            // Relocks from the old first locked position up to capacity+1. For example, when
            // capacity grows from 40 to 45, slots 41 to 45 unlock and 46 locks, and
            // UpdateUnLockText then picks slot 46.
            for (int i = pos; i <= Singleton<GoodsMode>.Instance.capacity + 1; i++)
            {
                if (posDic.ContainsKey(i))
                {
                    var item = posDic[i];
                    item.isLock = item.pos > Singleton<GoodsMode>.Instance.capacity;
                }
            }

            UpdateUnLockText();

            // Shown only if the slot at capacity+1 is built; if its page is not built yet, the
            // button stays hidden until OnAddComplete finds it.
            btn_extend.SetActive(firstLockItem != null);

        }

        /// <summary>
        /// Slot at capacity+1, where the extend button is placed.
        /// </summary>
        BagItemView firstLockItem = null;
        private void UpdateUnLockText()
        {
            if (!IsShowLock)
            {
                return;
            }

            // With capacity 200 (10 pages of 20), position 201 never exists, so no extend button
            // appears.
            if (firstLockItem == null && posDic.ContainsKey(Singleton<GoodsMode>.Instance.capacity + 1))
            {
                var item = posDic[Singleton<GoodsMode>.Instance.capacity + 1];
                firstLockItem = item;
                btn_extend.transform.position = firstLockItem.transform.position;
                btn_extend.SetActive(true);
            }
        }

        //切换背包体系
        public void ChangePage(int page)
        {
            _pageIndex = page;

            // The previous page button returns to its normal look and the new one is highlighted.
            if (currPageBtn != null)
            {
                NGUITools.SetActive(currPageBtn.background, true);
                NGUITools.SetActive(currPageBtn.highLight, false); 
            }

            currPageBtn = FindInChild<Button>("pageBar/" + (page + 1));
            if (currPageBtn != null)
            {
                NGUITools.SetActive(currPageBtn.background, false);
                NGUITools.SetActive(currPageBtn.highLight, true);
            }
            // Builds this page and the next so that a swipe to the right finds its neighbour
            // ready.
            InitPageGrid(page, true);
            InitPageGrid(page + 1, true);

            // CenterOn ends in OnCenterFinish, which calls ChangePage again; this check stops that
            // second call from centering once more.
            if (centerOnChild.centeredObject!= pageViewDic[page].gameObject)
            {
                centerOnChild.CenterOn(pageViewDic[page].transform);
            }
        }

        //页面滑动结束后
        private void OnCenterFinish()
        {
            // The hidden template page is also a child of the page grid, so an inactive centered
            // object is ignored.
            if (!centerOnChild.centeredObject.activeSelf)
            {
                return;
            }
            try
            {
                // Page names are their indexes from InitPage. A name that fails to parse is logged
                // instead of changing page.
                int index = int.Parse(centerOnChild.centeredObject.name);
                ChangePage(index);
            }
            catch (Exception)
            {
                Debug.Log("ChangePage error:" + centerOnChild.centeredObject.name);
            }
        }

        public void ChangeBagCategory(GoodsMode.BagCategory type)
        {
            currentShowedCategory = type;

            if (GuideCategory == type && GuideGoodsId > 0)
            {
                var guideGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(GuideGoodsId);

                Debug.LogWarning("pos:" + guideGoods.pos);
                // Positions are 1-based, so position 45 is on page (45-1)/20 = 2.
                ChangePage((guideGoods.pos - 1) / PageItemNum);
            }
            else
            {

                ChangePage(0);
                
            }
            UpdateGoodsInfo();
        }

        #endregion

        #region 引导等设置当前指向的按钮
        Button currPageBtn;
        private void OnPageBtnClick(GameObject go)
        {
            // Button "3" selects page index 2.
            int index = int.Parse(go.name) - 1;
            ChangePage(index);
        }

        #endregion
        private void onToggleChangedHandler()
        {
            UIToggle toggle = UIToggle.current;

            if (toggle.value)
            {
                //重设详细界面
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsDetailView>.Instance.CloseView();
                // Store is not shown in this window. At vip 3 or above it opens the warehouse;
                // below that the toggle returns to the current category and a message is shown.
                if (toggle == bagToggles[(int)GoodsMode.BagCategory.Store])
                {
                    if (MeVo.instance.vip >= 3)
                    {
                        Singleton<com.game.module.Warehouse.WarehouseView>.Instance.OpenView();
                    }
                    else
                    {
                        bagToggles[(int)currentShowedCategory].value = true;
                        com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("GoodsView_400"));
                    }
                }
                else
                {
                    // Maps the toggle's index to the BagCategory of the same value.
                    for (uint index = 0; index < 5; index++)
                    {
                        if (toggle.Equals(bagToggles[index]))
                        {
                            ChangeBagCategory((GoodsMode.BagCategory)index);
                            break;
                        }
                    }
                }


                Singleton<GoodsMode>.Instance.mergeGoodsId = 0;
            }
        }

        #region 显示tip信息
        /// <summary>
        /// 显示提示控件
        /// </summary>
        private void ShowRightTips(BagItemView cell)
        {
            // Empty slots (GoodsId 0) show nothing.
            var itemContainer = cell.item;

            if (itemContainer.GoodsId != 0)
            {
                if (itemContainer.EquipVo != null)
                {
                    //优化了逻辑,统一显示tips界面 
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsDetailView>.Instance.CloseView();

                    // If the player already wears equipment in this item's slot in the current
                    // equip set, a comparison is shown; otherwise plain bag tips are shown.
                    if (Singleton<RoleMode>.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(cell.pGoods).pos, MeVo.instance.EquipSet) != null)
                    {
                        Singleton<EquiptTipsCompareView>.Instance.OpenView(cell.pGoods,MeVo.instance.EquipSet);
                    }
                    else
                    {
                        Singleton<EquiptTipsView>.Instance.OpenViewByVo(cell.pGoods, EquiptTipsState.BagShow,PopupRule.B_ManualRule);
                    }
                    }
                else
                {
                    string btnLabStr = null;
                    string btnLab2Str = null;
                    currentGoods = cell.pGoods;

                    // Only goods whose id is above GoodsMode's GoodsId open the detail view.
                    if (currentGoods.goodsId > Singleton<GoodsMode>.Instance.GoodsId)
                    {
                        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(currentGoods.goodsId);
                        if (itemVo.can_use)
                        {
                            btnLabStr = LanguageManager.GetWord("Goods.QuickUse");
                            btnLab2Str = LanguageManager.GetWord("Goods.Use");
                        }

                        Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsDetailView>.Instance.OpenView();
                        Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsDetailMode>.Instance.UpdateGoodsDetail();
                    }
                }
            }
        }
        #endregion 

        private void checkNeedUseMoneyItem()
        {
            // No auto-use prompt while guide type 49 or 50 is current.
            if(GuideManager.Instance.CurrentGuideType == 50 || GuideManager.Instance.CurrentGuideType == 49)
                return;
            List<PCustomDataType.PGoods> goodsList = Singleton<GoodsMode>.Instance.GetPGoodsByType(GoodsMode.GoodsType.Consumable);
            // Walks backwards so that RemoveAt does not shift entries still to be checked.
            for (int i = goodsList.Count - 1; i >= 0; i--)
            {
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsList[i].goodsId);
                // Keeps only consumables whose item subtype is 2 or 4; any that remain are offered
                // to AutoUseMoneyItem.
                if (itemVo.subtype != 2 && itemVo.subtype != 4)
                {
                    goodsList.RemoveAt(i);
                }
            }
            
            if (goodsList.Count > 0)
            {
                Singleton<AutoUseMoneyItem>.Instance.OpenView(goodsList);
            }
        }

        /// <summary>
        /// 获取新手引导，使用物品的GameObject
        /// </summary>
        /// <returns></returns>
        public Button GetGuideItem()
        {
            Button button = null;
            // Searches only the current page. Goods id 110002 is returned at once; otherwise the
            // first 110000 found is returned, or null.
            for (int index = 0; index < itemGrid.itemList.Count; index++)
            {
                var itemView = itemGrid.itemList[index].GetComponent<BagItemView>();
                if (itemView.pGoods == null)
                    continue;
                
                if (itemView.pGoods.goodsId == 110002u)
                {
                    return itemView.item;
                }
                
                if (itemView.pGoods.goodsId == 110000u && button == null)
                {
                    button = itemView.item;
                }
            }
            return button;
        }

        public override void Clear()
        {
            base.Clear();
        }

        public BagItemView GetFirstCanInheritEquip()
        {
            // Returns the first unlocked slot holding equipment whose identify marker is active in
            // the hierarchy, among built pages only.
            foreach (var item in posDic.Values)
            {
                if (item.isLock)
                    continue;
                if (item.item == null)
                    continue;
                if (item.item.IsEquip == false)
                    continue;
                if (item.identify.gameObject.activeInHierarchy == false)
                    continue;
                return item;
            }

            return null;
        }

        public BagItemView GetGoods(uint goodsId)
        {
            // Returns the first unlocked slot on a built page holding that goods id, or null.
            foreach (var item in posDic.Values)
            {
                if (item.isLock)
                    continue;
                if (item.item == null)
                    continue;
                if (item.item.GoodsId != goodsId)
                    continue;

                return item;
            }
            return null;
        }

    }
}
