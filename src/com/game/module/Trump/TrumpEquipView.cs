/*
 * Shows one trump's four equip slots, its set-bonus progress and a two-page bag of pet equips, and
 * sends wear, wear-all and composite requests. OpenView stores the trump before the base open.
 * HandleAfterOpenView then refreshes the header, bag cells, slots, capacity and other-pet
 * visibility in that order. Bag cells are created page by page through ItemAsynCreater, and posDic
 * maps each absolute bag position to its cell so UpdateGoodsInfo can refill them in place.
 * DataUpdated reruns the matching refreshes when TrumpMode or TrumpEquipMode signals a change.
 * IsOtherPet, read from TrumpOperationView, hides the bag and its buttons and stops empty-slot
 * clicks from wearing anything.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.test;
using com.game.Public.core;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.Contract;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpEquipView : BaseView<TrumpEquipView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 217;
            }
        }

        /// <summary>
        /// Caches widgets once and builds the two bag pages and the four left slots. Page contents
        /// are filled here only when the viewed trump is the player's own; HandleAfterOpenView
        /// repeats that check on every open.
        /// </summary>
        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("left/rule").onClick = delegate(GameObject o)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };
            scrollView = FindInChild<UIScrollView>("right/content");
            pageViewGrid = FindInChild<UIGrid>("right/content/PageView");
            // The grid component is disabled so it does not reposition its children; InitPage
            // places the pages at multiples of cellWidth itself.
            pageViewGrid.enabled = false;
            gridGOTemplete = FindChild("right/content/PageView/grid");
            // The template stays inactive; only the clones made from it in InitPage are shown.
            gridGOTemplete.SetActive(false);
            lab_capacity = FindInChild<UILabel>("right/lab_capacity");
            lab_attDesc1 = FindInChild<UILabel>("left/att/panel1/scrollPanel1/attDesc1");
            lab_attDesc2 = FindInChild<UILabel>("left/att/panel2/scrollPanel2/attDesc2");
            notSelfObj = FindChild("right/notSelf");
            centerOnChild = pageViewGrid.GetComponent<UICenterOnChild>();
            // When scrolling settles on a page, OnCenterFinish turns the page object's name back
            // into a page index.
            centerOnChild.onCenterFinish = new UICenterOnChild.OnCenterFinish(OnCenterFinish);
            
            btn_WearAll = FindInChild<Button>("right/btn_WearAll");
            btn_WearAll.onClick = new UIWidgetContainer.VoidDelegate(OnWaarAll);
            btn_Composite = FindInChild<Button>("right/btn_Composite");
            btn_Composite.onClick = new UIWidgetContainer.VoidDelegate(OnComposite);

            InitPage();
            // The buttons are named "1" and "2"; OnPageBtnClick subtracts one to get page 0 or 1.
            for (int i = 0; i < 2; i++)
            {
                FindInChild<Button>("right/pageBar/" + (i + 1)).onClick = new UIWidgetContainer.VoidDelegate(this.OnPageBtnClick);
            }
            GetLeftItemList();
        }

        /// <summary>
        /// Asks ContractMode for the upgrade list over the whole pet equip bag, which also fills
        /// needGold with the gold shown as the cost. An empty list ends in a message. Otherwise a
        /// confirm dialog shows the cost in green when the player's gold covers it and in red when
        /// it does not, and only OK sends the list to ReqComposite.
        /// </summary>
        private void OnComposite(GameObject go)
        {
            ulong needGold = 0;
            List<PCustomDataType.POneKeyGemUpgrade> gemUpgrades = ContractMode.GetGemUpgradeList(Singleton<TrumpEquipMode>.Instance.PetEquipList, 30, ref needGold, false);
            if (gemUpgrades.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpEquipView_100"),MessageManager.ShowType.NORMAL);
                return;
            }
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GemView_600") + ColorUtils.GetColorText(MeVo.instance.gold >= needGold ? "[279800]" : "[ff0000]", needGold.ToString())
                + LanguageManager.GetWord("GemView_700"), "OK_CANCEL", delegate
                {
                    Singleton<ContractControl>.Instance.ReqComposite(gemUpgrades);
                }, NGUIText.Alignment.Automatic);
        }

        /// <summary>
        /// Requires currentTrump to be set, as OpenView does.
        /// </summary>
        private void OnWaarAll(GameObject go)
        {
            Singleton<TrumpControl>.Instance.SendWaarAll((uint)currentTrump.Id);
        }

        /// <summary>
        /// Attaches an ItemContainer to each of left/1 to left/4, so equipList index i holds the
        /// slot for equip subtype i + 1. UpdateEquipInfo and OnEquipClick rely on that mapping.
        /// </summary>
        void GetLeftItemList()
        {
            equipList.Clear();
            ItemContainer item;
            for (int i = 1; i <= 4; i++)
            {
                item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/" + i)).initContainer();
                item.highLight = FindInChild<UISprite>("left/" + i + "/hightlight");
                equipList.Add(item);
            }
            InitDefalutEquipItem();
        }

        /// <summary>
        /// Resets every slot to empty with its arrow and add markers hidden. UpdateEquipInfo calls
        /// this first so that slots of removed equips do not keep old goods.
        /// </summary>
        void InitDefalutEquipItem()
        {
            for (int i = 0; i < equipList.Count; i++)
            {
                ItemContainer item = equipList[i];
                item.Clear();
                item.setTipsActive(false);
                item.onClick = new UIWidgetContainer.VoidDelegate(OnEquipClick);
                NGUITools.FindChild(item.gameObject, "jiantou").SetActive(false);
                NGUITools.FindChild(item.gameObject, "add").SetActive(false);
            }
        }

        /// <summary>
        /// Fills the slots from the trump's equip ids, lists each equip's first attribute in
        /// lab_attDesc1, and builds the set-bonus list in lab_attDesc2 from the SysPetEquipTargetVo
        /// rows. minLvl is the lowest level among the worn equips: levels 3, 5, 4, 6 give 3. With
        /// fewer than four equips it is forced to 0, so no bonus row counts as reached.
        /// </summary>
        private void UpdateEquipInfo()
        {
            if (currentTrump == null)
            {
                return;
            }
            InitDefalutEquipItem();
            // levels is indexed by position in the equips list, not by subtype; entries whose item
            // data is missing stay 0.
            int[] levels = new int[4];
            int minLvl = int.MaxValue;
            List<uint> equips = currentTrump.pTrump.equips;
            string equipAttrText = null;
            for (int i = 0; i < equips.Count; i++)
            {
                uint equipId = equips[i];
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(equipId);
                if (itemVo == null)
                {
                    continue;
                }
                levels[i] = itemVo.lvl;
                if (minLvl > itemVo.lvl)
                {
                    minLvl = itemVo.lvl;
                }
                // The item's subtype, 1 to 4, selects the slot, so placement follows the item data
                // rather than list order.
                ItemContainer item = equipList[itemVo.subtype - 1];
                item.setGoods(equipId, 0, true);
                item.updateGoodsSprite();
                // The arrow marks an equip that TrumpEquipMode reports a composite for, and it is
                // never shown for another player's trump.
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item.gameObject, "jiantou"), !IsOtherPet && Singleton<TrumpEquipMode>.Instance.GetPetEquipComposite(equipId, false) != null);
                NGUITools.FindChild(item.gameObject, "pos").SetActive(false);
                NGUITools.FindChild(item.gameObject, "add").SetActive(false);
                // Only the first attribute pair of the item's attr string is used: its first value
                // is the property id, its second the amount.
                int[][] attr = StringUtils.GetArrayStringToInt2(itemVo.attr);
                equipAttrText += VoUtils.RoleAttrFormat((PropertyConst)attr[0][0], (uint)attr[0][1], false, true) + "\n";
            }
            if (equips.Count < 4)
            {
                minLvl = 0;
            }
            // For each slot still without goods, shows the "pos" marker. It also shows "add" when
            // the bag holds an equip of that subtype whose level the trump meets, meaning the
            // trump level is at least ten times the item level (a level 3 equip needs trump level
            // 30).
            for (int j = 0; j < equipList.Count; j++)
            {
                ItemContainer slot = equipList[j];
                if (slot.GoodsId == 0)
                {
                    NGUITools.FindChild(slot.gameObject, "jiantou").SetActive(false);
                    NGUITools.FindChild(slot.gameObject, "pos").SetActive(true);
                    foreach (PCustomDataType.PGoods good in Singleton<TrumpEquipMode>.Instance.PetEquipList)
                    {
                        SysItemVo bagItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(good.goodsId);
                        if (bagItemVo != null && bagItemVo.subtype-1 == j)
                        {
                            if (currentTrump.Level >= bagItemVo.lvl*10)
                            {
                                NGUITools.FindChild(slot.gameObject, "add").SetActive(!IsOtherPet);
                                break;
                            }
                        }
                    }
                }
            }
            // equipAttrText stays null when no equip was resolved. That null selects the placeholder word.
            lab_attDesc1.text = equipAttrText ?? LanguageManager.GetWord("TrumpEquipView_200");
            string setBonusText = string.Empty;
            List<SysPetEquipTargetVo> infoVoList = BaseDataMgr.instance.GetDataListByType<SysPetEquipTargetVo>();
            foreach (SysPetEquipTargetVo vo in infoVoList)
            {
                // Bonus rows whose id is at most minLvl are shown as reached and get the green
                // tag; minLvl 3 marks rows 1 to 3.
                if (vo.id <= minLvl)
                {
                    setBonusText += string.Format("[279800]" + LanguageManager.GetWord("TrumpEquipView_300"), new object[]
					{
						vo.id,
						VoUtils.GetRoleAttr((int)vo.att[0]),
						getProp(vo.att)
					});
                }
                else
                {
                    // For an unreached row, counts the worn equips at or above the row id: with
                    // levels 3, 5, 4, 6 and row 5 the count is 2.
                    int xLine = 0;
                    foreach (int level in levels)
                    {
                        if (level >= vo.id)
                        {
                            xLine++;
                        }
                    }
                    setBonusText += string.Format(LanguageManager.GetWord("TrumpEquipView_400"), new object[]
					{
						vo.id,
						VoUtils.GetRoleAttr((int)vo.att[0]),
						getProp(vo.att),
						xLine
					});
                }
            }
            lab_attDesc2.text = setBonusText;
        }

        /// <summary>
        /// attr[0] is the property id and attr[1] the amount. Percent properties go through
        /// GetAttrPercent; others print the raw number.
        /// </summary>
        private string getProp(uint[] attr)
        {
            if (VoUtils.isPercentAttr((PropertyConst)attr[0]))
            {
                return VoUtils.GetAttrPercent(attr[1]);
            }
            return attr[1].ToString();
        }

        /// <summary>
        /// A filled slot opens the equip tips, in view-only state for another player's trump. An
        /// empty slot gets its subtype from its index and picks the highest-level bag equip of that
        /// subtype that passes the ten-times level rule. It then sends a wear request; equal levels
        /// keep the first equip found, and nothing is sent if none qualifies.
        /// </summary>
        private void OnEquipClick(GameObject obj)
        {
            ItemContainer item = obj.GetComponent<ItemContainer>();
            SysItemVo itemVo = item.ItemVo;
            if (itemVo == null)
            {
                if (IsOtherPet)
                {
                    return;
                }
                int subtype = 0;
                for (int i = 0; i < equipList.Count; i++)
                {
                    if (equipList[i] == item)
                    {
                        subtype = i + 1;
                        break;
                    }
                }
                SysItemVo bestVo = null;
                uint pGoodsId = 0;
                foreach(PCustomDataType.PGoods good in Singleton<TrumpEquipMode>.Instance.PetEquipList)
                {
                    SysItemVo equipVo = BaseDataMgr.instance.GetDataById<SysItemVo>(good.goodsId);
                    if (equipVo != null && subtype == equipVo.subtype)
                    {
                        if (bestVo == null || bestVo.lvl < equipVo.lvl)
                        {
                            if (currentTrump.Level >= equipVo.lvl*10)
                            {
                                bestVo = equipVo;
                                // The wear request takes the bag entry's id, not its item id
                                // goodsId.
                                pGoodsId = good.id;
                            }
                        }
                    }
                }
                if (pGoodsId != 0)
                {
                    Singleton<TrumpControl>.Instance.SendWearPetEquip((uint)currentTrump.Id, pGoodsId);
                }
            }
            else
            {
				Singleton<PetEquipTipsView>.Instance.OpenViewById((uint)currentTrump.Id, (uint)itemVo.id, 0, IsOtherPet ? EquiptTipsState.OtherShow : EquiptTipsState.CanWear);
            }
        }

        /// <summary>
        /// Clears the page maps and clones the template twice, naming the clones "0" and "1" and
        /// placing them cellWidth apart; OnCenterFinish parses those names. For another player's
        /// trump the pages are left empty here.
        /// </summary>
        private void InitPage()
        {
            posDic.Clear();
            pageViewDic.Clear();
            gridInitedDic.Clear();
            for (int i = 0; i < 2; i++)
            {
                GameObject go = NGUITools.AddChild(pageViewGrid.gameObject, gridGOTemplete);
                go.SetActive(true);
                go.name = i.ToString();
                go.transform.localPosition = new Vector3(i * pageViewGrid.cellWidth, 0, 0);
                ItemAsynCreater itemCreater = go.AddComponent<ItemAsynCreater>();
                itemCreater.itemTemplete = NGUITools.FindChild(go, "item");
                pageViewDic.Add(i, itemCreater);
                itemCreater.grid.enabled = false;
            }

            if (IsOtherPet)
            {
                return;
            }
            // The first page is filled at once so it shows on open; the second is filled
            // asynchronously.
            InitPageGrid(0, false);
            InitPageGrid(1);
        }

        /// <summary>
        /// Accepts only pages 0 and 1, so ChangePage's request for page + 1 is ignored on the last
        /// page. gridInitedDic lets each page be filled only once, which also keeps posDic.Add from
        /// meeting the same position twice. Each of the PageItemNum cells carries its grid, its
        /// index within the page and the page number.
        /// </summary>
        private void InitPageGrid(int page, bool isAsyn = true)
        {
            if (page < 0 || page >= 2)
            {
                return;
            }
            if (gridInitedDic.ContainsKey(page))
            {
                return;
            }
            gridInitedDic.Add(page, true);
            ItemAsynCreater itemCreater = pageViewDic[page];
            for (int i = 0; i < PageItemNum; i++)
            {
                com.game.Public.core.Tuple<UIGrid, int, int> parm = new com.game.Public.core.Tuple<UIGrid, int, int>(itemCreater.grid, i, page);
                if (isAsyn)
                {
                    itemCreater.AddAsyn<BagItemView>(OnAddComplete, parm);
                }
                else
                {
                    itemCreater.Add<BagItemView>(OnAddComplete, parm);
                }
            }
        }

        /// <summary>
        /// Places a cell by hand in rows of maxPerLine. With maxPerLine 5 and cellWidth 100, index
        /// 7 sits in column 2 at x = 200 - 100 * 5 / 2.5 = 0, and in row 1 at y = -cellHeight.
        /// </summary>
        void OnAddComplete(BagItemView itemView, object parm)
        {
            com.game.Public.core.Tuple<UIGrid, int, int> parmTable = (com.game.Public.core.Tuple<UIGrid, int, int>)parm;
            float x = parmTable.item2 % parmTable.item1.maxPerLine * parmTable.item1.cellWidth - parmTable.item1.cellWidth * parmTable.item1.maxPerLine / 2.5f;
            itemView.transform.localPosition = new Vector3(x, (parmTable.item2 / parmTable.item1.maxPerLine) * (-parmTable.item1.cellHeight), 0);
            itemView.transform.localScale = Vector3.one * 0.65f;
            itemView.gameObject.name = parmTable.item2.ToString();
            itemView.OnClickHandler = new Action<BagItemView>(this.ShowRightTips);
            // The absolute bag position is page * 25 + index, so page 1 index 3 gives 28.
            // Positions past the bag's length get null, which shows an empty cell.
            int pos = parmTable.item3 * PageItemNum + parmTable.item2;
            itemView.pos = pos;
            itemView.isLock = false;
            PCustomDataType.PGoods g = null;
            if (Singleton<TrumpEquipMode>.Instance.PetEquipList.Count > pos)
            {
                g = Singleton<TrumpEquipMode>.Instance.PetEquipList[pos];

            }
            itemView.SetInfo(g);
            posDic.Add(itemView.pos, itemView);
        }

        /// <summary>
        /// Cells without goods do nothing. When the trump already wears an equip of the same
        /// subtype the compare view opens; otherwise the plain tips open in bag state for that
        /// goods.
        /// </summary>
        private void ShowRightTips(BagItemView cell)
        {
            ItemContainer item = cell.item;
            if (item.GoodsId != 0)
            {
                currentGoods = cell.pGoods;
                if (Singleton<TrumpEquipMode>.Instance.GetPetEquip(currentTrump.pTrump, cell.item.ItemVo.subtype) != null)
                {
                    Singleton<PetEquipTipsCompareView>.Instance.OpenView(cell.item.ItemVo, cell.item.Id, currentTrump.pTrump);
                }
                else
                {
					Singleton<PetEquipTipsView>.Instance.OpenViewById((uint)currentTrump.Id, cell.pGoods.goodsId, cell.pGoods.id, EquiptTipsState.BagShow);
                }
            }

        }

        /// <summary>
        /// Two pages of 25 cells give the 50 shown as the limit.
        /// </summary>
        private void UpdateCapacity()
        {
            lab_capacity.text = Singleton<TrumpEquipMode>.Instance.PetEquipList.Count + "/50";
        }

        void HideOtherPet()
        {
            notSelfObj.SetActive(IsOtherPet);

            NGUITools.SetActive(lab_capacity, !IsOtherPet);
			btn_Composite.SetActive(!IsOtherPet);
			btn_WearAll.SetActive(!IsOtherPet);
            scrollView.gameObject.SetActive(!IsOtherPet);
            FindChild("right/pageBar").SetActive(!IsOtherPet);
        }

        /// <summary>
        /// An inactive centered object is skipped. Otherwise its name is parsed as the page index,
        /// and a name that does not parse is only logged.
        /// </summary>
        void OnCenterFinish()
        {
            if (!centerOnChild.centeredObject.activeSelf)
            {
                return;
            }
            try
            {
                int page = int.Parse(centerOnChild.centeredObject.name);
                ChangePage(page);
            }
            catch (Exception)
            {
                UnityEngine.Debug.Log("ChangePage error:" + centerOnChild.centeredObject.name);
            }
        }

        /// <summary>
        /// Moves the highlight from the previous page button to the new one and makes sure this
        /// page and the one after it are filled. It centers on the page only when that page is not
        /// already centered. That check stops the repeat that would follow when centering finishes
        /// and OnCenterFinish calls back into ChangePage.
        /// </summary>
        public void ChangePage(int page)
        {
            _pageIndex = page;
            if (currPageBtn != null)
            {
                NGUITools.SetActive(currPageBtn.background, true);
                NGUITools.SetActive(currPageBtn.highLight, false);
            }
            currPageBtn = FindInChild<Button>("right/pageBar/" + (page + 1));
            if (currPageBtn != null)
            {
                NGUITools.SetActive(currPageBtn.background, false);
                NGUITools.SetActive(currPageBtn.highLight, true);
            }
            InitPageGrid(page);
            InitPageGrid(page + 1);
            if (centerOnChild.centeredObject != pageViewDic[page].gameObject)
            {
                centerOnChild.CenterOn(pageViewDic[page].transform);
            }
        }

        /// <summary>
        /// Refills every created cell from the bag list by its position and clears its lock.
        /// guideButton becomes the item of the first visited cell that has goods, or stays null
        /// when no cell has any.
        /// </summary>
        public void UpdateGoodsInfo()
        {
			guideButton = null;
            foreach (BagItemView cell in posDic.Values)
            {
                PCustomDataType.PGoods g = null;
                if (Singleton<TrumpEquipMode>.Instance.PetEquipList.Count > cell.pos)
                {
                    g = Singleton<TrumpEquipMode>.Instance.PetEquipList[cell.pos];

                }
                cell.isLock = false;
                if (g != null && guideButton==null)
                {
                    guideButton = cell.item;
                }
				cell.SetInfo(g);
            }
        }

        private void OnPageBtnClick(GameObject go)
        {
            int page = int.Parse(go.name) - 1;
            ChangePage(page);
        }

        /// <summary>
        /// The grids are filled here as well because Init skips them when it first runs for another
        /// player's trump; gridInitedDic makes repeat calls return early.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            updateAll();
            if (!IsOtherPet)
            {
                InitPageGrid(0, false);
                InitPageGrid(1);
            }
            UpdateGoodsInfo();
            UpdateEquipInfo();
            UpdateCapacity();
            HideOtherPet();
        }

        /// <summary>
        /// currentTrump is set before the base open because HandleAfterOpenView and the click
        /// handlers read it.
        /// </summary>
        public void OpenView(TrumpVo vo)
        {
            currentTrump = vo;
            base.OpenView();
        }

        void updateAll()
        {
            Singleton<TrumpInfoView>.Instance.setTrumpHeadInfo(FindChild("left/topleft"), currentTrump);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TrumpEquipMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TrumpEquipMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Code 3 from TrumpMode refetches the trump by id, so the header and slots use fresh data.
        /// Code 11 from TrumpEquipMode refreshes the bag cells, capacity and slots.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TrumpMode>.Instance)
            {
                if (code == 3)
                {
                    this.currentTrump = Singleton<TrumpMode>.Instance.GetTrumpById((uint)currentTrump.Id);
                    updateAll();
                    this.UpdateEquipInfo();
                }
            }
            else if (sender == Singleton<TrumpEquipMode>.Instance)
            {
                if (code == 11)
                {
                    UpdateGoodsInfo();
                    this.UpdateCapacity();
                    this.UpdateEquipInfo();
                }
            }
        }

        /// <summary>
        /// Read from TrumpOperationView on each use rather than stored here.
        /// </summary>
        bool IsOtherPet
        {
            get
            {
                return Singleton<TrumpOperationView>.Instance.IsOtherPet;
            }
        }

        public TrumpEquipView()
        {

        }

        public TrumpVo currentTrump;

        private UIScrollView scrollView;
        private UICenterOnChild centerOnChild;
        private UILabel lab_capacity;
        private UILabel lab_attDesc1;
        private UILabel lab_attDesc2;
        private Button btn_Composite;
		private Button btn_WearAll;
        private GameObject notSelfObj;

        /// <summary>
        /// Cells per bag page; with two pages this gives 50 cells.
        /// </summary>
        private const int PageItemNum = 25;
        private UIGrid pageViewGrid;
        private GameObject gridGOTemplete;
        public PCustomDataType.PGoods currentGoods;


        /// <summary>
        /// Maps a page number to the creator that builds that page's cells.
        /// </summary>
        private Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();
        /// <summary>
        /// Maps an absolute bag position (page * 25 + index) to its cell; OnAddComplete fills it.
        /// </summary>
        private Dictionary<int, BagItemView> posDic = new Dictionary<int, BagItemView>();


        private int _pageIndex;
        private Button currPageBtn;
        private List<ItemContainer> equipList = new List<ItemContainer>();

        /// <summary>
        /// Marks pages already filled by InitPageGrid; only the presence of a key matters.
        /// </summary>
        Dictionary<int, bool> gridInitedDic = new Dictionary<int, bool>();

        #region 连续操作
        vp_Timer.Handle rightClickHandle = new vp_Timer.Handle();
        vp_Timer.Handle leftClickHandle = new vp_Timer.Handle();
        #endregion
    }
}
