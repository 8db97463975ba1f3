/*
 * Embeds a small item picker inside a caller's panel and lists goods from four sources, one at a
 * time, in a grid: body equipment, bag goods, constellation equipment (plain and holy), and gems
 * socketed in the body's equipment positions. Every source is filtered by the caller's showRule.
 * OpenView stores the callbacks, and Init attaches the view under the given panel and shows only
 * the tabs that the SimpleBagState allows. ReLoad rebuilds the cached lists, and the tab handlers
 * and ReLoad draw the chosen list through UpdateEquipList. That method grows the grid, fills its
 * cells and wires each click either to a tips popup with a function button or straight to
 * selectItemCallback. RemoveItem, UpdateCurItem and ChangeFromGoodsId edit the cached lists in
 * place. Reborn items are kept in the list and tracked by an ItemReduce counter instead of being
 * removed.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Com.Game.Module.Tips;
using com.game.module.Constellation;

namespace com.game.module.Alchemy.SimpleBag
{
    public class SimpleBagView : BaseView<SimpleBagView>
    {
        #region 对外属性

      
        public override string url
        {
            get { return "UI/Alchemy/SimpleBag.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        #endregion

        #region 内部属性

        private UIPanel parent;
        private UIGrid grid;
        private UIGrid tab;
        private UIScrollView scrollView;

        /// <summary>
        /// Holds the same list instance that is on screen, one of the cached lists, so edits to
        /// either are shared; it is set by UpdateEquipList and nulled by Clear.
        /// </summary>
        public List<PGoods> CurList { get; private set; }

        private List<PGoods> equipList;
        private List<PGoods> bagEquipList;
        private List<PGoods> constellationEquipList;
        /// <summary>
        /// Entries here are new PGoods built from socketed gem ids, with only goodsId set and count
        /// 1, so their id stays at its default.
        /// </summary>
        private List<PGoods> equipGemList;

        #endregion

        private UIToggle onbody, onbag, ConstellationBtn;

        private SelectItemDelegate selectItemCallback;
        /// <summary>
        /// showRule must be non-null, because every Get…List method calls it without a check.
        /// </summary>
        private ShowRule showRule;
        private ShowRule showArrowRule;
        private ShowRule showMaskRule;

        private HandleAfterOpen handleAfterOpen;
        /// <summary>
        /// When set, each list is sorted in place every time it is shown, so the cached list keeps
        /// the sorted order.
        /// </summary>
        private Comparison<PGoods> sort;

        /// <summary>
        /// Chooses which of the two click handlers UpdateEquipList installs on each cell.
        /// </summary>
        private bool clickShowTips = false;

        /// <summary>
        /// Filled from the language table in Init; when it is empty, tips open without the function
        /// button that selects the item.
        /// </summary>
        public string BtnName;

        /// <summary>
        /// The highlighted cell, used only in BAG_BODY_GEM state; it is unhighlighted before every
        /// redraw and on each new click.
        /// </summary>
        private ItemContainer oldItem;



        /// <summary>
        /// parent must be set before base.OpenView, because Init reads its transform, layer and
        /// depth.
        /// </summary>
        public void OpenView(UIPanel parent, SimpleBagState curState, SelectItemDelegate selectItemCallback, ShowRule showRule,
            bool clickShowTips = true, HandleAfterOpen handleAfterOpen = null,
            ShowRule showArrowRule = null, ShowRule showMaskRule = null, Comparison<PGoods> sort = null)
        {
            this.parent = parent;
            this.curState = curState;
            this.selectItemCallback = selectItemCallback;
            this.showRule = showRule;
            this.clickShowTips = clickShowTips;
            this.handleAfterOpen = handleAfterOpen;
            this.showArrowRule = showArrowRule;
            this.showMaskRule = showMaskRule;
            this.sort = sort;
            base.OpenView();
        }

        /// <summary>
        /// -1 means no default. A goodsId auto-clicks every matching cell on every redraw, because
        /// that value is never reset. The value 0 auto-clicks each filled cell in that pass whose
        /// goodsId is not matched first, then resets to -1, so it only takes effect once.
        /// </summary>
        private int defaultSelectGoodsId = -1;

        public void SetDefaultSelect(int goodsId = -1)
        {
            defaultSelectGoodsId = goodsId;
        }

        protected override void Init()
        {
            BtnName = LanguageManager.GetWord("SimpleBagView_100");

            transform.parent = parent.transform;//添加父节点
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.one;

            ViewManager.UnRegister(this);

            grid = this.FindInChild<UIGrid>("equipList");
            // The view takes the parent's layer, and the list panel's depth is set one above the
            // parent's so the grid draws over it.
            NGUITools.SetLayer(gameObject, parent.gameObject.layer);
            grid.gameObject.GetComponent<UIPanel>().depth = parent.depth + 1; //置顶
            scrollView = grid.gameObject.GetComponent<UIScrollView>();

            tab = this.FindInChild<UIGrid>("tab");
            onbody = this.FindInChild<UIToggle>("tab/onbody");
            onbag = this.FindInChild<UIToggle>("tab/onbag");
            ConstellationBtn = this.FindInChild<UIToggle>("tab/onConstellation");
            onbody.onStateChange = OnBody;
            onbag.onStateChange = OnBag;
            ConstellationBtn.onStateChange = onConstellationChange;
           
            toggleArr.Add(onbody);
            toggleArr.Add(onbag);
            toggleArr.Add(ConstellationBtn);

            // All tabs are hidden first, then the state decides which to show. BAG shows bag only;
            // BAG_BODY and BAG_BODY_GEM show bag and body with body selected; BAG_STAR_BODY adds
            // the constellation tab. Any other state shows no tab.
            HideTab();
            switch (curState)
            {
                case SimpleBagState.BAG:
                    onbag.SetActive(true);
                    onbag.value = true;
                    break;
                case SimpleBagState.BAG_BODY:
                case SimpleBagState.BAG_BODY_GEM:
                    onbag.SetActive(true);
                    onbody.SetActive(true);
                    onbody.value = true;
                    break;
                case SimpleBagState.BAG_STAR_BODY:
                    onbag.SetActive(true);
                    onbody.SetActive(true);
                    ConstellationBtn.SetActive(true);
                    onbody.value = true;
                    break;
            }

            // This must run after the tabs are activated, because setToggleWidht skips inactive
            // toggles.
            ResetToggleWidht();

            grid.Reposition();
            // With true, ReLoad only rebuilds the lists and returns; the grid is filled by the tab
            // state handlers or a later ReLoad.
            ReLoad(true);
        }


        //关闭掉所有的tablist
        private void HideTab()
        {
            foreach (UIToggle toggle in toggleArr)
            {
                if (toggle != null)
                    toggle.SetActive(false);
            }
        }

        //重置tablist widhft
        private void ResetToggleWidht()
        {
            //7星拥有时
            if (curState == SimpleBagState.BAG_STAR_BODY)
            {
                // Three visible tabs get 80 each (240 in total); otherwise two tabs get 108 each
                // (216), so the tab row stays about the same width.
                tab.cellWidth = 80;
                foreach (UIToggle toggle in toggleArr)
                {
                    setToggleWidht(toggle, 80);
                }

            }
            else  //7星或无7星拥有时
            {
                tab.cellWidth = 108;
                foreach (UIToggle toggle in toggleArr)
                {
                    setToggleWidht(toggle, 108);
                }
            }
        }

        //修改toggle宽度
        private void setToggleWidht(UIToggle btn, int width)
        {
            // activeInHierarchy is also false when any parent object is inactive, so such a toggle
            // keeps its old width.
            if (!btn.gameObject.activeInHierarchy) {
                return;
            }
           
            // Both the background and the selected-state sprite are resized, so the highlight
            // matches the tab.
            UISprite bg = NGUITools.FindInChild<UISprite>(btn.gameObject, "bg");
            if (bg != null)
                bg.width = width;
            bg = NGUITools.FindInChild<UISprite>(btn.gameObject, "select");
            if (bg != null)
                bg.width = width;
        }
        

        

        private void OnBody(bool state)
        {
            // Handlers act only when their toggle turns on, so the toggle that turns off does not
            // redraw. In BAG_BODY_GEM state the body tab shows socketed gems instead of equipment.
            if (state)
            {
                curType = ShowType.Body;
                if (curState == SimpleBagState.BAG_BODY_GEM)
                {
                    UpdateEquipList(equipGemList);
                }
                else
                {
                    UpdateEquipList(equipList);
                }
                scrollView.ResetPosition();
            }
        }

        private void OnBag(bool state)
        {
            if (state)
            {
                curType = ShowType.Bag;
                UpdateEquipList(bagEquipList);
                scrollView.ResetPosition();
            }
        }

        private void onConstellationChange(bool state)
        {
            if (state)
            {
                curType = ShowType.Constellation;
                UpdateEquipList(constellationEquipList);
                scrollView.ResetPosition();
            }
        }

        public ItemReduce itemReduce = new ItemReduce();

        /// <summary>
        /// A count stepper attached to one reborn-item cell. countCur counts down from countMax to
        /// a minimum of 1, labelTarget mirrors the number in the caller's UI, and funBtnReduce
        /// notifies the caller after each step.
        /// </summary>
        public class ItemReduce {

            public UILabel labelCount;
            public int countCur;
            public int countMax;
            private Button btnReduce;
            private GameObject goChoose;
            public uint removeID;
            public UILabel labelTarget;
            public BtnReduce funBtnReduce;

            /// <summary>
            /// Only the button and the marker are looked up here; labelCount and labelTarget must
            /// be assigned before SetCount and onReduce use them.
            /// </summary>
            public void Init(GameObject go)
            {
                btnReduce = NGUITools.FindInChild<Button>(go, "btnReduce");
                goChoose = NGUITools.FindChild(go, "choose");
                btnReduce.onClick = onReduce;
            }

            void onReduce(GameObject go)
            {
                // The count never drops below 1; for example, 3/3 becomes 2/3 and then 1/3, and
                // further clicks are ignored.
                if (countCur <= 1)
                    return;
                countCur--;
                SetCount(countCur, countMax);
                this.labelTarget.text = countCur + "";
                if (funBtnReduce != null)
                    funBtnReduce();
            }

            public void SetCount(int cur, int max)
            {
                this.countCur = cur;
                this.countMax = max;
                this.labelCount.text = cur + "/" + max;
                // Shows again the marker and button that UpdateEquipList hides on every cell
                // before filling it.
                goChoose.SetActive(true);
                btnReduce.SetActive(true);
            }
        }

        public void SetBtnReduce(BtnReduce funBtnReduce) {
            this.itemReduce.funBtnReduce = funBtnReduce;
        }

        public delegate void BtnReduce();

        public delegate void HandleAfterOpen();

        public delegate void SelectItemDelegate(PGoods pGoods);

        public delegate bool ShowRule(PGoods goods);

        public enum ShowType : byte
        {
            Body,
            Bag,
            Constellation,
        }

        public bool IsShowBody()
        {
            return curType == ShowType.Body;
        }

        /// <summary>
        /// Set only by the tab handlers; UpdateCurItem and SwitchToggle(uint) use it to find the
        /// list on screen.
        /// </summary>
        ShowType curType;
        /// <summary>
        /// Makes handleAfterOpen run once per opening; Clear resets it.
        /// </summary>
        bool isHanderAfterOpen = false;

        List<UIToggle> toggleArr = new List<UIToggle>();

        /// <summary>
        /// Count mode for the one reborn item whose id is in removeCountID; ReLoad and
        /// UpdateCurItem turn it off.
        /// </summary>
        bool isRemoveCount = false;
        uint removeCountID = 0;

        SimpleBagState curState;

        private void UpdateEquipList(List<PGoods> eList)
        {
            // Unity's bool conversion is false for a destroyed object, so nothing is drawn after
            // the view is gone.
            if (!(bool)gameObject)
                return;
            if (oldItem != null)
            {
                oldItem.SetHighLightState(false);
            }
            if (sort != null)
            {
                eList.Sort(sort);
            }
            CurList = eList;
            // The grid only grows, and it rounds the number of added cells up to a multiple of
            // three. For example, 1 template cell and 5 goods give delt 4, which becomes (4+2)/3*3
            // = 6, for 7 cells. The grid must already hold at least one cell to copy.
            int delt = eList.Count - grid.transform.childCount;
            if (delt > 0)
            {

                delt = (delt + 2) / 3 * 3;
                int cur = grid.transform.childCount;
                GameObject old = grid.transform.GetChild(0).gameObject;
                for (int i = 0; i < delt; i++)
                {
                    GameObject item = NGUITools.AddChild(grid.gameObject, old);
                    item.transform.localScale = old.transform.localScale;
                    // New cells continue the numeric names, because the fill loop below finds
                    // cells by the name "0", "1" and so on, so the template must be named "0".
                    item.name = (i + cur).ToString();
                }

            }

            for (int i = 0; i < grid.transform.childCount; i++)
            {

                GameObject goChild = NGUITools.FindChild(grid.gameObject, i + string.Empty);
                if (goChild == null)
                    continue;
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(goChild);
                itemContainer.initContainer();
                itemContainer.Clear();
                TweenPosition arrow = NGUITools.FindInChild<TweenPosition>(goChild, "arrow");
                // Every cell starts with its reduce button and marker hidden; only the reborn item
                // in count mode shows them again.
                NGUITools.FindChild(itemContainer.gameObject, "btnReduce").SetActive(false);
                NGUITools.FindChild(itemContainer.gameObject, "choose").SetActive(false);
                if (i < eList.Count)
                {
                    PGoods pGoods = eList[i];
                    uint goodsId = pGoods.goodsId;
                    uint goodsVo = pGoods.id;

                    itemContainer.setTipsActive(false);

                    itemContainer.setGoods(goodsId, goodsVo, true);
                    itemContainer.updateGoodsSprite();
                    itemContainer.setGemEffect(goodsId);

                    // If the same item is drawn again, it keeps the current count. If it is new,
                    // the count starts at full, count/count, and its id is remembered; RemoveItem
                    // sets removeID to 0 so that the first draw after it starts full.
                    if (isRemoveCount && removeCountID == goodsVo)
                    {
                        itemReduce.Init(itemContainer.gameObject);

                        itemReduce.labelCount = itemContainer.labelNumber;
                        if (goodsVo == itemReduce.removeID)
                        {
                            itemReduce.SetCount(itemReduce.countCur, itemReduce.countMax);
                        }
                        else
                        {
                            itemReduce.SetCount((int)pGoods.count, (int)pGoods.count);
                            itemReduce.removeID = goodsVo;
                        }

                    }

                    if (showArrowRule != null && showArrowRule(pGoods))
                    {
                        arrow.gameObject.SetActive(true);
                    }
                    else
                    {
                        arrow.gameObject.SetActive(false);
                    }
                    if (clickShowTips)
                    {
                        // pGoods is declared inside the loop, so each cell's click handler
                        // captures its own goods.
                        itemContainer.onClick = (o =>
                        {
                            if (curState == SimpleBagState.BAG_BODY_GEM)
                            {
                                if (oldItem != null)
                                {
                                    oldItem.SetHighLightState(false);
                                }
                                ItemContainer newItem = o.GetComponent<ItemContainer>();
                                newItem.SetHighLightState(true);
                                oldItem = newItem;
                            }
                            
                            EquiptTipsState state = EquiptTipsState.NoBtns;
                            // The function button closes the tips and then passes the goods to
                            // selectItemCallback; without a button name, the tips only display the
                            // item.
                            if (!string.IsNullOrEmpty(BtnName))
                            {
                                state = EquiptTipsState.FuncBtns;
                                Singleton<EquiptTipsView>.Instance.AddFuncBtns(BtnName, btn =>
                                {
                                    Singleton<EquiptTipsView>.Instance.CloseView();

                                    if (selectItemCallback != null)
                                    {
                                        selectItemCallback(pGoods);
                                    }
                                });
                            }
                            Singleton<EquiptTipsView>.Instance.OpenViewByVo(itemContainer.GoodsInfo, state, PopupRule.A_AutoRule, o);
                        });
                    }
                    else
                    {
                        // Without tips, a click closes any open tips popup and selects the goods
                        // directly.
                        itemContainer.onClick = (o =>
                        {
                            if (curState == SimpleBagState.BAG_BODY_GEM)
                            {
                                if (oldItem != null)
                                {
                                    oldItem.SetHighLightState(false);
                                }
                                ItemContainer newItem = o.GetComponent<ItemContainer>();
                                newItem.SetHighLightState(true);
                                oldItem = newItem;
                            }

                            Singleton<EquiptTipsView>.Instance.CloseView();

                            if (selectItemCallback != null)
                            {
                                selectItemCallback(pGoods);
                            }
                        });
                    }

                    if (defaultSelectGoodsId == pGoods.goodsId)
                    {
                        itemContainer.onClick(itemContainer.gameObject);
                    }
                    else if (defaultSelectGoodsId == 0) {
                        itemContainer.onClick(itemContainer.gameObject);
                        //设置一次后必需初始化，否则会影响下一次打开界面的情况
                        defaultSelectGoodsId = -1;
                    }
                }
                else
                {
                    // Cells past the end of the list stay in the grid but are emptied and made
                    // unclickable.
                    itemContainer.Clear();
                    itemContainer.onClick = null;
                    arrow.gameObject.SetActive(false);
                }
            }

            grid.Reposition();
            if (!isHanderAfterOpen && handleAfterOpen != null)
            {
                handleAfterOpen();
            }
            isHanderAfterOpen = true;
        }

        public void RemoveItem(PGoods goods, bool isReborn = false, UILabel labelTarget = null)
        {
            // A reborn item is not removed; instead it switches the view into count mode for its
            // id. While count mode is on, a second reborn item is ignored.
            bool IsEquipRebornItem = GoodsConst.IsEquipRebornItem(goods.goodsId);
            if (IsEquipRebornItem && isRemoveCount)
                return;

            if (IsEquipRebornItem)
            {
                removeCountID = goods.id;
                this.itemReduce.removeID = 0;
                this.itemReduce.labelTarget = labelTarget;
                isRemoveCount = true;
            }

            // Only the first list that contains the goods is edited, checked in the order body,
            // bag, constellation, gems. The grid is redrawn only if that list's tab is on.
            if (equipList.Contains(goods))
            {
                if (!IsEquipRebornItem)
                    equipList.Remove(goods);
                // A reborn removal from the body empties the constellation list; the constellation
                // branch does the reverse.
                if (isReborn) constellationEquipList.Clear();
                if (onbody.value)
                {
                    UpdateEquipList(equipList);
                }
            }
            else if (bagEquipList.Contains(goods))
            {
                if (!IsEquipRebornItem)
                    bagEquipList.Remove(goods);
                if (onbag.value)
                {
                    UpdateEquipList(bagEquipList);
                }
            }
            else if (constellationEquipList.Contains(goods))
            {
                if (!IsEquipRebornItem)
                    constellationEquipList.Remove(goods);
                if (isReborn) equipList.Clear();
                if (ConstellationBtn.value)
                {
                    UpdateEquipList(constellationEquipList);
                }
            }
            else if (equipGemList.Contains(goods))
            {
                if (!IsEquipRebornItem)
                    equipGemList.Remove(goods);
                if (onbody.value)
                {
                    UpdateEquipList(equipGemList);
                }
            }
        }
        /// <summary>
        /// Turns off count mode, removes the goods from the first list holding it (the gem list is
        /// not searched), and clears the opposite list as RemoveItem does for reborn. It then
        /// redraws the list for curType.
        /// </summary>
        public void UpdateCurItem(PGoods goods)
        {
            isRemoveCount = false;
            if (equipList.Contains(goods))
            {
                equipList.Remove(goods);
                constellationEquipList.Clear();
            }
            else if (bagEquipList.Contains(goods))
            {
                bagEquipList.Remove(goods);
            }
            else if (constellationEquipList.Contains(goods))
            {
                constellationEquipList.Remove(goods);
                equipList.Clear();
            }
            if (curType == ShowType.Body)
            {
                UpdateEquipList(equipList);
            }
            else if (curType == ShowType.Bag)
            {
                UpdateEquipList(bagEquipList);
            }
            else if (curType == ShowType.Constellation)
            {
                UpdateEquipList(constellationEquipList);
            }
        }

        /// <summary>
        /// Rebuilds all four lists from the role, bag and constellation data and turns off count
        /// mode. Unless isLoadData is true, it redraws the tab that is on, checking bag, then body,
        /// then constellation.
        /// </summary>
        public void ReLoad(bool isLoadData = false)
        {
            if (!(bool)gameObject)
                return;
            equipList = GetItemListFromBody();
            bagEquipList = GetItemListFromBag();
            constellationEquipList = GetItemListFromConstellation();
            equipGemList = GetGemListFromBody();
            isRemoveCount = false;
            if (isLoadData) {
                return;
            }
            if (onbag.value)
            {
                UpdateEquipList(bagEquipList);
            }
            else if (onbody.value)
            {
                if (curState == SimpleBagState.BAG_BODY_GEM)
                {
                    UpdateEquipList(equipGemList);
                }
                else
                {
                    UpdateEquipList(equipList);
                }
            }
            else if (ConstellationBtn.value)
            {
                UpdateEquipList(constellationEquipList);
            }
        }

        private List<PGoods> GetItemListFromBody()
        {
            List<PGoods> shownGoods = new List<PGoods>();
            // Keeps RoleMode's order, with only the goods that pass showRule.
            foreach (PGoods goods in Singleton<RoleMode>.Instance.equipList)
            {
                if (showRule(goods))
                {
                    shownGoods.Add(goods);
                }
            }
            return shownGoods;
        }

        private List<PGoods> GetGemListFromBody()
        {
            List<PGoods> shownGoods = new List<PGoods>();
            // One entry per socketed gem id across all positions, so the same gem socketed twice
            // appears twice.
            foreach (PEquipPos equipPos in Singleton<RoleMode>.Instance.equipPos)
            {
                foreach (uint gemGoodsID in equipPos.gemList)
                {
                    PGoods goods = new PGoods();
                    goods.goodsId = gemGoodsID;
                    goods.count = 1;
                    if (showRule(goods))
                    {
                        shownGoods.Add(goods);
                    }
                }
            }
            return shownGoods;
        }

        private List<PGoods> GetItemListFromConstellation()
        {
            List<PGoods> shownGoods = new List<PGoods>();
            // Plain constellation equipment comes first, then the holy list, in that order.
            foreach (PGoods goods in Singleton<ConstellationMode>.Instance.equipList)
            {
                if (showRule(goods))
                {
                    shownGoods.Add(goods);
                }
            }
            foreach (PGoods goods in Singleton<ConstellationMode>.Instance.equipHolyList)
            {
                if (showRule(goods))
                {
                    shownGoods.Add(goods);
                }
            }
            return shownGoods;
        }

        public override void Clear()
        {
            CurList = null;
            // Resetting the flag lets handleAfterOpen run again on the next opening.
            isHanderAfterOpen = false;
            base.Clear();
        }

        public void SwitchToggle(ShowType st)
        {
            switch (st)
            {
                case ShowType.Body:
                    onbody.value = true;
                    break;
                case ShowType.Bag:
                    onbag.value = true;
                    break;
                case ShowType.Constellation:
                    ConstellationBtn.value = true;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Makes no change if the goods is already on screen. Otherwise it switches to the first of
        /// bag, body and constellation that holds this goodsId, and it does nothing if none does.
        /// </summary>
        public void SwitchToggle(uint goodsId)
        {
            var L = GetListByType(curType);
            if (L.Find(i =>
            {
                return i.goodsId == goodsId;
            }) != null)
            {
                return;
            }
            if (bagEquipList.Find(i =>
            {
                return i.goodsId == goodsId;
            }) != null)
            {
                onbag.value = true;
            }
            else if (equipList.Find(i =>
            {
                return i.goodsId == goodsId;
            }) != null)
            {
                onbody.value = true;
            }
            else if (constellationEquipList.Find(i =>
            {
                return i.goodsId == goodsId;
            }) != null)
            {
                ConstellationBtn.value = true;
            }
        }

        /// <summary>
        /// Returning true removes that goods.
        /// </summary>
        public delegate bool ChangeItemRule(PGoods pGoods, uint goodsID);

        /// <summary>
        /// Walks the bag, body and constellation lists backwards so removals don't skip entries.
        /// The gem list is left alone, and the grid is not refilled here; only the scroll position
        /// resets.
        /// </summary>
        public void ChangeFromGoodsId(uint goodsId, ChangeItemRule changeItem)
        {
            var L = GetAllList();

            for (byte i = 0, len = (byte)L.Length; i < len; i++)
            {
                var goodsList = L[i];
                for (var j = goodsList.Count - 1; j >= 0; j--)
                {
                    var pg = goodsList[j];
                    if (changeItem(pg, goodsId))
                    {
                        goodsList.Remove(pg);
                    }
                }
            }
            scrollView.ResetPosition();
        }

        private List<PGoods> GetItemListFromBag()
        {
            List<PGoods> shownGoods = new List<PGoods>();
            // The order follows the dictionary's enumeration unless sort is given.
            foreach (PGoods goods in Singleton<GoodsMode>.Instance.AllDic.Values)
            {
                if (showRule(goods))
                {
                    shownGoods.Add(goods);
                }
            }
            return shownGoods;
        }

        /// <summary>
        /// The gem list is not included, so ChangeFromGoodsId never edits it.
        /// </summary>
        private List<PGoods>[] GetAllList()
        {
            return new List<PGoods>[]{
                bagEquipList,equipList,constellationEquipList
            };
        }

        private List<PGoods> GetListByType(ShowType type)
        {
            switch (type)
            {
                case ShowType.Bag:
                    return bagEquipList;
                case ShowType.Body:
                    if (curState == SimpleBagState.BAG_BODY_GEM)
                    {
                        return equipGemList;
                    }
                    return equipList;
                case ShowType.Constellation:
                    return constellationEquipList;
            }
            return null;
        }
        /// <summary>
        /// Needs more than one cell, so a grid holding only the template returns null. It returns
        /// the first cell only if that cell holds goods, that is, its GoodsId is nonzero.
        /// </summary>
        public ItemContainer GetFirstOneItem()
        {
            if (grid.transform.childCount > 1)
            {
                GameObject goChild = grid.transform.GetChild(0).gameObject;
                ItemContainer itemContainer = goChild.GetComponent<ItemContainer>();
                if (itemContainer.GoodsId != 0)
                {
                    return itemContainer;
                }
            }
            return null;
        }
    }
}
