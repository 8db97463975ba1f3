/*
 * Base for paged bag-style views. A subclass supplies the slots per page, the page count, the
 * capacity and a goods dictionary keyed by 1-based slot position. Init clones one page object per
 * page and builds slot views lazily: page 0 at once, page 1 asynchronously, and each later page
 * (plus the one after it) when it becomes current. Each created slot reports back to
 * OnAddComplete, which places it, binds its goods and lock state, records it in posDic and may
 * move the extend button onto the first locked slot. Page changes come from the page bar buttons
 * or from dragging, which ends in OnCenterFinish.
 */
using System.Collections.Generic;

using UnityEngine;

using com.game.module.test;
using com.game.Public.core;
using com.game.module.Bag;

namespace com.game.module.Warehouse
{
    public abstract class BagBaseView<T> : BaseView<T> where T : new()
    {
        private int _pageIndex = 0;
        private GameObject gridGOTemplete;
        private UIGrid pageViewGrid;
        private UICenterOnChild centerOnChild;
        /// <summary>
        /// Page index mapped to the loader that creates that page's slots.
        /// </summary>
        private Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();
        private UIScrollView scrollView;
        private GameObject btn_extend;
        private UILabel lab_capacity;
        /// <summary>
        /// Slot at Capacity + 1, where the extend button sits; null while that slot has not been
        /// built.
        /// </summary>
        private BagItemView firstLockItem;
        private Button currPageBtn;
        /// <summary>
        /// Built slots by 1-based position; only slots on pages already built appear here.
        /// </summary>
        private Dictionary<int, BagItemView> posDic = new Dictionary<int, BagItemView>();
        /// <summary>
        /// Pages whose slots have been queued, so each page is built once and no position is added
        /// to posDic twice.
        /// </summary>
        private Dictionary<int, bool> gridInitedDic = new Dictionary<int, bool>();

        protected abstract int PageItemNum
        {
            get;
        }

        protected abstract int PageNumMax
        {
            get;
        }

        protected abstract Dictionary<int, PCustomDataType.PGoods> GoodsDic
        {
            get;
        }

        protected abstract int Capacity
        {
            get;
        }

        protected BagBaseView()
        {
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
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
            scrollView = this.FindInChild<UIScrollView>("content");
            btn_extend = FindChild("content/extend");
            btn_extend.SetActive(false);
            lab_capacity = this.FindInChild<UILabel>("lab_capacity");
            pageViewGrid = this.FindInChild<UIGrid>("content/PageView");
            // Pages are placed by hand at i * cellWidth, and OnAddComplete places the slots, so
            // both grids are switched off.
            pageViewGrid.enabled = false;
            centerOnChild = pageViewGrid.GetComponent<UICenterOnChild>();
            centerOnChild.onCenterFinish = OnCenterFinish;
            gridGOTemplete = FindChild("content/PageView/grid");
            gridGOTemplete.SetActive(false);
            InitPage();
            for (int i = 0; i < PageNumMax; i++)
            {
                // Page bar buttons are named 1..PageNumMax; OnPageBtnClick turns the name back
                // into a 0-based page.
                this.FindInChild<Button>("pageBar/" + (i + 1)).onClick = OnPageBtnClick; ;
            }
        }

        protected override void HandleAfterOpenView()
        {
            UpdateCapacity();
        }

        protected void UpdateCapacity()
        {
            lab_capacity.text = this.GoodsDic.Count + "/" + this.Capacity;
        }

        private void OnSortBtnClick(GameObject go)
        {
            //点击重新整理按钮
            Singleton<Com.Game.Module.Role.GoodsControl>.Instance.ReqSort(0);
        }
        private void InitPage()
        {
            posDic.Clear();
            pageViewDic.Clear();
            gridInitedDic.Clear();
            for (int i = 0; i < PageNumMax; i++)
            {
                GameObject go = NGUITools.AddChild(pageViewGrid.gameObject, gridGOTemplete);
                go.SetActive(true);
                go.name = i.ToString();
                go.transform.localPosition = new Vector3(i * pageViewGrid.cellWidth, 0, 0);
                ItemAsynCreater iac = go.AddComponent<ItemAsynCreater>();
                iac.itemTemplete = NGUITools.FindChild(go, "item");
                pageViewDic.Add(i, iac);
                iac.grid.enabled = false;
            }
            // Page 0 is built synchronously so it is filled on first show; page 1 is queued. The
            // ChangePage(0) that follows finds both already marked and adds nothing.
            InitPageGrid(0, false);
            InitPageGrid(1,true);
            ChangePage(0);
        }

        private void InitPageGrid(int page, bool isAsyn = true)
        {
            // Out-of-range pages, such as the one after the last, are ignored.
            if (page < 0 || page >= PageNumMax) return;
            if (gridInitedDic.ContainsKey(page)) return;
            gridInitedDic.Add(page, true);
            ItemAsynCreater iac = pageViewDic[page];
            Dictionary<int, PCustomDataType.PGoods> goodsDic = this.GoodsDic;
            for (int i = 0; i < PageItemNum; i++)
            {
                // Each slot gets its grid, its index within the page, its page and the goods
                // dictionary read now, so an async slot binds against this reference even if it is
                // created later.
                Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>> tuple = new Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>>(iac.grid, i, page, goodsDic);
                if (isAsyn)
                    iac.AddAsyn<BagItemView>(OnAddComplete, tuple);
                else
                    iac.Add<BagItemView>(OnAddComplete, tuple);
            }
        }

