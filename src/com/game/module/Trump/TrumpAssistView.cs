/*
 * Runs the panel that picks which other trumps assist the current one. Init finds the widgets,
 * builds the `max` assist slots on the left and clones one right-side grid page per `pageNum`;
 * each page's 16 cells are built only once, and only when that page or the one before it is
 * centred. OpenView sets `currentTrump`, and HandleAfterOpenView refreshes the header, capacity,
 * slots and property text. Every change sends the complete new assist id list through
 * `TrumpControl.sendAssist`. DataUpdatedWithParam codes 14 and 13 then refresh the matching grid
 * cells and the slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Tips;
using com.game.vo;
using com.game.Public.Message;

namespace Com.Game.Module.Trump
{
    class TrumpAssistView : BaseView<TrumpAssistView>
    {
        private UIScrollView scrollView;
        private UIScrollView propScrollView;

        private UIGrid pageViewGrid;

        private UILabel leftProp;
        private UILabel rightProp;

        private GameObject gridGOTemplete;
        private UILabel lab_capacity;

        private GameObject notSelfObj;
        private GameObject right;

        /// <summary>
        /// Reports which page clone is centred; OnCenterFinish parses that clone's name back into a
        /// page index.
        /// </summary>
        private UICenterOnChild centerOnChild;

        private Button currPageBtn;

        private Button oneKeyAssist;
        private Button oneKeyDelete;

        private int _pageIndex = 0;

        /// <summary>
        /// Holds only grid cells that received a trump in OnAddComplete, so updateRightList can
        /// read `trumpVo.trumpId` on each without a null check.
        /// </summary>
        private List<TrumpContainer> items = new List<TrumpContainer>();

        /// <summary>
        /// Marks pages whose cells were already requested, so InitPageGrid builds each page only
        /// once even when ChangePage asks again.
        /// </summary>
        private Dictionary<int, bool> gridInitedDic = new Dictionary<int, bool>();

        /// <summary>
        /// Maps page index to the item creator on that page's clone; InitPage fills keys 0 to
        /// `pageNum - 1`.
        /// </summary>
        private Dictionary<int, ItemAsynCreater> pageViewDic = new Dictionary<int, ItemAsynCreater>();

        public TrumpVo currentTrump;

        /// <summary>
        /// Left-side slots in display order; slot n shows the nth id from
        /// `currentTrump.getAssits()`.
        /// </summary>
        private List<TrumpContainer> assists = new List<TrumpContainer>();

        /// <summary>
        /// Cells per page; with `pageNum` 2 the grid can show at most 2 * 16 = 32 trumps.
        /// </summary>
        private const int PageItemNum = 16;

        private const int pageNum = 2;

        /// <summary>
        /// Number of assist slots and the largest list OnClickOneKeyAssist builds or doAssist will
        /// send.
        /// </summary>
        private int max = 4;

        /// <summary>
        /// When true, InitPage leaves the grid empty, HideOtherPet swaps the right side for
        /// `notSelfObj`, and onItemClick ignores clicks.
        /// </summary>
        private bool IsOtherPet
        {
            get
            {
                return Singleton<TrumpOperationView>.Instance.IsOtherPet;
            }
        }

        public override int panelID
        {
            get
            {
                return 242;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            // The collections are cleared first because InitPage adds keys to `pageViewDic` with
            // Add, which throws on a duplicate key.
            assists.Clear();
            pageViewDic.Clear();
            gridInitedDic.Clear();
            this.propScrollView = this.FindInChild<UIScrollView>("attr/baseAttr");
            this.leftProp = this.FindInChild<UILabel>("attr/baseAttr/1");
            this.rightProp = this.FindInChild<UILabel>("attr/baseAttr/2");

            FindInChild<UIWidgetContainer>("left/rule").onClick = delegate (GameObject o)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };

            this.scrollView = this.FindInChild<UIScrollView>("right/content");
            this.pageViewGrid = this.FindInChild<UIGrid>("right/content/PageView");
            // The grid is disabled so it does not reposition the page clones; InitPage places each
            // clone itself at `i * cellWidth`.
            this.pageViewGrid.enabled = false;
            this.gridGOTemplete = FindChild("right/content/PageView/grid");
            // The template stays hidden so it never shows as a page; InitPage activates each
            // clone.
            gridGOTemplete.SetActive(false);
            this.lab_capacity = this.FindInChild<UILabel>("right/lab_capacity");

            this.notSelfObj = FindChild("notSelf");
            this.right = FindChild("right");

            this.centerOnChild = this.pageViewGrid.GetComponent<UICenterOnChild>();
            this.centerOnChild.onCenterFinish = new UICenterOnChild.OnCenterFinish(this.OnCenterFinish);
            // Slot objects are named "left/1" to "left/4", hence the 1-based loop up to `max`.
            for (int i = 1; i <= max; i++)
            {
                TrumpContainer view = NGUITools.AddMissingComponent<TrumpContainer>(FindChild("left/" + i)).initContainer(0.5f);
                view.onClick = new UIWidgetContainer.VoidDelegate(this.onItemClick);
                view.setTipsActive(false);
                assists.Add(view);
            }

            // This must run after `pageViewGrid`, the template and `centerOnChild` are set up,
            // because InitPage clones under that grid.
            this.InitPage();
            this.oneKeyAssist = this.FindInChild<Button>("right/oneKeyAssist");
            this.oneKeyDelete = this.FindInChild<Button>("right/oneKeyDelete");
            this.oneKeyAssist.onClick = new UIWidgetContainer.VoidDelegate(OnClickOneKeyAssist);
            this.oneKeyDelete.onClick = new UIWidgetContainer.VoidDelegate(OnClickOneKeyDelete);
        }

        /// <summary>
        /// A trump qualifies when its own canAssist holds, it is not the trump being assisted, and
        /// `checkIsChuZhan` is false for its pTrump id.
        /// </summary>
        private bool canAssist(TrumpVo vo)
        {
            return vo.canAssist() && vo != currentTrump && !Singleton<LingBaoGroupMode>.Instance.checkIsChuZhan(vo.pTrump.id);
        }

        /// <summary>
        /// A null assist list counts as "not an assist", so this returns false instead of throwing.
        /// </summary>
        private bool canRemove(TrumpVo vo)
        {
            List<uint> assits = currentTrump.pTrump.assistList;
            return assits != null && assits.Contains(vo.trumpId);
        }

        /// <summary>
        /// Keeps the existing assists in order and appends the top candidates after sorting by
        /// `sortTrumpByFight`. For example, with one assist already set and `max` 4, at most three
        /// ids are appended.
        /// </summary>
        private void OnClickOneKeyAssist(GameObject go)
        {
            List<TrumpVo> trumps = Singleton<TrumpMode>.Instance.AllTrumps;
            if (trumps == null || trumps.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpAssistView_200"), MessageManager.ShowType.NORMAL);
                return;
            }
            // Sorting a copy leaves the order of `AllTrumps` intact; OnAddComplete maps grid cells
            // to trumps by their position in that list.
            trumps = trumps.GetRange(0, trumps.Count);
            com.game.utils.SortUtils.sortTrumpByFight(trumps);
            List<uint> ownAsits = this.currentTrump.getAssits();
            if (ownAsits != null && ownAsits.Count >= max)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpAssistView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            // The copy lets ids be appended without changing the list that `getAssits` returned.
            List<uint> assits = ownAsits != null ? ownAsits.GetRange(0, ownAsits.Count) : new List<uint>();
            bool changedFlag = false;
            foreach (TrumpVo vo in trumps)
            {
                if (this.canAssist(vo) && vo.trumpId != currentTrump.trumpId)
                {
                    assits.Add(vo.trumpId);
                    changedFlag = true;
                }
                // This is checked after each candidate, so the loop stops as soon as the list
                // reaches `max`.
                if (assits.Count >= max)
                {
                    break;
                }
            }
            // Nothing was appended, so the same message as for an empty trump list is shown and
            // nothing is sent.
            if (!changedFlag)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpAssistView_200"), MessageManager.ShowType.NORMAL);
                return;
            }
            // The whole new list is sent, not just the added ids.
            Singleton<TrumpControl>.Instance.sendAssist(currentTrump.trumpId, assits);
        }

        private void OnClickOneKeyDelete(GameObject go)
        {
            List<uint> ownAssits = this.currentTrump.getAssits();
            if (ownAssits == null || ownAssits.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpAssistView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            // Sending an empty list clears every assist at once.
            Singleton<TrumpControl>.Instance.sendAssist(currentTrump.trumpId, new List<uint>());
        }

        /// <summary>
        /// Makes one page clone per `pageNum` and names each after its index, since OnCenterFinish
        /// parses those names. Page 0 is then filled synchronously so it is visible at once, and
        /// page 1 is filled asynchronously.
        /// </summary>
        private void InitPage()
        {
            items.Clear();
            for (int i = 0; i < pageNum; i++)
            {
                GameObject gridGO = NGUITools.AddChild(this.pageViewGrid.gameObject, gridGOTemplete);
                gridGO.SetActive(true);
                gridGO.name = i.ToString();
                gridGO.transform.localPosition = new UnityEngine.Vector3(i * this.pageViewGrid.cellWidth, 0, 0);
                ItemAsynCreater itemCreater = gridGO.AddComponent<ItemAsynCreater>();
                itemCreater.itemTemplete = NGUITools.FindChild(gridGO, "item");
                this.pageViewDic.Add(i, itemCreater);
                itemCreater.grid.enabled = false;
            }
            if (IsOtherPet)
            {
                return;
            }
            InitPageGrid(0, false);
            InitPageGrid(1);
        }

        private void HideOtherPet()
        {
            if (notSelfObj != null)
            {
                notSelfObj.SetActive(IsOtherPet);
            }
            if (this.right != null)
            {
                this.right.SetActive(!IsOtherPet);
            }
        }

        private void updateAll()
        {
            Singleton<TrumpInfoView>.Instance.setTrumpHeadInfo(FindChild("left/topleft"), this.currentTrump);
        }

        private void UpdateCapacity()
        {
            // Shows how many trumps exist against a fixed total.
            this.lab_capacity.text = Singleton<TrumpMode>.Instance.AllTrumps.Count + "/" + 32;
        }

        /// <summary>
        /// Slots past the end of the assist list get a null trump, which shows them as empty.
        /// Example: with two assists, slots 3 and 4 are cleared.
        /// </summary>
        private void UpdateTrumpInfo()
        {
            if (currentTrump == null)
            {
                return;
            }
            List<uint> assits = currentTrump.getAssits();
            int index = 0;
            foreach (TrumpContainer tv in assists)
            {
                TrumpVo tvo = null;
                if (assits != null && assits.Count > index)
                {
                    tvo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(assits[index]);
                }
                tv.setTrumpVO(tvo, false);
                index++;
            }
            Dictionary<PropertyConst, long> assistProperties = TrumpLogic.calcOwnAssistTrumpsAllProperty(this.currentTrump);
            // Only the two entries of the returned array are used, one for each label.
            string[] attrstr = formatAttr(assistProperties, this.currentTrump.AttType);
            this.leftProp.text = attrstr[0];
            this.rightProp.text = attrstr[1];
        }

        /// <summary>
        /// Skips `hurt` and `hurt_add` always, the `_p` hurt keys for magic types and the `_m` hurt
        /// keys for physical types. It also skips any non-positive value and `revenge` and `combo`.
        /// Each remaining pair becomes one formatted line, ending in a newline, using a full-width
        /// colon separator and appended to the first string in sorted order.
        /// </summary>
        private string[] formatAttr(Dictionary<PropertyConst, long> dic, AttType type)
        {
            List<KeyValuePair<PropertyConst, long>> sortedProperties = TrumpLogic.sortProperty(dic);

            string leftStr = string.Empty;
            string rightStr = string.Empty;
            bool isLeft = true;
            foreach (KeyValuePair<PropertyConst, long> kv in sortedProperties)
            {
                if (kv.Key == PropertyConst.hurt || kv.Key == PropertyConst.hurt_add)
                {
                    continue;
                }
                if (type == AttType.mag)
                {
                    if (kv.Key == PropertyConst.hurt_p || kv.Key == PropertyConst.hurt_add_p)
                    {
                        continue;
                    }
                }
                if (type == AttType.phy)
                {
                    if (kv.Key == PropertyConst.hurt_m || kv.Key == PropertyConst.hurt_add_m)
                    {
                        continue;
                    }
                }
                if (kv.Value <= 0 || kv.Key == PropertyConst.revenge || kv.Key == PropertyConst.combo)
                {
                    continue;
                }
                // The value is positive by this point, so the cast to ulong keeps it unchanged.
                string attrLine = VoUtils.RoleAttrFormat(kv.Key, (ulong)kv.Value, true, true, true, "：") + "\n";
                leftStr = leftStr + attrLine;
                isLeft = !isLeft;
            }
            return new string[] { leftStr, rightStr };
        }

        protected override void HandleAfterOpenView()
        {
            // This runs after OpenView has set `currentTrump`, which all four refresh steps read.
            this.updateAll();
            this.UpdateCapacity();
            this.UpdateTrumpInfo();
            this.HideOtherPet();
        }

        /// <summary>
        /// Code 14 carries a list of changed trump ids, and code 13 carries one TrumpVo whose
        /// assists changed. Only the current trump's change refreshes the slots.
        /// </summary>
        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 14:
                    List<uint> ids = (List<uint>)param;
                    // updateRightList removes matched ids from this same list object.
                    this.updateRightList(ids);
                    break;
                case 13:
                    TrumpVo vo = (TrumpVo)param;
                    if (vo.trumpId == this.currentTrump.trumpId)
                    {
                        UpdateTrumpInfo();
                    }
                    break;
            }
        }

        /// <summary>
        /// Each filled cell whose id is in `trumpIds` has its tag and enabled state refreshed.
        /// Matched ids are removed, so the scan ends once all are found. Example: [5, 9] stops
        /// right after the cell for 9. An empty list stops after the first cell.
        /// </summary>
        private void updateRightList(List<uint> trumpIds)
        {
            foreach (TrumpContainer tv in this.items)
            {
                int index = trumpIds.IndexOf(tv.trumpVo.trumpId);
                if (index != -1)
                {
                    trumpIds.RemoveAt(index);
                    this.updateItemView(tv);
                }
                if (trumpIds.Count == 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// When the trump changes, the old and new ids are both refreshed, because updateItemView
        /// disables the cell of `currentTrump`. The field is assigned before the refresh so that
        /// comparison uses the new trump. Reopening with the same trump refreshes nothing.
        /// </summary>
        public void OpenView(TrumpVo vo)
        {
            List<uint> ids = new List<uint>();

            if (vo != this.currentTrump)
            {
                if (vo != null)
                {
                    ids.Add(vo.trumpId);
                }
                if (this.currentTrump != null)
                {
                    ids.Add(currentTrump.trumpId);
                }
                this.currentTrump = vo;
            }

            this.updateRightList(ids);
            base.OpenView();
        }

        private void OnCenterFinish()
        {
            // An inactive centred object is ignored, because only the active page clones have
            // numeric names.
            if (!this.centerOnChild.centeredObject.activeSelf)
            {
                return;
            }
            try
            {
                int i = int.Parse(this.centerOnChild.centeredObject.name);
                this.ChangePage(i);
            }
            catch (System.Exception)
            {
                // A name that does not parse is logged and the page stays as it was.
                UnityEngine.Debug.Log("ChangePage error:" + this.centerOnChild.centeredObject.name);
            }
        }

        /// <summary>
        /// Page buttons are named 1-based, so page 0 highlights "pageBar/1". The previous button is
        /// restored before the new one is looked up.
        /// </summary>
        public void ChangePage(int page)
        {
            _pageIndex = page;
            if (this.currPageBtn != null)
            {
                NGUITools.SetActive(this.currPageBtn.background, true);
                NGUITools.SetActive(this.currPageBtn.highLight, false);
            }
            this.currPageBtn = this.FindInChild<Button>("right/pageBar/" + (page + 1));
            if (this.currPageBtn != null)
            {
                NGUITools.SetActive(this.currPageBtn.background, false);
                NGUITools.SetActive(this.currPageBtn.highLight, true);
            }

            InitPageGrid(page);
            // The following page is prepared ahead; InitPageGrid ignores an index past the last
            // page.
            InitPageGrid(page + 1);

            // Re-centring only when needed stops CenterOn from firing OnCenterFinish again and
            // looping back into this method.
            if (this.centerOnChild.centeredObject != this.pageViewDic[page].gameObject)
            {
                this.centerOnChild.CenterOn(this.pageViewDic[page].transform);
            }
        }

        /// <summary>
        /// Returns for out-of-range or already-built pages. Otherwise it queues `PageItemNum`
        /// cells, each carrying a tuple of the grid, the cell index and the page.
        /// </summary>
        private void InitPageGrid(int page, bool isAsyn = true)
        {
            if (page < 0 || page >= pageNum)
            {
                return;
            }
            if (this.gridInitedDic.ContainsKey(page))
            {
                return;
            }
            this.gridInitedDic.Add(page, true);
            ItemAsynCreater gridCreater = this.pageViewDic[page];
            for (int i = 0; i < PageItemNum; i++)
            {
                com.game.Public.core.Tuple<UIGrid, int, int> tuple = new com.game.Public.core.Tuple<UIGrid, int, int>(gridCreater.grid, i, page);
                if (isAsyn)
                {
                    gridCreater.AddAsyn<TrumpContainer>(this.OnAddComplete, tuple);
                }
                else
                {
                    gridCreater.Add<TrumpContainer>(this.OnAddComplete, tuple);
                }
            }
        }

        private void OnAddComplete(TrumpContainer itemView, object parm)
        {
            com.game.Public.core.Tuple<UIGrid, int, int> tuple = (com.game.Public.core.Tuple<UIGrid, int, int>)parm;
            // Cells are 75 units apart with the first column at -110. If `maxPerLine` were 4, cell
            // 5 would land at column 1, row 1: x = 75 - 110 = -35, y = -75.
            float px = ((tuple.item2 % tuple.item1.maxPerLine) * 75) - 110;
            itemView.transform.localPosition = new UnityEngine.Vector3(px, (tuple.item2 / tuple.item1.maxPerLine) * -75, 0);
            itemView.transform.localScale = UnityEngine.Vector3.one * 0.8f;
            itemView.gameObject.name = tuple.item2.ToString();

            itemView.setTipsActive(false);
            // Page-wide index into `AllTrumps`; page 1, cell 3 gives 1 * 16 + 3 = 19. An index
            // past the list's end leaves the cell empty.
            int count = tuple.item3 * PageItemNum + tuple.item2;
            TrumpVo vo = null;
            if (Singleton<TrumpMode>.Instance.AllTrumps.Count > count)
            {
                vo = Singleton<TrumpMode>.Instance.AllTrumps[count];
            }
            itemView.initContainer(0);
            itemView.setTrumpVO(vo, false);

            updateItemView(itemView);

            itemView.onClick = this.onItemClick;
            // Only cells holding a trump are tracked, which is what updateRightList relies on.
            if (vo != null)
            {
                this.items.Add(itemView);
            }
        }

        /// <summary>
        /// The assist tag takes priority over the `checkIsChuZhan` tag. A cell is enabled only if
        /// its trump passes canAssist and is not the current trump; an empty cell only has its tag
        /// hidden.
        /// </summary>
        private void updateItemView(TrumpContainer itemView)
        {
            if (itemView.trumpVo == null)
            {
                NGUITools.FindChild(itemView.gameObject, "tag").SetActive(false);
            }
            else
            {
                UISprite tag = NGUITools.FindInChild<UISprite>(itemView.gameObject, "tag");
                if (itemView.trumpVo.isAssist())
                {
                    NGUITools.SetActive(tag, true);
                    tag.spriteName = "zhuzhenzhong";
                }
                else if (Singleton<LingBaoGroupMode>.Instance.checkIsChuZhan(itemView.trumpVo.pTrump.id))
                {
                    NGUITools.SetActive(tag, true);
                    tag.spriteName = "chuzhan";
                }
                else
                {
                    NGUITools.SetActive(tag, false);
                }
                bool isEnabled = itemView.trumpVo.canAssist() && itemView.trumpVo != currentTrump;
                itemView.setEnabled(isEnabled);
            }
        }

        private bool canOperate(TrumpVo vo)
        {
            return canAssist(vo) || canRemove(vo);
        }

        private void onItemClick(GameObject go)
        {
            if (IsOtherPet)
            {
                return;
            }
            // Both the slots and the grid cells register this handler, so the clicked container is
            // a TrumpContainer.
            TrumpContainer itemView = (TrumpContainer)UIWidgetContainer.current;
            if (itemView.trumpVo == null)
            {
                return;
            }
            // A click is dropped only when the trump can be neither added nor removed and its icon
            // is already gray.
            if (!canOperate(itemView.trumpVo) && itemView.spriteIcon.IsGray)
            {
                return;
            }

            Singleton<TrumpAssistTipsView>.Instance.openViewByTrumpVo(itemView.trumpVo);
            // The callback is replaced on every click, so it always acts on the last clicked
            // trump. Trumps flagged by `checkIsChuZhan` go through an OK/Cancel alert first.
            Singleton<TrumpAssistTipsView>.Instance.callBack = delegate ()
            {
                if (Singleton<LingBaoGroupMode>.Instance.checkIsChuZhan(itemView.trumpVo.pTrump.id))
                {
                    com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TrumpAssistView_600"), "OK_CANCEL", delegate ()
                    {
                        doAssist(itemView.trumpVo);
                    }, string.Empty, null, string.Empty);
                }
                else
                {
                    doAssist(itemView.trumpVo);
                }
            };
        }

        /// <summary>
        /// Toggles one trump: it is removed if it is already an assist and appended otherwise.
        /// Example: from [3, 7], trump 7 gives [3] and trump 9 gives [3, 7, 9]. A result longer
        /// than `max` shows a message and sends nothing.
        /// </summary>
        private void doAssist(TrumpVo vo)
        {
            List<uint> ownAssits = this.currentTrump.getAssits();
            List<uint> assits = new List<uint>();
            foreach (uint id in ownAssits)
            {
                if (id != vo.trumpId)
                {
                    assits.Add(id);
                }
            }
            if (!ownAssits.Contains(vo.trumpId))
            {
                assits.Add(vo.trumpId);
            }
            if (assits.Count > max)
            {
                MessageManager.Show(LanguageManager.GetWord("TrumpAssistView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            Singleton<TrumpControl>.Instance.sendAssist(this.currentTrump.trumpId, assits);
        }
    }
}
