/*
 * Shows the skill-book goods in the player's inventory as a grid of cells and lets the player act
 * on them in one of two modes, fixed by the type passed to OpenView. In learn mode (type 1) the
 * player picks one book to learn or open in another view. In the other mode the player picks
 * several books whose rates are summed for an understand request. A rebuild runs on open and on
 * model updates: updateList gathers books and filter options, then UpdateScreen calls
 * SkillBookScreen to filter and sort them and setInfo fills the cells. Selections, enabled states
 * and the rate label are then kept in step by onItemClick, updateEnable and updateRate.
 */
namespace com.game.module.Trump
{
    using com.game.consts;
    using com.game.data;
    using com.game.Public.Message;
    using com.game.Public.Rules;
    using com.game.utils;
    using com.game.manager;
    using com.game.module.test;
    using com.game.vo;
    using Com.Game.Module.Role;
    using Com.Game.Module.Trump;
    using PCustomDataType;
    using System.Collections.Generic;
    using UnityEngine;

    internal class TrumpSkillUnderstandView : BaseView<TrumpSkillUnderstandView>
    {
        private UILabel labelRate;
        private UIGrid grid;

        /// <summary>
        /// Grid cells. The list starts with the cells already under the grid and only ever grows;
        /// extra cells are cleared, not removed.
        /// </summary>
        private List<Item> listItems;

        public const int SCREENTYPE_LEARN = 1;
        private UIWidgetContainer m_ScreenLvlObj;
        private UILabel lab_ScreenLvlObj;
        private UIWidgetContainer m_ScreenTypeObj;
        private UILabel lab_ScreenTypeObj;
        private UIWidgetContainer m_ScreenTypeSork;
        private GameObject m_ScreenTypeSorkSprite;
        /// <summary>
        /// True sorts by book level descending, false ascending; the sort button flips it.
        /// </summary>
        private bool m_ScreenSork = true;

        private UILabel m_Title;
        private Button btn_Understand;
        private Button btn_Learn;
        private Button btn_Yanxi;

        /// <summary>
        /// Selected filter key, a book level or a book type depending on mode. Zero means no
        /// filter, as set by the "all" entry.
        /// </summary>
        private uint m_ScreenValue;
        private Dictionary<uint, string> m_screenInfoType = new Dictionary<uint, string>();     //筛选Type
        private Dictionary<uint, string> m_screenInfoLvl = new Dictionary<uint, string>();      //筛选lvl
        /// <summary>
        /// Mode read by Init, panelID, the filters and each Item; 1 is learn mode and any other
        /// value uses the multi-select understand layout.
        /// </summary>
        public int m_ScreenType;
        private GameObject m_screeningTips;
        private GameObject m_screeningTipsItem;
        private UIGrid m_screeningTipsGrid;
        /// <summary>
        /// Pet-book table keyed by goods id, reloaded on every updateList; goods without an entry
        /// here get level 0 and ignore the filter.
        /// </summary>
        private Dictionary<uint, object> m_ScreenVolist;

        /// <summary>
        /// One entry per single book: a stack of three becomes three entries with count 1.
        /// </summary>
        private List<PGoods> listGoods;
        private List<PGoods> m_ScreenGoods;         //筛选后的数据

        public TrumpSkillUnderstandView()
        { }

