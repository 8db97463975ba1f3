/*
 * Drives the holy constellation panel: sixteen slots split across two pages, each pairing an
 * ItemContainer icon with a HolyGrid that shows lock, price and transformation level. Slot index i
 * matches the object named i and server position i+1. Init builds the slots and fills them through
 * ResetList, opening the view applies prices and locks in updateExtraList, and model updates
 * re-run one of the two. Clicks go through OnClickItem, which either offers to buy the next grid
 * or selects the slot. The selected slot is what bag picks and the tips button send to
 * ConstellationControl.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using Proto;

namespace com.game.module.Constellation
{
    public class ConstellationHolyView : BaseView<ConstellationHolyView>
    {
        /// <summary>
        /// Indexed by slot number 0 to 15; the first eight sit under items and the rest under
        /// items2.
        /// </summary>
        private ItemContainer[] itemList;
        private ItemContainer[] itemList2;
        /// <summary>
        /// Slot that a bag pick will fill; it is chosen by ResetList, by updateExtraList or by a
        /// click.
        /// </summary>
        private ItemContainer curSelectItem;
        /// <summary>
        /// One HolyGrid per slot, in the same order as itemList, so holyGrids[i] and itemList[i]
        /// wrap the same GameObject.
        /// </summary>
        private List<HolyGrid> holyGrids;
        private const byte HOLY_GRID_NUM = 8;
        public Button btnSuitOpen;
        private GameObject suitTips;
        public UIScrollView SuitScrollView;
        public UILabel SuitNoTxt;
        private Button NextPage;
        private Button LastPage;
        private UIGrid uiGrid, uiGrid2;
        /// <summary>
        /// Last highlighted slot, kept so the next selection can clear its highlight.
        /// </summary>
        private ItemContainer oldItem;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            itemList = null;
            NextPage = this.FindInChild<Button>("btn_next");
            NextPage.onClick = NextPageOnclick;
            LastPage = this.FindInChild<Button>("btn_last");
            LastPage.onClick = LastPageOnclick;
            uiGrid = this.FindInChild<UIGrid>("items");
            uiGrid2 = this.FindInChild<UIGrid>("items2");
            this.holyGrids = new List<HolyGrid>();
            // Existing children are looked up first; the first child of each page is cloned as a
            // template only when a numbered slot object is missing.
            GameObject firstPageTemplate = FindChild("items/0");
            GameObject secondPageTemplate = FindChild("items2/8");
            this.itemList = new ItemContainer[HOLY_GRID_NUM * 2];
            for (byte i = 0; i < HOLY_GRID_NUM; i++)
            {
                HolyGrid hGrid = new HolyGrid();
                GameObject item = FindChild("items/" + i);
                if (item == null)
                {
                    item = NGUITools.AddChild(uiGrid.gameObject, firstPageTemplate);
                    // The clone must be named by its index, because OnItemTips and
                    // BagSelectCallBack parse the name back into the slot index.
                    item.name = i.ToString();
                }
                // AddMissingComponent returns the existing component when there is one, so the
                // container stored here is the same one HolyGrid.Init picks up as its Item.
                itemList[i] = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                hGrid.Init(item);
                holyGrids.Add(hGrid);
            }
            // The second page continues the numbering from 8, so names stay unique across both
            // pages and match indexes 8 to 15.
            for (byte i = HOLY_GRID_NUM; i < HOLY_GRID_NUM * 2; i++)
            {
                HolyGrid hGrid = new HolyGrid();
                GameObject item = FindChild("items2/" + i);
                if (item == null)
                {
                    item = NGUITools.AddChild(uiGrid2.gameObject, secondPageTemplate);
                    item.name = i.ToString();
                }
                itemList[i] = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
                hGrid.Init(item);
                holyGrids.Add(hGrid);
            }
            // Reposition lays out any clones added above.
            uiGrid.Reposition();
            uiGrid2.Reposition();
            this.suitTips = FindChild("suitTips");
            this.suitTips.SetActive(false);
            this.SuitNoTxt = NGUITools.FindInChild<UILabel>(suitTips, "nosuittxt");
            this.SuitNoTxt.text = string.Format("[7c7c7c]{0}[-]", LanguageManager.GetWord("ConstellationHolyView_100"));
            this.SuitScrollView = NGUITools.FindInChild<UIScrollView>(suitTips, "ScrolView");
            NGUITools.FindInChild<Button>(suitTips, "btn_close").onClick = delegate(GameObject o) { suitTips.SetActive(false); };
            this.btnSuitOpen = this.FindInChild<Button>("btn_suit");
            btnSuitOpen.onClick = delegate(GameObject o)
            {
                suitTips.SetActive(true);
                ShowSuitInfo();
            };
            // Icons are filled from the model before the view first opens; prices and locks are
            // applied later, in updateExtraList.
            this.ResetList();
        }
        protected override void HandleAfterOpenView()
        {
            Singleton<SimpleBagView>.Instance.ReLoad(false);
            updateExtraList();
            ResetPropertys();
        }
        /// <summary>
        /// Each slot takes its unlock price from the diam array of price record 4610. Slots past
        /// that array's length are marked unavailable and skipped, so they keep their previous icon
        /// and click handler.
        /// </summary>
        private void updateExtraList()
        {
            SysPriceVo data = BaseDataMgr.instance.GetDataById<SysPriceVo>(4610u);
            for (int i = 0; i < holyGrids.Count; i++)
            {
                HolyGrid grid = holyGrids[i];
                if (data.diam.Length <= i)
                {
                    grid.Available = false;
                    continue;
                }
                grid.Available = true;
                grid.LabelPrice.text = data.diam[i].ToString();
                // A slot is locked once its index reaches the unlocked count; with HolyCount 3,
                // slots 0 to 2 are open and slot 3 onward shows lock and price.
                bool isLock = i >= Singleton<ConstellationMode>.Instance.HolyCount;
                grid.IsLock = isLock;
                grid.Item.onClick = delegate(GameObject o)
                {
                    OnClickItem(o, true);
                };
                // Equipped goods are matched by position, which is one more than the slot index.
                PCustomDataType.PGoods sGoods = Singleton<ConstellationMode>.Instance.equipHolyList.Find(
                    delegate(PCustomDataType.PGoods pg) { return pg.pos == (byte)(i + 1); }
                );
                if (sGoods != null)
                {
                    grid.Item.setGoods(sGoods.goodsId, sGoods.id, true);
                    grid.SetTranslvl(true, sGoods.equip[0].transLvl);
                }
                else
                {
                    grid.Item.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0, true);
                    grid.SetTranslvl(false);
                }
                grid.Item.updateGoodsSprite();
                // When the current selection holds goods, the selection moves to the first empty
                // unlocked slot reached in this pass. After that the selection is empty, so this
                // condition stops firing.
                if (curSelectItem != null && curSelectItem.GoodsId != Singleton<ItemManager>.Instance.EMPTY_ICON && grid.Item.GoodsId == Singleton<ItemManager>.Instance.EMPTY_ICON && !isLock)
                {
                    this.curSelectItem = grid.Item;
                }
                // With no selection yet, the first unlocked slot is taken, whether it is empty or
                // not.
                if (curSelectItem == null && !isLock)
                {
                    this.curSelectItem = grid.Item;
                }
            }
            // Reselects without tips, so the highlight and the bag button label follow the chosen
            // slot.
            if (curSelectItem != null)
                OnClickItem(curSelectItem.gameObject, false);
        }
        private void OnFlash(GameObject go)
        {
            Singleton<GoodsControl>.Instance.ReqSort((byte)BagType.ConstellationType);
        }
        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ConstellationMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ConstellationMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only codes 4 and 3 are handled: 4 reloads the bag and refills the slots, and 3 reapplies
        /// prices and locks. Other codes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == 4)
            {
                Singleton<SimpleBagView>.Instance.ReLoad(false);
                ResetList();
            }
            if (code == 3)
            {
                updateExtraList();
            }
        }
        /// <summary>
        /// Paging only toggles which grid and which arrow are visible; slot objects and the
        /// selection are untouched.
        /// </summary>
        private void NextPageOnclick(GameObject go)
        {
            NextPage.SetActive(false);
            uiGrid.SetActive(false);
            uiGrid2.SetActive(true);
            LastPage.SetActive(true);
        }
        private void LastPageOnclick(GameObject go)
        {
            LastPage.SetActive(false);
            uiGrid.SetActive(true);
            uiGrid2.SetActive(false);
            NextPage.SetActive(true);
        }
        /// <summary>
        /// 重置格子数据
        /// </summary>
        private void ResetList()
        {
            // isFirst lets only the first empty slot below the unlocked count become the
            // selection; if every such slot is filled, curSelectItem keeps its previous value.
            bool isFirst = false;
            for (int i = 0; i < HOLY_GRID_NUM; i++)
            {
                ItemContainer item = itemList[i];
                item.onClick=delegate(GameObject o)
                {
                     OnClickItem(o, true);
                };
                PCustomDataType.PGoods sGoods = Singleton<ConstellationMode>.Instance.equipHolyList.Find(
                    delegate(PCustomDataType.PGoods pg) { return pg.pos == (byte)(i + 1); }
                );
                if (sGoods != null)
                {
                    item.setGoods(sGoods.goodsId, sGoods.id, true);
                    holyGrids[i].SetTranslvl(true, sGoods.equip[0].transLvl);
                }
                else
                {
                    // Comparing HolyCount with the index picks only unlocked slots; with HolyCount
                    // 2, slot 0 or 1 qualifies but slot 2 does not.
                    if (!isFirst && Singleton<ConstellationMode>.Instance.HolyCount > i)
                    {
                        curSelectItem = itemList[i];
                        isFirst = true;
                    }
                    item.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0, true);
                    holyGrids[i].SetTranslvl(false);
                }
                item.updateGoodsSprite();
            }
            // Repeats the first-page fill for slots 8 to 15 and shares isFirst, so at most one
            // slot is chosen across both pages.
            for (int i = HOLY_GRID_NUM; i < HOLY_GRID_NUM*2; i++)
            {
                ItemContainer item = itemList[i];
                item.onClick=delegate(GameObject o)
                {
                     OnClickItem(o, true);
                };
                PCustomDataType.PGoods sGoods = Singleton<ConstellationMode>.Instance.equipHolyList.Find(
                delegate(PCustomDataType.PGoods pg) { return pg.pos == (byte)(i + 1); }
                );
                if (sGoods != null)
                {
                    item.setGoods(sGoods.goodsId, sGoods.id, true);
                    holyGrids[i].SetTranslvl(true, sGoods.equip[0].transLvl);
                }
                else
                {
                    if (!isFirst && Singleton<ConstellationMode>.Instance.HolyCount > i)
                    {
                        curSelectItem = itemList[i];
                        isFirst = true;
                    }
                    item.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0, true);
                    holyGrids[i].SetTranslvl(false);
                }
                item.updateGoodsSprite();
            }
            // The selection is applied without tips, and then the property panel is refreshed.
            if (curSelectItem != null)
                OnClickItem(curSelectItem.gameObject, false);
            ResetPropertys();
        }
        private void ResetPropertys()
        {
            // Passes the model's properties, requested with true, to ConstellationView for
            // display.
            Singleton<ConstellationView>.Instance.ResetPropertys(Singleton<ConstellationMode>.Instance.GetPropertys(true));
        }
        private void OnClickItem(GameObject go, bool showTipe)
        {
            // Only objects carrying an ItemContainer react; others are ignored.
            ItemContainer ic = go.GetComponent<ItemContainer>();
            if (ic != null)
            {
                // The HolyGrid is found by GameObject identity, so an object not in holyGrids
                // skips the availability and lock checks.
                HolyGrid hGrid = holyGrids.Find(delegate(HolyGrid o) { return o.Go == go; });
                if (hGrid != null && !hGrid.Available)
                {
                    return;
                }

                //还没解锁
                if (showTipe && hGrid != null && hGrid.IsLock)
                {
                    // Only user clicks on a locked slot open the purchase confirm. The price shown
                    // is diam at the current unlocked count, which is the next grid in order and
                    // not necessarily the clicked one. With HolyCount 3 the price is diam[3]; past
                    // the end of the table it shows 0.
                    SysPriceVo data = BaseDataMgr.instance.GetDataById<SysPriceVo>(4610u);
                    byte count = Singleton<ConstellationMode>.Instance.HolyCount;
                    uint needDiam = data.diam.Length > count ? data.diam[count] : 0;
                    string showStr = string.Empty;
                    showStr = string.Format(LanguageManager.GetWord("ConstellationView_700"), needDiam);
                    ConfirmMgr.Instance.ShowCommonAlert(showStr, "OK_CANCEL", delegate() { Singleton<ConstellationControl>.Instance.BuyHolyGrid(); });
                    return;
                }

                // Selecting highlights the slot and sets the bag button text, with one word for an
                // empty slot and another for a filled one; a user click on a filled slot also
                // opens the item tips.
                if (ic.GoodsId != Singleton<ItemManager>.Instance.LOCK_ICON)
                {
                    if (oldItem != null)
                    {
                        oldItem.SetHighLightState(false);
                    }
                    ic.SetHighLightState(true);
                    oldItem = ic;
                    curSelectItem = ic;
                    if (ic.GoodsId == Singleton<ItemManager>.Instance.EMPTY_ICON)
                    {
                        Singleton<SimpleBagView>.Instance.BtnName = LanguageManager.GetWord("ConstellationView_300");
                    }
                    else
                    {
                        Singleton<SimpleBagView>.Instance.BtnName = LanguageManager.GetWord("ConstellationView_400");
                        if (showTipe)
                        {
                            OnItemTips(ic);
                        }
                    }
                }
            }
        }
        private void OnItemTips(ItemContainer item)
        {
            // Empty slots carry no GoodsInfo, so no tips are shown.
            if (item.GoodsInfo == null)
            {
                return;
            }
            Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("ConstellationView_500"), delegate(GameObject ojj)
            {
                Singleton<EquiptTipsView>.Instance.CloseView();
                // The unequip request uses action 2 and turns the object name back into a position
                // by adding one; the object named 5 gives position 6.
                Singleton<ConstellationControl>.Instance.SetHolyGoods(2,item.GoodsInfo.id , (byte)(byte.Parse(item.name) + 1));
            });
            Singleton<EquiptTipsView>.Instance.OpenViewByVo(item.GoodsInfo, EquiptTipsState.FuncBtns, Com.Game.Module.Tips.PopupRule.A_AutoRule, item.gameObject);
        }
        public bool ShowArrowRule(PCustomDataType.PGoods good)
        {
            // Always false, so no arrow is shown for any bag item here.
            return false;
        }
        /// <summary>
        /// Equips the picked bag goods into the selected slot with action 1. Nothing is sent for
        /// unavailable or locked slots, or when no slot is selected.
        /// </summary>
        public void BagSelectCallBack(PCustomDataType.PGoods pGoods)
        {
            if (curSelectItem != null)
            {
                byte index = byte.Parse(curSelectItem.name);
                HolyGrid hGrid = holyGrids[index];
                if (hGrid == null || !hGrid.Available || hGrid.IsLock)
                {
                    return;
                }
                Singleton<ConstellationControl>.Instance.SetHolyGoods(1, pGoods.id,(byte)( index + 1));
            }
        }
        private void ShowSuitInfo()
        {
            // item0 is the row template and is hidden; then every child is hidden, so only the
            // rows filled below become visible.
            GameObject go = NGUITools.FindChild(SuitScrollView.gameObject, "item0");
            go.SetActive(false);
            var dic = Singleton<ConstellationMode>.Instance.GetSuitDic();
            int index = 0;
            for (index = 0; index < SuitScrollView.transform.childCount; index++)
            {
                SuitScrollView.transform.GetChild(index).gameObject.SetActive(false);
            }

            if (dic.Count == 0)
            {
                this.SuitNoTxt.gameObject.SetActive(true);
                return;
            }
            SuitNoTxt.gameObject.SetActive(false);
            index = 0;
            string suitTxt = string.Empty;
            UnityEngine.Vector3 relativePos = UnityEngine.Vector3.zero;
            List<KeyValuePair<int, int>> resultList = new List<KeyValuePair<int, int>>();
            foreach (var pair in dic)
            {
                resultList.Add(pair);
            }
            // Suits are shown in ascending key order instead of the dictionary's own order.
            resultList.Sort(
                delegate(KeyValuePair<int, int> s1, KeyValuePair<int, int>s2)
                {
                    return s1.Key - s2.Key;
                }
                );

            foreach (var pair in resultList)
            {
                GameObject suitItem;
                // Existing children are reused by position, and new rows are cloned from item0
                // only when there are more suits than children.
                if (index < SuitScrollView.transform.childCount)
                {
                    suitItem = SuitScrollView.transform.GetChild(index++).gameObject;
                }
                else
                {
                    index++;
                    suitItem = NGUITools.AddChild(SuitScrollView.gameObject, go);
                }
                suitItem.SetActive(true);
                UILabel suitName = NGUITools.FindInChild<UILabel>(suitItem, "suitname");
                UILabel suitattr = NGUITools.FindInChild<UILabel>(suitItem, "suittxt");
                var mDic = BaseDataMgr.instance.getSuitAttrVo(pair.Key);
                bool isFirst = true;
                // The first tier supplies the suit title. Each tier line is green when the suit's
                // value reaches the tier key and grey otherwise; with a value of 3 and tiers 2 and
                // 4, the 2 line is green and the 4 line grey.
                foreach (var tierPair in mDic)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                        suitName.text = string.Format("[FED600]{0}[-]", tierPair.Value.name + LanguageManager.GetWord("RolePropView_400"));
                    }
                    if (pair.Value >= tierPair.Key)
                    {
                        suitTxt += string.Format("[00d124]{0}[-]", Singleton<RolePropView>.Instance.GetSuitString(tierPair.Value) + "\n");
                    }
                    else
                    {
                        suitTxt += string.Format("[7c7c7c]{0}[-]", Singleton<RolePropView>.Instance.GetSuitString(tierPair.Value)) + "\n";
                    }
                }
                suitattr.text = suitTxt;
                suitTxt = string.Empty;
                // Rows are stacked downward by hand; the offset grows by each row's name and text
                // label heights.
                suitItem.transform.localPosition = relativePos;
                relativePos.y -= suitName.height + suitattr.height;
            }
            // ResetPosition scrolls back to the start after the rows change.
            SuitScrollView.ResetPosition();
        }
    }
}