        private void OnAddComplete(BagItemView itemView, object parm)
        {
            Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>> _parm = (Tuple<UIGrid, int, int, Dictionary<int, PCustomDataType.PGoods>>)parm;
            // Centres the columns around x = 0. For example, with maxPerLine 4 and cellWidth 100,
            // index 5 is in column 1, so x = 100 - 150 = -50; it is in row 1, so y = -cellHeight.
            float x = (_parm.item2 % _parm.item1.maxPerLine) * _parm.item1.cellWidth - _parm.item1.cellWidth * (_parm.item1.maxPerLine - 1) / 2;
            itemView.transform.localPosition = new Vector3(x, (_parm.item2 / _parm.item1.maxPerLine) * -_parm.item1.cellHeight, 0);
            itemView.gameObject.name = _parm.item2.ToString();
            itemView.onClick = delegate(GameObject o)
            {
                OnItemClick(itemView);
            };
            // 1-based position across pages: with 20 slots per page, index 5 on page 1 is slot 26.
            // Slots past Capacity are locked.
            int pos = _parm.item3 * PageItemNum + _parm.item2 + 1;
            itemView.pos = pos;
            itemView.isLock = itemView.pos > this.Capacity;
            PCustomDataType.PGoods goodsData = null;
            if (_parm.item4.ContainsKey(pos))
            {
                goodsData = _parm.item4[pos];
            }
            itemView.SetInfo(goodsData);
            // Add throws on a repeated position; gridInitedDic keeps any page from being built
            // twice.
            posDic.Add(itemView.pos, itemView);
            UpdateUnLockText();
            OnAddCompleteEx(itemView);
        }

        protected abstract void OnAddCompleteEx(BagItemView itemView);

        protected abstract void OnItemClick(BagItemView cell);

        protected void UpdateGoodsInfo()
        {
            Dictionary<int, PCustomDataType.PGoods> goodsDic = this.GoodsDic;
            // guideButton ends up as the first slot holding goods met while walking posDic;
            // updateCallback runs once and is then cleared.
            guideButton = null;
            foreach (BagItemView itemView in posDic.Values)
            {
                PCustomDataType.PGoods goodsData = null;
                if (goodsDic.ContainsKey(itemView.pos))
                {
                    goodsData = goodsDic[itemView.pos];
                }
                itemView.isLock = itemView.pos > this.Capacity;
                if (goodsData != null && guideButton == null)
                {
                    guideButton = itemView.item;
                }
                itemView.SetInfo(goodsData);
                OnAddCompleteEx(itemView);
            }
            //更新开格子
            UpdateLockState();
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        protected void UpdateLockState()
        {
            // If the recorded first locked slot is still at Capacity + 1, capacity has not moved,
            // so only the button is shown. Otherwise lock flags are refreshed from the old first
            // locked position (0 if none) up to Capacity + 1, and the button is placed again. For
            // example, capacity 40 → 45 refreshes slots 41–46, unlocking 41–45 and leaving 46 as
            // the new first locked slot.
            int firstLockPos = 0;
            if (firstLockItem != null)
            {
                firstLockPos = firstLockItem.pos;
                if (firstLockItem.pos == this.Capacity + 1)
                {
                    this.btn_extend.SetActive(true);
                    return;
                }
            }
            firstLockItem = null;
            for (int i = firstLockPos; i <= this.Capacity + 1; i++)
            {
                if (posDic.ContainsKey(i))
                {
                    BagItemView itemView = posDic[i];
                    itemView.isLock = itemView.pos > this.Capacity;
                }
            }
            this.UpdateUnLockText();
            this.btn_extend.SetActive(firstLockItem != null);
        }

        private void UpdateUnLockText()
        {
            // Runs only while no first locked slot is known. If the slot at Capacity + 1 is not
            // built yet, nothing happens, and the next OnAddComplete tries again.
            if (firstLockItem == null && posDic.ContainsKey(this.Capacity + 1))
            {
                BagItemView itemView = posDic[this.Capacity + 1];
                firstLockItem = itemView;
                btn_extend.transform.position = firstLockItem.transform.position;
                btn_extend.SetActive(true);
            }
        }

        public void ChangePage(int page)
        {
            _pageIndex = page;
            if (currPageBtn != null)
            {
                // Restores the previous page button's normal look before highlighting the new one.
                NGUITools.SetActive(currPageBtn.background, true);
                NGUITools.SetActive(currPageBtn.highLight, false);
            }
            currPageBtn = this.FindInChild<Button>("pageBar/" + (page + 1));
            if (currPageBtn != null)
            {
                NGUITools.SetActive(currPageBtn.background, false);
                NGUITools.SetActive(currPageBtn.highLight, true);
            }
            InitPageGrid(page, true);
            InitPageGrid(page + 1, true);
            // Recentres only when needed: OnCenterFinish calls back into ChangePage, and this
            // check ends that loop once the page is centred.
            if (centerOnChild.centeredObject != pageViewDic[page].gameObject)
            {
                centerOnChild.CenterOn(pageViewDic[page].transform);
            }
        }

        private void OnCenterFinish()
        {
            // Page objects are named by their 0-based index in InitPage; a name that does not
            // parse is logged instead of changing page.
            if (!centerOnChild.centeredObject.activeSelf) return;
            try
            {
                int page = int.Parse(centerOnChild.centeredObject.name);
                ChangePage(page);
            }
            catch (System.Exception)
            {
                Debug.Log("ChangePage error:" + centerOnChild.centeredObject.name);
            }
        }

        private void OnPageBtnClick(GameObject go)
        {
            int page = int.Parse(go.name) - 1;
            ChangePage(page);
        }
    }
}