        public override string url { get { return "UI/Trump/TrumpSkillUnderstandView.assetbundle"; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
        public override bool IsShowMoney { get { return true; } }

        public override int panelID
        {
            get
            {
                // The chosen id is passed to RulesView by the rule button, so each mode shows its
                // own help panel.
                if (m_ScreenType == SCREENTYPE_LEARN)
                {
                    return 128;
                }
                else
                {
                    return 234;
                }
            }
        }

        protected override void Init()
        {
            base.Init();
            FindInChild<Button>("btnClose").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o)
            {
                RulesView.instance.ShowWindow(panelID, null);
            };

            grid = FindInChild<UIGrid>("sv/grid");
            // Resets the scroll view every time the grid repositions, so a rebuilt list shows from
            // its start.
            grid.onReposition = FindInChild<UIScrollView>("sv").ResetPosition; ;

            labelRate = FindInChild<UILabel>("rate");
            m_screeningTips = FindChild("screeningTips");
            
            // The first child under items is both the "all" entry and the template cloned for
            // extra filter options.
            m_screeningTipsGrid = NGUITools.FindInChild<UIGrid>(m_screeningTips, "items");
            m_screeningTipsItem = NGUITools.FindChild(m_screeningTips, "items/0");

            m_screeningTips.SetActive(false);

            m_Title = FindInChild<UILabel>("bgs/Label");
            btn_Understand = FindInChild<Button>("btnUnderstand");
            btn_Learn = FindInChild<Button>("btnLearn");
            btn_Yanxi = FindInChild<Button>("btnYanxi");

            m_ScreenLvlObj = FindInChild<UIWidgetContainer>("screenlvl");
            lab_ScreenLvlObj = FindInChild<UILabel>("screenlvl/Label");
            m_ScreenLvlObj.onClick = delegate(GameObject o)
            {
                m_screeningTips.SetActive(true);
            };

            m_ScreenTypeObj = FindInChild<UIWidgetContainer>("screentype");
            lab_ScreenTypeObj = FindInChild<UILabel>("screentype/Label");
            m_ScreenTypeObj.onClick = delegate(GameObject o)
            {
                m_screeningTips.SetActive(true);
            };

            m_ScreenTypeSork = FindInChild<UIWidgetContainer>("screensork");
            m_ScreenTypeSork.onClick = delegate(GameObject o)
            {
                m_ScreenSork = !m_ScreenSork;
                this.UpdateScreen();
            };
            m_ScreenTypeSorkSprite = FindChild("screensork/Sprite");

            // Only one filter label is shown per mode: learn mode shows type filtering and sort,
            // the other mode shows level filtering and the rate.
            if (m_ScreenType == SCREENTYPE_LEARN)
            {
                m_Title.text = LanguageManager.GetWord("TrumpSkillUnderstandView_200");//宠物技能修习
                NGUITools.SetActive(labelRate, false);

                m_ScreenLvlObj.gameObject.SetActive(false);
                btn_Understand.gameObject.SetActive(false);

                m_ScreenTypeObj.gameObject.SetActive(true);
                m_ScreenTypeSork.gameObject.SetActive(true);
                btn_Learn.gameObject.SetActive(true);
                btn_Yanxi.gameObject.SetActive(true);
            }
            else
            {
                m_Title.text = LanguageManager.GetWord("TrumpSkillUnderstandView_300");//宠物技能洗炼
                NGUITools.SetActive(labelRate, true);

                m_ScreenLvlObj.gameObject.SetActive(true);
                btn_Understand.gameObject.SetActive(true);

                m_ScreenTypeObj.gameObject.SetActive(false);
                m_ScreenTypeSork.gameObject.SetActive(false);
                btn_Learn.gameObject.SetActive(false);
                btn_Yanxi.gameObject.SetActive(false);
            }

            btn_Understand.onClick = onUnderstand;
            btn_Learn.onClick = OnBtnLearnClick;
            // Takes the first chosen cell, opens TrumpSkillYanXi with the matching goods entry and
            // closes this view; with nothing chosen it only shows a message.
            btn_Yanxi.onClick = delegate(GameObject o)
            {
                foreach (Item item in listItems)
                {
                    if (item.Choose)
                    {
                        PGoods vo = listGoods.Find(delegate(PGoods lo)
                        {
                            return lo.goodsId == item.ItemContainer.GoodsId;
                        });
                        TrumpSkillYanXi.Instance.OpenView(vo);
                        CloseView();
                        return;
                    }
                }
                MessageManager.Show(LanguageManager.GetWord("TrumpSkillUnderstandView_400"), MessageManager.ShowType.NORMAL);
            };

            listItems = new List<Item>();
            // Wraps each cell already in the grid and clears it before any goods data is loaded.
            foreach (Transform child in grid.transform)
            {
                Item item = new Item();
                item.Init(child.gameObject);
                listItems.Add(item);

                setInfo(item);
            }
        }

        public void OpenView(int type = 0)
        {
            // Stored before base.OpenView so code run during and after opening sees the requested
            // mode.
            this.m_ScreenType = type;

            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // Rebuilds cells and filters, then shows the rate of the now-empty selection.
            updateList();
            updateRate();
        }

        /// <summary>
        /// Fills the filter dropdown from key/description pairs: child 0 is always "All", and
        /// options follow from child 1, reusing hidden children before cloning the template. With
        /// five children and seven options, children 1 to 4 are reused and three clones are added;
        /// children beyond the options stay hidden.
        /// </summary>
        private void InitScreen(Dictionary<uint, string> screenOptions)
        {
            for (int i = 0; i < m_screeningTipsGrid.transform.childCount; i++)
            {
                m_screeningTipsGrid.transform.GetChild(i).gameObject.SetActive(false);
            }

            m_screeningTipsGrid.transform.GetChild(0).gameObject.SetActive(true);

            // "All" sets the filter to zero and restores both default labels.
            NGUITools.FindInChild<UIWidgetContainer>(m_screeningTipsGrid.transform.GetChild(0).gameObject, null).onClick = delegate(GameObject o)
            {
                m_ScreenValue = 0;
                this.UpdateScreen();
                m_screeningTips.SetActive(false);
                lab_ScreenLvlObj.text = LanguageManager.GetWord("TrumpSkillUnderstandView_500");//等级
                lab_ScreenTypeObj.text = LanguageManager.GetWord("TrumpSkillUnderstandView_600");//类型
            };

            NGUITools.FindInChild<UILabel>(m_screeningTipsGrid.transform.GetChild(0).gameObject, "name").text = LanguageManager.GetWord("TrumpSkillUnderstandView_700");//全部

            int count = 1;
            GameObject child;
            foreach (KeyValuePair<uint, string> item in screenOptions)
            {
                if (count < m_screeningTipsGrid.transform.childCount)
                    child = m_screeningTipsGrid.transform.GetChild(count).gameObject;
                else
                    child = NGUITools.AddChild(m_screeningTipsGrid.gameObject, m_screeningTipsItem);
                // Copied into locals so each option's click handler keeps its own key and label
                // instead of the loop variable's last value.
                var screenValue = item.Key;
                child.SetActive(true);
                string labName = item.Value;

                NGUITools.FindInChild<UIWidgetContainer>(child, null).onClick = delegate(GameObject o)
                {
                    m_ScreenValue = screenValue;
                    this.UpdateScreen();
                    m_screeningTips.SetActive(false);
                    // Both labels are set because only the one for the current mode is visible.
                    lab_ScreenLvlObj.text = labName;
                    lab_ScreenTypeObj.text = labName;
                };

                NGUITools.FindInChild<UILabel>(child, "name").text = item.Value;

                count = count + 1;
            }
            m_screeningTipsGrid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Must be paired with the removal in CancelUpdateHandler so a closed view stops
            // receiving model updates.
            TrumpMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            TrumpMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            if (sender == TrumpMode.Instance)
            {
                // Either of these model codes triggers a full rebuild, which also clears every
                // selection through setInfo.
                if (code == 12 ||
                    code == 11)
                {
                    updateList();
                    updateRate();
                    updateEnable();
                }
            }
        }

        private void updateList()
        {
            // Rebuilds everything from scratch: book list, filter options and the book table, then
            // the dropdown and the cells.
            listGoods = new List<PGoods>();
            m_ScreenGoods = new List<PGoods>();
            this.m_screenInfoType.Clear();
            this.m_screenInfoLvl.Clear();
            this.m_ScreenVolist = BaseDataMgr.instance.GetDicByType<SysPetBookVo>();

            TrumpVo currTrump = TrumpSkillView.Instance.currentTrumpVo;

            foreach (PGoods item in GoodsMode.Instance.AllDic.Values)
            {
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(item.goodsId);
                if (vo == null)
                    continue;

                // Only items of this type and subtype with a non-zero value count as books; value
                // is later summed by getRate, so a zero-value book is never listed.
                if (vo.type == 5 && vo.subtype == 3 && vo.value != "0")
                {
                    for (int i = 0; i < item.count; i++)
                    {
                        PGoods ng = item.ShallowCopy();
                        ng.count = 1;
                        listGoods.Add(ng);
                    }
                }     
            }

            //筛选可用的宠物技能书，收集其类型和等级
            foreach (var item in listGoods)
            {
                // Filter options come only from books the current pet could use, so the dropdown
                // offers no option that would always show an empty grid; duplicate keys collapse
                // to one entry and the last description seen is kept.
                if (IsUseBook(currTrump, item))
                {
                    if (!m_ScreenVolist.ContainsKey(item.goodsId))
                    {
                        continue;
                    }
                    var bookVo = m_ScreenVolist[item.goodsId] as SysPetBookVo;
                    m_screenInfoType[bookVo.type] = bookVo.type_desc;
                    m_screenInfoLvl[bookVo.lvl] = bookVo.lvl_desc;
                }
            }

            if (m_ScreenType == SCREENTYPE_LEARN)
            {
                InitScreen(m_screenInfoType);
            }
            else
            {
                InitScreen(m_screenInfoLvl);
            }
            UpdateScreen();
        }

        /// <summary>
        /// Updates the sort arrow, re-filters, then writes the results into cells in order. It
        /// clones the first cell when there are more books than cells and clears leftover cells.
        /// With 6 cells and 9 books, 3 clones are added; with 6 cells and 4 books, cells 4 and 5
        /// are cleared. It relies on at least one cell existing.
        /// </summary>
        private void UpdateScreen()
        {
            if (this.m_ScreenSork)
            {
                m_ScreenTypeSorkSprite.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            }
            else
            {
                m_ScreenTypeSorkSprite.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
            }

            this.SkillBookScreen();

            int s_d = this.m_ScreenGoods.Count;         //筛选后的背包内技能卡牌数量
            int s_i = this.listItems.Count;             //面板上原有的位置数量

            int maxIndex = System.Math.Max(s_d, s_i);

            for (int i = 0; i < maxIndex; i++)
            {
                if (i >= s_d)
                {
                    setInfo(this.listItems[i]);
                }
                else
                {
                    if (i >= s_i)
                    {
                        // The clone copies the first cell's scale because AddChild places it under
                        // the grid with its own transform.
                        GameObject copy = NGUITools.AddChild(grid.gameObject, listItems[0].Go);
                        copy.transform.localScale = listItems[0].Go.transform.localScale;

                        Item item = new Item();
                        item.Init(copy);

                        listItems.Add(item);

                        setInfo(this.listItems[i], this.m_ScreenGoods[i]);
                    }
                    else
                    {
                        setInfo(this.listItems[i], this.m_ScreenGoods[i]);
                    }
                }
            }

            grid.Reposition();
        }

        /// <summary>
        /// 该技能是否能修习
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public bool IsUseBook(TrumpVo currTrump, PGoods v)
        {
            var item = BaseDataMgr.instance.GetDataById<SysItemVo>(v.goodsId);
            // The skill id is the first value parsed from the item's other field, and the same
            // parse is used in SkillBookScreen.
            uint skillId = uint.Parse(StringUtils.GetValueListFromString(item.other)[0]);
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
            // Outside learn mode every book is usable; in learn mode the rules here match the ones
            // SkillBookScreen applies per book.
            if (m_ScreenType == SCREENTYPE_LEARN)
            {//修炼
                //技能有没有学过
                if (currTrump.pTrump.gotSkills.Contains(skillId))
                {//学过
                    return false;
                }
                //卡牌等级是否小于修习等级
                if (currTrump.Level < item.lvl)
                {//大于
                    return false;
                }
                //宠物类型物攻不能使用识破技能，宠物类型魔攻不能使用除魔技能
                if (currTrump.AttType == Assets.Scripts.com.game.consts.AttType.phy && skillVo.key == 19)
                {//宠物物攻，技能识破
                    return false;
                }
                if (currTrump.AttType == Assets.Scripts.com.game.consts.AttType.mag && skillVo.key == 18)
                {//魔攻，技能除魔
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 筛选技能卡牌
        /// </summary>
        private void SkillBookScreen()
        {
            // Refills m_ScreenGoods from listGoods by applying the dropdown filter and then the
            // learnability rules, and sorts by book level. It reads the current pet from
            // TrumpSkillView, so that view's current pet must be set.
            this.m_ScreenGoods.Clear();
            TrumpVo currTrump = TrumpSkillView.Instance.currentTrumpVo;

            SysItemVo itemVo;
            SysSkillBaseVo skillVo;

            foreach (var item in listGoods)
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(item.goodsId);
                uint skillId = uint.Parse(StringUtils.GetValueListFromString(itemVo.other)[0]);
                skillVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
                //等级或类型
                if (this.m_ScreenValue != 0 && this.m_ScreenVolist.ContainsKey(item.goodsId))
                {
                    // Mode 0 filters on book level and mode 1 on book type, which matches the
                    // option dictionary InitScreen was built from.
                    if (this.m_ScreenType == 0 && (this.m_ScreenVolist[item.goodsId] as SysPetBookVo).lvl != this.m_ScreenValue ||
                        this.m_ScreenType == 1 && (this.m_ScreenVolist[item.goodsId] as SysPetBookVo).type != this.m_ScreenValue)
                        continue;
                }

                //筛选掉不可修习的技能
                if (m_ScreenType == SCREENTYPE_LEARN)
                {//修炼
                    //技能有没有学过
                    if (currTrump.pTrump.gotSkills.Contains(skillId))
                    {//学过
                        continue;
                    }
                    //卡牌等级是否小于修习等级
                    if (currTrump.Level < itemVo.lvl)
                    {//大于
                        continue;
                    }
                    //宠物类型物攻不能使用识破技能，宠物类型魔攻不能使用除魔技能
                    if (currTrump.AttType == Assets.Scripts.com.game.consts.AttType.phy && skillVo.key == 19)
                    {//宠物物攻，技能识破
                        continue;
                    }
                    if (currTrump.AttType == Assets.Scripts.com.game.consts.AttType.mag && skillVo.key == 18)
                    {//魔攻，技能除魔
                        continue;
                    }
                }

                this.m_ScreenGoods.Add(item);
            }

            if (this.m_ScreenSork)
            {//降序
                // The lambda's parameters are swapped so that subtracting the same way as the
                // ascending case gives descending order: levels 2 and 5 compare as 5 - 2 > 0,
                // putting the level-5 book first.
                m_ScreenGoods.Sort((PGoods o2, PGoods o1) => (int)(GetBookLvl(o1.goodsId) - GetBookLvl(o2.goodsId)));
            }
            else
            {//升序
                // Ascending by book level. Books without a SysPetBookVo entry sort as level 0.
                m_ScreenGoods.Sort((PGoods o1, PGoods o2) => (int)(GetBookLvl(o1.goodsId) - GetBookLvl(o2.goodsId)));
            }
        }

        private uint GetBookLvl(uint goodsId)
        {
            object vo;
            // Unknown goods ids give level 0, so they sort together at the low end.
            return m_ScreenVolist.TryGetValue(goodsId, out vo) ? (vo as SysPetBookVo).lvl : 0u;
        }

        /// <summary>
        /// Fills a cell with a book, or clears it and drops its click handler when vo is null.
        /// Enable is set before Choose because the Choose setter ignores changes on a disabled
        /// cell.
        /// </summary>
        private void setInfo(Item item, PGoods vo = null)
        {
            if (vo == null)
            {
                item.ItemContainer.Clear();
                item.ItemContainer.onClick = null;
            }
            else
            {
                item.ItemContainer.setGoods(vo.goodsId);
                item.ItemContainer.onClick = onItemClick;
                // The delete button routes to the same handler as a click, so it toggles the
                // chosen cell back off.
                item.OnDel = onItemClick;

                item.ItemContainer.updateGoodsSprite();

                item.ItemContainer.labelNumber.text = string.Empty;
            }

            item.Enable = true;
            item.Choose = false;
        }

        private void onItemClick(GameObject go)
        {
            // Cells are matched by their GameObject because the same handler serves every cell and
            // its delete button.
            Item item = listItems.Find(delegate(Item o) { return o.Go == go; });
            if (item != null)
            {
                // Learn mode is single-select: all cells are cleared and the clicked one is
                // chosen. The other mode toggles the clicked cell.
                if (m_ScreenType == SCREENTYPE_LEARN)
                {
                    foreach (Item i in listItems)
                    {
                        i.Choose = false;
                    }

                    item.Enable = true;
                    item.Choose = true;
                }
                else
                {
                    item.Choose = !item.Choose;
                }
            }

            updateEnable();

            updateRate();
        }

        /// <summary>
        /// Converts the summed rate to a whole percentage by dividing by 100 and truncating: a sum
        /// of 2550 shows as 25%, and the 10000 cap shows as 100%.
        /// </summary>
        private void updateRate()
        {
            uint rate = getRate();
            double f = rate * 0.01;
            rate = (uint)f;
            labelRate.text = ColorUtils.GetColorText("[8f602f]", LanguageManager.GetWord("TrumpSkillUnderstandView_100")) + ColorUtils.GetColorText("[4e321e]", rate + "%");
        }

        /// <summary>
        /// Sums the value field of every chosen cell's item and caps the sum at 10000. Choosing
        /// books worth 6000 and 5000 gives 10000, not 11000.
        /// </summary>
        private uint getRate()
        {
            uint rate = 0;
            foreach (Item item in listItems)
            {
                if (item.Choose)
                {
                    SysItemVo vo = BaseDataMgr.instance.getGoodsVo(item.ItemContainer.GoodsId);
                    rate = rate + uint.Parse(vo.value);
                }
            }
            rate = System.Math.Min(rate, 10000u);
            return rate;
        }

        private void updateEnable()
        {
            // The first chosen cell decides which cells stay selectable.
            Item chooseItem = listItems.Find(delegate(Item o) { return o.Choose; });
            if (chooseItem == null)
            {
                foreach (Item i in listItems)
                {
                    i.Enable = true;
                }
            }
            else
            {
                uint rate = getRate();
                // At the cap, or in single-select learn mode, every unchosen cell is disabled,
                // which also clears its choice flag.
                if (rate == 10000u || m_ScreenType == SCREENTYPE_LEARN)
                {
                    foreach (Item i in listItems)
                    {
                        if (!i.Choose)
                        {
                            i.Enable = false;
                        }
                    }
                }
                else
                {
                    // Below the cap only cells whose item has the same goods_price as the first
                    // chosen cell stay enabled, so one understand request mixes only books of
                    // equal price. Empty cells have no item and keep their current state.
                    SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(chooseItem.ItemContainer.GoodsId);
                    foreach (Item i in listItems)
                    {
                        SysItemVo vo = BaseDataMgr.instance.getGoodsVo(i.ItemContainer.GoodsId);
                        if (vo != null)
                        {
                            i.Enable = vo.goods_price == itemVo.goods_price;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups the chosen cells by goods id into counts. Three chosen cells of book A and one of
        /// book B send [{A,3},{B,1}]. With nothing chosen no request is sent.
        /// </summary>
        private void onUnderstand(GameObject go)
        {
            List<PKeyValue> vo = new List<PKeyValue>();
            foreach (Item item in listItems)
            {
                if (item.Choose)
                {
                    PKeyValue good = vo.Find(delegate (PKeyValue o) { return o.key == item.ItemContainer.GoodsId; });
                    if (good != null)
                        good.val++;
                    else
                    {
                        good = new PKeyValue();
                        good.key = item.ItemContainer.GoodsId;
                        good.val = 1;
                        vo.Add(good);
                    }

                }
            }

            if (vo.Count == 0)
                return;

            TrumpControl.Instance.SkillUnderstand(vo);
        }

        /// <summary>
        /// 学习技能
        /// </summary>
        /// <param name="go"></param>
        private void OnBtnLearnClick(GameObject go)
        {
            // Uses the first chosen cell, which in learn mode is the only one. It sends the id of
            // the first goods entry with the same goods id, along with the current pet's id
            // converted by long2int.
            Item item = listItems.Find(delegate(Item o) { return o.Choose; });
            if (item != null)
            {
                PGoods vo = listGoods.Find(delegate(PGoods o) { return o.goodsId == item.ItemContainer.GoodsId; });
                TrumpControl.Instance.SendLearnSkill(TrumpVo.long2int(TrumpSkillView.Instance.currentTrumpVo.Id), vo.id);
            }
        }

        /// <summary>
        /// One grid cell: an ItemContainer plus a choose marker and a delete button. It holds its
        /// own choose and enable flags.
        /// </summary>
        private class Item
        {
            public ItemContainer ItemContainer;
            public GameObject Go;
            private GameObject goChoose;
            private GameObject goDel;
            public UIWidgetContainer.VoidDelegate OnDel;

            private bool choose;
            private bool enable;

            public bool Choose
            {
                get { return choose; }

                set
                {
                    // A disabled cell refuses to change its choice, so callers must enable it
                    // first, as setInfo and Init do.
                    if (!Enable) return;

                    choose = value;
                    goChoose.SetActive(value);

                    // The delete button follows the choice only outside learn mode, where removing
                    // a book from a multi-book choice makes sense.
                    if(TrumpSkillUnderstandView.Instance.m_ScreenType == TrumpSkillUnderstandView.SCREENTYPE_LEARN)
                    {
                        goDel.SetActive(false);             //如果是学习技能就禁用删除按钮
                    }
                    else
                    {
                        goDel.SetActive(value);
                    }
                }
            }

            public bool Enable
            {
                get { return enable; }

                set
                {
                    // Disabling grays the cell and sets the choice flag straight to false,
                    // bypassing the Choose setter and its guard.
                    enable = value;
                    if (!value)
                    {
                        choose = false;
                        ItemContainer.setMaskColor(ColorConst.GRAY_COLOR);
                    }
                    else
                    {
                        ItemContainer.setMaskColor(ColorConst.WHITE_COLOR);
                    }
                }
            }

            public void Init(GameObject go)
            {
                Go = go;
                // Adds an ItemContainer to the cell if it has none and initializes it before the
                // flags below use it for mask colors.
                ItemContainer = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                goChoose = NGUITools.FindChild(go, "choose");
                goDel = NGUITools.FindChild(go, "del");
                NGUITools.FindInChild<UIWidgetContainer>(go, "del").onClick = del;

                Enable = true;
                Choose = false;
            }

            /// <summary>
            /// Passes the cell's own GameObject so the view's handler can find this Item in
            /// listItems.
            /// </summary>
            private void del(GameObject go)
            {
                if (OnDel != null)
                {
                    OnDel(Go);
                }
            }
        }
    }
}
