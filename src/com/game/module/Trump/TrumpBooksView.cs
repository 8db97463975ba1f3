/*
 * Shows the goods of one bag category from GoodsMode in a paged grid of 10 pages with 20 slots
 * each. Init clones a page template ten times, and pages are then filled lazily, the shown page
 * plus the next one, through ItemAsynCreater. OnAddComplete places and binds each new BagItemView
 * and records it in posDic under its 1-based slot number. GoodsMode update events refresh the
 * created slots and the lock state, which locks slots beyond capacity and puts the extend button
 * on the first locked slot. Page changes come from the page bar or from swipe centering, and both
 * go through ChangePage. The guide fields let ChangeBagCategory jump to a target item's page and
 * hand its button to a callback once scrolling stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.data;
using com.game.module.Bag;
using com.game.module.Guide;
using com.game.module.Guide.GuideLogic;
using com.game.module.test;
using com.game.vo;
using com.game.Public.UICommon;
using com.game.Public.core;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using BagCategory = Com.Game.Module.Role.GoodsMode.BagCategory;
using UnityEngine;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.Trump
{
    public class TrumpBooksView : BaseView<TrumpBooksView>
    {
        /// <summary>
        /// 每屏显示的物品数量
        /// </summary>
        private const int PageItemNum = 20;

        /// <summary>
        /// 页数
        /// </summary>
        private const int PageNumMax = 10;

        /// <summary>
        /// 新手引导目标物品
        /// </summary>
        public uint GuideGoodsId = 0;

        /// <summary>
        /// 新手引导目标物品背包分类
        /// </summary>
        public BagCategory GuideCategory;

        /// <summary>
        /// 新手引导移动完毕回调
        /// </summary>
        public EventDelegate.Callback GuideCallback;

        public Button GuideButton;

        /// <summary>
        /// 当前选中页
        /// </summary>
        private int _pageIndex = 0;
        /// <summary>
        /// Chooses which GoodsMode collection fills the slots, and Debris turns the lock display
        /// off.
        /// </summary>
        private BagCategory currentShowedCategory = BagCategory.Book;

        /// <summary>
        /// Maps page index 0..9 to that page's item creator. It is filled once in InitPage.
        /// </summary>
        private Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();

        /// <summary>
        /// Maps the 1-based slot number (page * 20 + index + 1) to its view. It holds only slots
        /// whose page has been built, so lookups for unbuilt pages miss.
        /// </summary>
        private Dictionary<int, BagItemView> posDic = new Dictionary<int, BagItemView>();
        /// <summary>
        /// 记录某页的物品是否已经初始化过了
        /// </summary>
        private Dictionary<int,bool> gridInitedDic = new Dictionary<int, bool>();
        public PCustomDataType.PGoods currentGoods;

        private vp_Timer.Handle rightClickHandle = new vp_Timer.Handle();
        private vp_Timer.Handle leftClickHandle = new vp_Timer.Handle();

        public ResetPositionDelegate ResetPositionDelegate;

        public Button closeButton;

        GameObject gridGOTemplete;
        UIGrid pageViewGrid;
        UICenterOnChild centerOnChild;
        UIScrollView scrollView;
        GameObject btn_extend;
        UILabel lab_capacity;
        /// <summary>
        /// Caches the slot at capacity + 1, where the extend button sits. UpdateLockState resets it
        /// when capacity moves.
        /// </summary>
        private BagItemView firstLockItem = null;

        /// <summary>
        /// The page-bar button that is currently highlighted, so ChangePage can restore its normal
        /// look.
        /// </summary>
        private Button currPageBtn;

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
        public override string url
        {
            get { return "UI/Trump/TrumpBooksView.assetbundle"; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 280; }
        }

        /// <summary>
        /// Returns the creator for the current page, or null when _pageIndex has no entry.
        /// </summary>
        private ItemAsynCreater itemGrid
        {
            get {
                if (pageViewDic.ContainsKey(_pageIndex))
                {
                    return pageViewDic[_pageIndex];
                }
                else {
                    return null;
                }
            }
        }
        protected override void Init()
        {
            GoodsDetailView.Instance.RegisterUpdateHandler();

            closeButton = FindInChild<Button>("btn_close");
            closeButton.onClick = (g) =>
            {
                CloseView();
            };
            scrollView = FindInChild<UIScrollView>("content");
            btn_extend = FindChild("content/extend");
            lab_capacity = FindInChild<UILabel>("lab_capacity");
            pageViewGrid = FindInChild<UIGrid>("content/PageView");
            // Pages are positioned by hand in InitPage, so the grid's own layout is switched off.
            pageViewGrid.enabled = false;
            centerOnChild = pageViewGrid.GetComponent<UICenterOnChild>();

            // Finishing a swipe calls ChangePage through OnCenterFinish, which keeps the page bar
            // in step with dragging.
            centerOnChild.onCenterFinish = OnCenterFinish;

            gridGOTemplete = FindChild("content/PageView/grid");
            // The template stays hidden, and each clone is activated in InitPage.
            gridGOTemplete.SetActive(false);
            InitPage();
            // Page-bar buttons are named "1" to "10", and OnPageBtnClick turns that name back into
            // a 0-based page.
            for (int i = 0; i < PageNumMax; i++)
            {
                FindInChild<Button>("pageBar/" + (i + 1)).onClick = OnPageBtnClick;
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Reset on every open before the capacity label and the consumable prompt are
            // refreshed.
            GoodsMode.Instance.mergeGoodsId = 0;
            UpdateCapacity();
            checkNeedUseMoneyItem();
            GoodsDetailView.Instance.CloseView();
        }


        public override void RegisterUpdateHandler()
        {
            GoodsMode.Instance.dataUpdated += UpdateGoodsHandler;
        }

        public override void CancelUpdateHandler()
        {
            GoodsMode.Instance.dataUpdated -= UpdateGoodsHandler;
        }

        protected override void HandleBeforeCloseView()
        {
            GoodsDetailView.Instance.CloseView();
			GoodsSellView.Instance.CloseView();
            GuideGoodsId = 0;
        }

        private void UpdateGoodsHandler(object sender, int code)
        {
            // A goods change refreshes every created slot, while a bag-size change only moves the
            // lock boundary.
            if (code == GoodsMode.Instance.UPDATE_GOODS)
            {
                UpdateGoodsInfo();
                UpdateCapacity();
            }
            else if (code == GoodsMode.Instance.UPDATE_BAG_COUNT)
            {
                UpdateCapacity();
                UpdateLockState();
            }
        }

        private void UpdateCapacity()
        {
            // The label shows how many entries BookDic holds.
            lab_capacity.text = GoodsMode.Instance.BookDic.Count.ToString();
        }

        private void OnSortBtnClick(GameObject go)
        {
            GoodsControl.Instance.ReqSort();
        }

        private void InitPage()
        {
            // Clearing first means that running InitPage again rebuilds the dictionaries instead
            // of adding duplicate keys.
            posDic.Clear();
            pageViewDic.Clear();
            gridInitedDic.Clear();
            for (int i = 0; i < PageNumMax; i++)
            {
                GameObject page = NGUITools.AddChild(pageViewGrid.gameObject, gridGOTemplete);
                page.SetActive(true);
                page.name = i.ToString();
                // Page i sits at i * cellWidth, so with a cellWidth of 600, page 3 is at x = 1800.
                page.transform.localPosition = new Vector3(i * pageViewGrid.cellWidth, 0, 0);

                ItemAsynCreater grid = page.AddComponent<ItemAsynCreater>();
                grid.itemTemplete = NGUITools.FindChild(page, "item");
                pageViewDic.Add(i, grid);
                // The item grid is disabled because OnAddComplete sets each item's position
                // itself.
                grid.grid.enabled = false;
            }
            // Page 0 is built synchronously so the first screen is filled at once, and page 1 is
            // built asynchronously so the next swipe has content.
            InitPageGrid(0,false);
            InitPageGrid(1);
        }

        /// <summary>
        /// 初始化某页的物品
        /// </summary>
        /// <param name="page"></param>
        private void InitPageGrid(int page,bool isAsyn = true)
        {
            // The range check lets callers pass page + 1 from the last page, since page 10 is
            // simply ignored. The gridInitedDic entry keeps a page from being built twice, which
            // would make posDic.Add throw.
            if (page < 0 || page >= PageNumMax) return;
            if (gridInitedDic.ContainsKey(page)) return;//如果该页已经初始化过的话则直接跳过
            gridInitedDic.Add(page,true);
            ItemAsynCreater grid = pageViewDic[page];
            // The goods dictionary and category are captured now and carried in each tuple. This
            // lets OnAddComplete leave a slot empty if the category changed before an asynchronous
            // item finished.
            var dic = GoodsMode.Instance.GetPGoodsByCategory(currentShowedCategory);
            for (int i = 0; i < PageItemNum; i++)
            {
                // The tuple carries grid, index within the page, page, goods by slot, and
                // category, as item1 to item5.
                com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, BagCategory> tuple = new com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, BagCategory>(grid.grid, i, page, dic, currentShowedCategory);
                if (isAsyn)
                {
                    grid.AddAsyn<BagItemView>(OnAddComplete, tuple);
                }
                else
                {
                    grid.Add<BagItemView>(OnAddComplete, tuple);
                }
            }
           
        }

        void OnAddComplete(BagItemView itemView, object parm)
        {
            com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, BagCategory> tuple = (com.game.Public.core.Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>, BagCategory>)parm;
            // With maxPerLine 5 and cellWidth 100, index 7 falls in column 2: 200 - 100 * 5 / 2.5
            // = 0, so x = 0. Its row is 7 / 5 = 1, so y = -cellHeight.
            float x = ((tuple.item2 % tuple.item1.maxPerLine) * tuple.item1.cellWidth) - (tuple.item1.cellWidth * tuple.item1.maxPerLine / 2.5f);
            itemView.transform.localPosition
                = new Vector3(x, (tuple.item2 / tuple.item1.maxPerLine) * -tuple.item1.cellHeight, 0
                );
            itemView.name = tuple.item2.ToString();
            itemView.OnClickHandler = ShowRightTips;
            // Page 2, index 3 gives slot 2 * 20 + 3 + 1 = 44.
            int pos = tuple.item3 * PageItemNum + tuple.item2 + 1;
            itemView.pos = pos;
            if (IsShowLock)
            {
                // With a capacity of 40, slots 41 and above are locked.
                itemView.isLock = itemView.pos > GoodsMode.Instance.capacity;
            }
            else
            {
                itemView.isLock = false;
            }
            PCustomDataType.PGoods goods = null;
            if (tuple.item5 == currentShowedCategory)
            {
                if (tuple.item4.ContainsKey(pos))
                {
                    goods = tuple.item4[pos];
                }
            }
            itemView.SetInfo(goods);
            // GuideGoodsId is cleared on the first match, so only one slot starts the guide
            // coroutine.
            if (goods != null && goods.goodsId == GuideGoodsId && GuideCallback != null)
            {
                GuideGoodsId = 0;
                GuideButton = itemView.item;
                CoroutineManager.StartCoroutine(CheckMoveToCenter());
            }
            // Add throws on a repeated slot number, which relies on each page being built only
            // once.
            posDic.Add(itemView.pos, itemView);
            // If this new slot is capacity + 1, the extend button is placed on it now.
            UpdateUnLockText();
        }

        IEnumerator CheckMoveToCenter()
        {
            // Waits in steps of 0.2 s while the panel's SpringPanel is still moving, so the guide
            // callback sees the item at rest.
            while (scrollView.panel.cachedGameObject.GetComponent<SpringPanel>().enabled)
            {
                yield return new WaitForSeconds(.2f);
            }
            // The callback is cleared after it runs, so it is one-shot.
            GuideCallback();
            GuideCallback = null;
        }

        public void UpdateGoodsInfo()
        {
            // Re-binds every created slot from the current category, and slots on unbuilt pages
            // are left for OnAddComplete.
            var books = GoodsMode.Instance.GetPGoodsByCategory(currentShowedCategory);
            guideButton = null;
            foreach (BagItemView itemView in posDic.Values)
            {
                PCustomDataType.PGoods goods = null;
                if (books.ContainsKey(itemView.pos))
                    goods = books[itemView.pos];

                if (IsShowLock)
                {
                    itemView.isLock = itemView.pos > GoodsMode.Instance.capacity;
                }
                else
                {
                    itemView.isLock = false;
                }

                // Keeps the first slot found that holds goods.
                if (goods!=null && guideButton == null)
                {
                    guideButton = itemView.item;
                }
                itemView.SetInfo(goods);
            }

            if (IsShowLock)
            {
                UpdateLockState();
            }
            else
            {
                btn_extend.SetActive(false);
            }

            // The update callback runs once after a refresh and is then dropped.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        bool IsShowLock
        {
            get { return currentShowedCategory != BagCategory.Debris; }
        }

        /// <summary>
        /// 更新可开启扩展
        /// </summary>
        private void UpdateLockState()
        {
            // If the cached first locked slot is still at capacity + 1, nothing has moved and only
            // the button needs showing. Otherwise the loop re-locks from the old boundary to
            // capacity + 1. For example, when capacity goes from 40 to 60, slots 41..60 unlock and
            // 61 stays locked. UpdateUnLockText then caches slot 61 if its page has been built.
            int start = 0;
            if (firstLockItem != null)
            {
                start = firstLockItem.pos;
                if (firstLockItem.pos == GoodsMode.Instance.capacity + 1)
                {
                    btn_extend.SetActive(firstLockItem != null);
                    return;
                }
            }
            //计划解锁位置重新
            firstLockItem = null;
            for (int i = start; i <= GoodsMode.Instance.capacity + 1; i++)
            {
                if (posDic.ContainsKey(i))
                {
                    BagItemView itemview = posDic[i];
                    itemview.isLock = itemview.pos > GoodsMode.Instance.capacity;
                }
            }
            UpdateUnLockText();
            btn_extend.SetActive(firstLockItem != null);
        }

        private void UpdateUnLockText()
        {
            if (!IsShowLock) return;
            // Runs only while no locked slot is cached and the capacity + 1 slot already exists.
            if (firstLockItem == null && posDic.ContainsKey(GoodsMode.Instance.capacity + 1))
            {
                var itemView = posDic[GoodsMode.Instance.capacity + 1];
                firstLockItem = itemView;
                // The extend button is moved in world space onto that slot.
                btn_extend.transform.position = firstLockItem.transform.position;
                btn_extend.SetActive(true);
            }
        }

        public void ChangePage(int page)
        {
            _pageIndex = page;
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
            InitPageGrid(page);
            InitPageGrid(page + 1);
            // The centered-object check stops the loop that would otherwise occur, since CenterOn
            // finishing calls ChangePage again.
            if (centerOnChild.centeredObject != pageViewDic[page].gameObject)
                centerOnChild.CenterOn(pageViewDic[page].transform);
        }

        private void OnCenterFinish()
        {
            // Pages are named by their index in InitPage, so parsing the name gives the page
            // number. A name that will not parse is logged instead of thrown.
            if (!centerOnChild.centeredObject.activeSelf) return;
            try
            {
                int page = int.Parse(centerOnChild.centeredObject.name);
                ChangePage(page);
            }
            catch (Exception)
            {
                Debug.Log("ChangePage error:" + centerOnChild.centeredObject.name);
            }
        }

        public void ChangeBagCategory(BagCategory type)
        {
            currentShowedCategory = type;
            if (GuideCategory == type && GuideGoodsId > 0)
            {
                // The guide item's slot number decides which page opens.
                PCustomDataType.PGoods pgoodsvo = GoodsMode.Instance.GetPGoodsByGoodsId(GuideGoodsId);
                Debug.LogWarning("pos:"+pgoodsvo.pos);
                // Example: pos 39 gives (39-1)/20 = page 1.
                ChangePage((pgoodsvo.pos-1) / PageItemNum);
            }
            else
            {
                ChangePage(0);
            }
            // Runs after ChangePage so the slots built for the new page show the new category.
            UpdateGoodsInfo();
        }


        private void OnPageBtnClick(GameObject go)
        {
            // Button "3" opens page 2.
            int page = int.Parse(go.name) - 1;
            ChangePage(page);
        }

        private void ShowRightTips(BagItemView cell)
        {
            ItemContainer itemContainer = cell.item;
            // Empty slots do nothing. Equipment opens the compare view when something is worn in
            // the same position, and the plain tips otherwise. Other goods become currentGoods and
            // open the detail view.
            if (itemContainer.GoodsId != 0)
            {
                if (itemContainer.EquipVo != null)
                {
                    GoodsDetailView.Instance.CloseView();
					if (RoleMode.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(cell.pGoods).pos, MeVo.instance.EquipSet) != null)
					{
                        EquiptTipsCompareView.Instance.OpenView(cell.pGoods, MeVo.instance.EquipSet);
					}
					else
					{
                        EquiptTipsView.Instance.OpenViewByVo(cell.pGoods, EquiptTipsState.BagShow);
					}
                }
                else
                {
                    currentGoods = cell.pGoods;
                    GoodsDetailView.Instance.OpenView(cell.pGoods);
                    GoodsDetailMode.Instance.UpdateGoodsDetail();
                }
            }
        }

        private void checkNeedUseMoneyItem()
        {
            // No auto-use prompt is shown during the two merge-equipment guide steps.
            if (GuideManager.Instance.CurrentGuideType == GuideStep.FistMergeEquipLV || GuideManager.Instance.CurrentGuideType == GuideStep.FistMergeEquip)
            {
                return;
            }
            List<PCustomDataType.PGoods> goods = GoodsMode.Instance.GetPGoodsByType(GoodsMode.GoodsType.Consumable);
            // The list is walked backwards so that RemoveAt does not skip entries, and it keeps
            // only consumables of subtype 2 or 4.
            for (int i = goods.Count - 1; i >= 0; i--)
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods[i].goodsId);
                if (vo.subtype != 2 && vo.subtype != 4)
                {
                    goods.RemoveAt(i);
                }
            }
            if (goods.Count > 0)
            {
                AutoUseMoneyItem.Instance.OpenView(goods);
            }
        }

        public Button GetGuideItem()
        {
            Button btn = null;
            // Searches only the current page. Goods 110002 is returned at once, the first 110000
            // is kept as a fallback, and null is returned when neither is present.
            for (int i = 0; i < itemGrid.itemList.Count; i++)
            {
                BagItemView itemview = itemGrid.itemList[i].GetComponent<BagItemView>();
                if (itemview.pGoods == null) continue;
                if (itemview.pGoods.goodsId == 110002)
                {
                    return itemview.item;
                }
                if (itemview.pGoods.goodsId == 110000 && btn == null)
                {
                    btn = itemview.item;
                }
            }
            return btn;
        }
        public override void Clear()
        {
            base.Clear();
        }
        /// <summary>
        /// 获取一个可融合的装备格子，如果没有则返回null
        /// </summary>
        /// <returns>
        /// The first can inherit equip.
        /// </returns>
        public BagItemView GetFirstCanInheritEquip()
        {
            // Returns the first unlocked slot, in posDic order, that holds equipment with its
            // identify marker active in the hierarchy.
            foreach (var item in posDic.Values)
            {
                if (item.isLock || item.item == null) continue;
                if (item.item.IsEquip && item.identify.gameObject.activeInHierarchy)
                {
                    return item;
                }
            }
            return null;
        }
        public BagItemView GetGoods(uint goodsId)
        {
            // Returns the first unlocked slot, in posDic order, that holds goodsId, or null.
            foreach (var item in posDic.Values)
            {
                if (item.isLock || item.item == null) continue;
                if (item.item.GoodsId == goodsId)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
