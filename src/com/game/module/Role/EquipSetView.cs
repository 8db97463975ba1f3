/*
 * Shows the role's equipment sets: a tab for each owned set and at most one set that can be
 * bought, the slots of the selected set, equippable bag goods, and pop-ups for attribute totals
 * and suit bonuses. curEquipSet is the shared state. Init seeds it from the worn set and OnTabel
 * changes it. The slot list, the use button, both pop-ups and bag clicks all read it. On open,
 * tabs are built before the bag list. Model events registered in RegisterUpdateHandler refresh the
 * slots, bag or tabs, and CancelUpdateHandler removes the same three handlers.
 */
using System.Collections.Generic;
using com.game.vo;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.core;
using com.game.Public.Rules;
using Com.Game.Module.Tips;
using UnityEngine;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Role
{
    internal class EquipSetView : BaseView<EquipSetView>
    {
        #region Init
        public override string url { get { return "UI/Role/EquipSetView.assetbundle"; } }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy { get { return true; } }

        public override int panelID { get { return 265; } }

        private UIScrollView SuitScrollView;
        private UILabel SuitNoTxt;
        private Button btn_use;

        private List<ItemContainer> equipList = new List<ItemContainer>();
        /// <summary>
        /// The 1-based number of the set being viewed, which can differ from the worn set in
        /// MeVo.instance.EquipSet.
        /// </summary>
        public byte curEquipSet;
        /// <summary>
        /// The tab last accepted as a real selection; OnTabel switches it back on when a set that
        /// is not yet owned is clicked.
        /// </summary>
        private UIToggle curTabel;
        protected override void Init()
        {
            curEquipSet = MeVo.instance.EquipSet;

            FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseView(); };
            FindInChild<UIWidgetContainer>("rule").onClick = delegate { RulesView.instance.ShowWindow(panelID); };

            btn_use = FindInChild<Button>("btn_use");
            // Asks the control to switch to the viewed set; UpdateBtnUse shows the button only
            // when that set differs from the worn one.
            btn_use.onClick = delegate
            {
                Singleton<EquipSetControl>.Instance.SwitchEquip(curEquipSet);
            };
            

            var suitTips = FindChild("suitTips");
            suitTips.SetActive(false);
            SuitNoTxt = NGUITools.FindInChild<UILabel>(suitTips.gameObject, "nosuittxt");
            SuitNoTxt.text = string.Format("[7c7c7c]{0}[-]", LanguageManager.GetWord("RolePropView_100"));
            SuitScrollView = NGUITools.FindInChild<UIScrollView>(suitTips.gameObject, "ScrolView");
            NGUITools.FindInChild<Button>(suitTips.gameObject, "btn_close").onClick = delegate { suitTips.SetActive(false); };
            // The suit list is rebuilt for the currently viewed set each time its pop-up opens.
            FindInChild<Button>("btn_suit").onClick = delegate
            {
                ShowSuitInfo();
                suitTips.SetActive(true);
            };
            FindInChild<Button>("btn_atts").onClick = delegate
            {
                ShowCurAtts();
            };


            // Each child of the equipList grid becomes one slot container, in child order;
            // InitDefalutEquipItem later reads the child names as 1-based slot numbers.
            var grid = FindChild("equipList");
            equipList.Clear();
            foreach (Transform item in grid.transform)
            {
                equipList.Add(NGUITools.AddMissingComponent<ItemContainer>(item.gameObject).initContainer());
            }
        }

        /// <summary>
        /// The use button is hidden while the viewed set is the worn set.
        /// </summary>
        void UpdateBtnUse()
        {
            btn_use.SetActive(!(MeVo.instance.EquipSet == curEquipSet));
        }

        void ShowCurAtts()
        {
            var tips = FindChild("attsTips");
            // The close handler is reassigned on every open, replacing the earlier one.
            FindInChild<Button>("attsTips/btn_close").onClick = delegate
            {
                tips.SetActive(false);
            };
            // Positions 10 to 13 are left out of the totals. Every other item of the viewed set
            // adds its base properties for its slot plus both appraisal lists.
            var curequips = Singleton<RoleMode>.Instance.equipList.FindAll(e => e.set == curEquipSet && e.pos != 12 && e.pos != 13 && e.pos != 10 && e.pos != 11);
            // For each property, item1 sums flat values and item2 sums percent values.
            Dictionary<PropertyConst, Tuple<int, uint>> curAtt = new Dictionary<PropertyConst, Tuple<int, uint>>();
            foreach (var item in curequips)
            {
                var equipPos = Singleton<RoleMode>.Instance.GetEquipPos(item.pos);
                AddProperty(curAtt, GoodsConst.GetEquipPropertyInt(item, equipPos));
                AddProperty(curAtt, item.equip[0].appraiseAttr);
                AddProperty(curAtt, item.equip[0].holyAppraiseAttr);
            }
            var curTxt = string.Empty;

            // The first pass lists flat values in enum order and the second pass lists percent
            // values, so every flat line comes before any percent line.
            foreach (PropertyConst type in System.Enum.GetValues(typeof(PropertyConst)))
            {
                if (curAtt.ContainsKey(type))
                {
                    string propertyStr = null;
                    string AttrStr = null;
                    Tuple<int, uint> attr = curAtt[type];
                    int flatValue = attr.item1;
                    if (flatValue != 0)
                    {
                        switch (type)
                        {
                            case PropertyConst.att_p_min:
                                {
                                    propertyStr = PlayerConst.getPropertyNameById(type);
                                    // The max is read from the next enum value, so min 120 and max
                                    // 180 show as one line, 120-180.
                                    if (curAtt.ContainsKey(type + 1))
                                    {
                                        AttrStr = flatValue + "-" + curAtt[type + 1].item1;
                                    }
                                    else
                                    {
                                        AttrStr = flatValue.ToString();
                                    }
                                }
                                break;
                            case PropertyConst.att_p_max:
                                {
                                    // Inside the foreach, continue moves on to the next property,
                                    // so the max never gets a line of its own.
                                    continue;
                                }
                            case PropertyConst.att_m_min:
                                {
                                    propertyStr = PlayerConst.getPropertyNameById(type);
                                    if (curAtt.ContainsKey(type + 1))
                                    {
                                        AttrStr = flatValue + "-" + curAtt[type + 1].item1;
                                    }
                                    else
                                    {
                                        AttrStr = flatValue.ToString();
                                    }
                                }
                                break;
                            case PropertyConst.att_m_max:
                                {
                                    continue;
                                }
                            case PropertyConst.cd_reduce_1:
                            case PropertyConst.cd_reduce_2:
                            case PropertyConst.cd_reduce_3:
                            case PropertyConst.cd_reduce_4:
                                {

                                    // The four cd_reduce values map to skills 1 to 4 of the
                                    // player's job by their offset from cd_reduce_1. The value is
                                    // in thousandths and is shown to one decimal, so 1500 becomes
                                    // 1.5.
                                    propertyStr = string.Format(PlayerConst.getPropertyNameById(type, false), Singleton<SkillMode>.Instance.GetSkillName(MeVo.instance.job, (byte)((int)type - (int)PropertyConst.cd_reduce_1 + 1)));
                                    AttrStr = (flatValue / 1000f).ToString("0.0") + LanguageManager.GetWord("ConstellationView_200");
                                }
                                break;
                            case PropertyConst.hit:
                            case PropertyConst.dodge:
                            case PropertyConst.crit:
                            case PropertyConst.flex:
                            case PropertyConst.hurt_re_p:
                            case PropertyConst.hurt_re_m:
                            case PropertyConst.def_ignore:
                                {
                                    propertyStr = PlayerConst.getPropertyNameById(type, false);
                                    // Integer division drops the remainder, so 1250 shows as 12%.
                                    AttrStr = flatValue / 100 + "%";
                                }
                                break;
                            default:
                                {
                                    propertyStr = PlayerConst.getPropertyNameById(type, false);
                                    AttrStr = flatValue.ToString();
                                }
                                break;
                        }
                        curTxt += propertyStr + "：" + AttrStr + "\n";
                    }
                }
            }
            foreach (PropertyConst type in System.Enum.GetValues(typeof(PropertyConst)))
            {
                if (curAtt.ContainsKey(type))
                {
                    string propertyStr = null;
                    string AttrStr = null;
                    Tuple<int, uint> attr = curAtt[type];
                    uint percentValue = attr.item2;
                    if (percentValue != 0)
                    {
                        propertyStr = PlayerConst.getPropertyNameById(type, false);
                        // Percent totals use the same integer division, so 350 shows as 3%.
                        AttrStr = percentValue / 100 + "%";
                        curTxt += propertyStr + "：" + AttrStr + "\n";
                    }

                }
            }
            var curAttNum = FindInChild<UILabel>("attsTips/ScrolView/txt");
            curAttNum.text = curTxt;
            tips.SetActive(true);
        }

        /// <summary>
        /// Adds a base property map to the totals as flat values. Zero entries are skipped, so they
        /// never create a key.
        /// </summary>
        void AddProperty(Dictionary<PropertyConst, Tuple<int, uint>> all, Dictionary<PropertyConst, int> gp)
        {
            foreach (var key in gp.Keys)
            {
                if (gp[key] == 0) continue;

                if (all.ContainsKey(key))
                {
                    Tuple<int, uint> total = all[key];
                    total.item1 += gp[key];
                    all[key] = total;
                }
                else
                {
                    all.Add(key, new Tuple<int, uint>(gp[key], 0));
                }
            }
        }
        /// <summary>
        /// Adds appraisal entries, sending each to the percent or the flat total according to
        /// isPerc. Entries with value zero are skipped.
        /// </summary>
        void AddProperty(Dictionary<PropertyConst, Tuple<int, uint>> all, List<PCustomDataType.PEquipAppraise> attrs)
        {
            foreach (var attr in attrs)
            {
                if (attr.val== 0) continue;

                if (all.ContainsKey((PropertyConst)attr.type))
                {
                    Tuple<int, uint> total = all[(PropertyConst)attr.type];
                    if (attr.isPerc)
                        total.item2 += attr.val;
                    else
                        total.item1 += (int)attr.val;
                    all[(PropertyConst)attr.type] = total;
                }
                else
                {
                    Tuple<int, uint> total = new Tuple<int, uint>();
                    if (attr.isPerc)
                        total.item2 = (uint)attr.val;
                    else
                        total.item1 = (int)attr.val;

                    all.Add((PropertyConst)attr.type, total);
                }
            }

        }

        /// <summary>
        /// Fills the suit pop-up with one row for each suit in the viewed set, ordered by suit id.
        /// Each tier is coloured by whether the suit's value reaches that tier's key.
        /// </summary>
        void ShowSuitInfo()
        {
            // item0 is a hidden template; new rows are cloned from it when the existing children
            // run out.
            var rowTemplate = NGUITools.FindChild(SuitScrollView.gameObject, "item0");
            rowTemplate.SetActive(false);

            var suits = Singleton<RoleMode>.Instance.GetSuitDic(curEquipSet);
            int i = 0;
            // Every row is hidden first, so rows left over from a set with more suits stay hidden.
            for (i = 0; i < SuitScrollView.transform.childCount; i++)
            {
                SuitScrollView.transform.GetChild(i).gameObject.SetActive(false);
            }
            if (suits.Count == 0)
            {
                SuitNoTxt.gameObject.SetActive(true);
                return;
            }

            SuitNoTxt.gameObject.SetActive(false);
            i = 0;
            string tiersText = string.Empty;
            var pos = Vector3.zero;
            var ordersuit = new List<KeyValuePair<int, int>>();
            foreach (var item in suits)
            {
                ordersuit.Add(item);
            }
            // Sorting by ascending suit id means the row order does not depend on dictionary
            // enumeration.
            ordersuit.Sort((KeyValuePair<int, int> a, KeyValuePair<int, int> b) =>
            {
                return a.Key - b.Key;
            });
            foreach (var item in ordersuit)
            {
                GameObject row;
                // i counts the rows used and indexes the existing children, so child i is reused
                // before any clone is added.
                if (i < SuitScrollView.transform.childCount)
                {
                    row = SuitScrollView.transform.GetChild(i++).gameObject;
                }
                else
                {
                    i++;
                    row = NGUITools.AddChild(SuitScrollView.gameObject, rowTemplate);
                }
                row.SetActive(true);
                var nameLabel = NGUITools.FindInChild<UILabel>(row, "suitname");
                var tiersLabel = NGUITools.FindInChild<UILabel>(row, "suittxt");
                var suitTiers = BaseDataMgr.instance.getSuitAttrVo(item.Key);
                var first = true;
                // The first tier supplies the suit name. With a suit value of 3 and tiers keyed 2
                // and 4, tier 2 is green and tier 4 is grey.
                foreach (var tier in suitTiers)
                {
                    if (first)
                    {
                        first = false;
                        nameLabel.text = string.Format("[FED600]{0}[-]", tier.Value.name + LanguageManager.GetWord("RolePropView_400"));
                    }
                    if (item.Value >= tier.Key)
                    {
                        tiersText += string.Format("[00d124]{0}[-]", GetSuitString(tier.Value) + "\n");
                    }
                    else
                    {
                        tiersText += string.Format("[7c7c7c]{0}[-]", GetSuitString(tier.Value)) + "\n";
                    }
                }
                tiersLabel.text = tiersText;
                tiersText = string.Empty;
                row.transform.localPosition = pos;
                // Rows are stacked by hand: each next row starts below this one by the sum of its
                // two label heights.
                pos.y -= nameLabel.height + tiersLabel.height;
            }
            SuitScrollView.ResetPosition();
        }
        string GetSuitString(SysSuitAttrVo SuitVo)
        {
            string txt = string.Empty;
            if (SuitVo.skill == 0)
            {
                // attr holds the property at index 0, a selector at index 1 and the amount at
                // index 2. Selector 0 prints the amount as it is; any other selector divides it by
                // 100, so 250 becomes 2.5.
                switch ((int)SuitVo.attr[1])
                {

                    case 0:
                        txt = string.Format(LanguageManager.GetWord("RolePropView_500"), SuitVo.need, VoUtils.GetRoleAttr((int)SuitVo.attr[0]), SuitVo.attr[2]);
                        break;
                    case 1:
                    case 2:
                    default:
                        txt = string.Format(LanguageManager.GetWord("RolePropView_600"), SuitVo.need, VoUtils.GetRoleAttr((int)SuitVo.attr[0]), (float)SuitVo.attr[2] / 100f);
                        break;
                }
            }
            else
            {
                // A non-zero skill replaces the attribute text with that skill's description.
                var vo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)SuitVo.skill);
                txt = string.Format(LanguageManager.GetWord("RolePropView_700"), SuitVo.need, vo.desc);
            }
            return txt;
        }
        #endregion

        #region 布局刷新
        /// <summary>
        /// UpdateTab only builds the tabs. The slots and the use button are filled by OnTabel when
        /// a tab's state turns on.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateTab();
            UpdateBagList();
        }

        void InitDefalutEquipItem()
        {
            foreach (var item in equipList)
            {
                // Slot child names are 1-based numbers, so the name label uses index minus one. A
                // name that is not a number makes int.Parse throw.
                var index = int.Parse(item.name);
                item.FindInChild<UILabel>("pos").text = GoodsConst.GetEquipIndexName(index - 1);
                item.isEnabled = false;
                item.background.color = Color.white;
                item.Clear();
            }
        }

        void UpdateEquipList()
        {
            // All slots are reset first, so a slot with nothing in the viewed set stays empty and
            // disabled.
            var curequips = Singleton<RoleMode>.Instance.equipList.FindAll(e => e.set == curEquipSet);
            InitDefalutEquipItem();
            foreach (var item in curequips)
            {
                var equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
                // Items with no equipment config, or whose slot index has no container, are
                // skipped.
                if (equipVo == null)
                {
                    continue;
                }
                var index = GoodsConst.EquipVoPos2Index(equipVo.pos);
                if (index >= equipList.Count)
                {
                    continue;
                }
                var CurItem = equipList[index];
                CurItem.setTipsActive(false);
                CurItem.setGoods(item.goodsId, item.id, true);
                CurItem.updateGoodsSprite();
                CurItem.GoodsInfo = item;
                CurItem.FindInChild<UILabel>("pos").text = string.Empty;
                CurItem.isEnabled = true;
                CurItem.onClick = onEquipClicked;
                CurItem.setMaskColor(Color.white);
                CurItem.setEquipEffect(Singleton<RoleMode>.Instance.GetEquipPos(item.pos));
                CurItem.FindInChild<UISprite>(ItemContainer.IC_COLOR_BORDER).spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(equipVo.color);
            }
        }

        private void onEquipClicked(GameObject go)
        {
            ItemContainer itemContainer = go.GetComponent<ItemContainer>();

            // Set 1 gets a view-only tip. Other sets get a take-off button that closes the tip and
            // requests removing the item from the viewed set.
            if (curEquipSet == 1)
            {
                Singleton<EquiptTipsView>.Instance.OpenViewByVo(itemContainer.GoodsInfo, EquiptTipsState.EquipListShow, PopupRule.A_AutoRule, go, 0, false);
            }
            else
            {
                Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("EquipSetView_100"), (ojj) =>
                {
                    Singleton<EquiptTipsView>.Instance.CloseView();
                    Singleton<Com.Game.Module.Equip.Equip1Control>.Instance.requestTakeOffEquip(itemContainer.Id, curEquipSet);
                });
                Singleton<EquiptTipsView>.Instance.OpenViewByVo(itemContainer.GoodsInfo, EquiptTipsState.FuncBtns, PopupRule.A_AutoRule, go, 0, false);
            }

        }
        void UpdateTab()//套装tab
        {
            // Price row 4807 lists the diamond cost of each extra set: diam[0] for tab 1, diam[1]
            // for tab 2, and so on. Tab 0 is free.
            var priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4807u);
            var grid = FindInChild<UIGrid>("tab/grid");

            var spt = FindInChild<UIToggle>("tab/grid/0");
            List<UIToggle> tabToggles = new List<UIToggle>();
            tabToggles.Add(spt);

            // Adds tabs until one past the owned count or the end of diam. With 2 owned sets and 3
            // prices, tabs 1 and 2 are added and then the loop breaks, giving tabs 0 to 2.
            for (int i = 0; i < priceVo.diam.Length; i++)
            {
                UIToggle cur = null;
                if (i + 1 >= grid.transform.childCount)
                {
                    // Missing tabs are cloned from tab 0; existing children are reused by
                    // position.
                    cur = NGUITools.AddChild(grid.gameObject, spt.gameObject).GetComponent<UIToggle>();
                }
                else
                {
                    cur = grid.transform.GetChild(i + 1).gameObject.GetComponent<UIToggle>();
                }
                tabToggles.Add(cur);

                if (i + 1 >= MeVo.instance.EquipSetList.Count)
                {
                    break;
                }
            }

            grid.SetActive(false);
            for (int i = 0; i < tabToggles.Count; i++)
            {

                // index, isEnd and price are copied on each iteration, so each callback keeps its
                // own values.
                int index = i;
                // isEnd marks a tab past the owned sets, such as tab 2 when 2 sets are owned; only
                // that tab shows its price.
                var isEnd = (i + 1 > MeVo.instance.EquipSetList.Count);
                var price = i == 0 ? 0 : priceVo.diam[i - 1];
                var iTog = tabToggles[i];
                iTog.onStateChange = (s) =>
                {
                    if (s)
                        OnTabel(index, isEnd, price);

                };
                if (i != 0)
                    NGUITools.FindInChild<UILabel>(iTog.gameObject, "label").text = LanguageManager.GetWord("EquipSetView_200") + i;
                // Tab i shows set i + 1, so the tab of the viewed set starts switched on.
                iTog.startsActive = (i + 1) == curEquipSet;
                var lPrice = NGUITools.FindInChild<UILabel>(iTog.gameObject, "price");
                NGUITools.SetActive(lPrice, isEnd);
                lPrice.text = price.ToString();
            }

            grid.SetActive(true);
            grid.Reposition();
        }

        void OnTabel(int p, bool isEnd, uint price)
        {
            // Once a tab is recorded, clicking a tab that is not owned switches the recorded tab
            // back on. It then opens a buy prompt with the tab number and price, and the choice
            // goes to BuyEquipSet. Before any tab is recorded, such a tab is handled like an owned
            // one.
            if (isEnd && curTabel != null)//购买/开启
            {
                curTabel.value = true;
                com.game.Public.Confirm.ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("EquipSetView_300"), p, price), "SELECT_ONE", Singleton<EquipSetControl>.Instance.BuyEquipSet, string.Empty);
                return;
            }

            curTabel = UIToggle.current;
            // Tabs are 0-based and sets are 1-based, so tab 0 views set 1.
            curEquipSet = (byte)(p + 1);
            UpdateEquipList();
            UpdateBtnUse();
        }
        #endregion

        #region 更新处理

        /// <summary>
        /// Each handler added here is removed in CancelUpdateHandler, so the two lists must stay
        /// matched.
        /// </summary>
        public override void RegisterUpdateHandler()
        {

            Singleton<EquipSetMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += GoodsModeDataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += RoleModeDataUpdated;

        }

        public override void CancelUpdateHandler()
        {

            Singleton<EquipSetMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= GoodsModeDataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= RoleModeDataUpdated;
        }

        void RoleModeDataUpdated(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
            {
                UpdateEquipList();
            }
        }

        public void GoodsModeDataUpdated(object sender, int code)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateBagList();
            }
        }

        /// <summary>
        /// Code 1 rebuilds the tabs; code 2 also refreshes the use button.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                UpdateTab();
            }
            else if(code == 2)
            {
                UpdateTab();
                UpdateBtnUse();
            }
        }

        void UpdateBagList()
        {
            var _itemList = Singleton<GoodsMode>.Instance.GetEquipListInBag();
            var itemList = _itemList.FindAll(good =>
            {
                // Keeps goods that cannot be identified or are already identified, so unidentified
                // equipment is left out.
                if (IdentifyPGoods.CanIdentify(good) == false || IdentifyPGoods.IsIdentify(good) == true) return true;
                return false;
            });
            var uiGrid = FindInChild<UIGrid>("bagList");
            if (uiGrid.transform.childCount < itemList.Count)
            {
                var listNum = itemList.Count;
                // The grid grows to a multiple of 4 by cloning cell 0. For example, 10 goods with
                // 2 cells gives 12 cells, and the new ones are named 2 to 11.
                if (itemList.Count % 4 > 0)
                {
                    listNum = listNum + 4 - itemList.Count % 4;
                }
                for (int i = uiGrid.transform.childCount; i < listNum; i++)
                {
                    NGUITools.AddChild(uiGrid.gameObject, NGUITools.FindChild(uiGrid.gameObject, 0 + string.Empty)).name = i.ToString();
                }
            }
            for (int i = 0; i < uiGrid.transform.childCount; i++)
            {
                // Cells are found by name, so a cell whose name is not its index is skipped.
                GameObject cell = NGUITools.FindChild(uiGrid.gameObject, i + string.Empty);
                if (cell == null)
                {
                    continue;
                }
                var item = NGUITools.AddMissingComponent<ItemContainer>(cell).initContainer();
                item.Clear();
                // Cells past the end of the goods list are emptied and lose their click handler,
                // so none of them point at stale goods.
                if (i < itemList.Count)
                {
                    var goods = itemList[i];
                    var goodsId = goods.goodsId;
                    var id = goods.id;
                    item.setTipsActive(false);
                    item.setGoods(goodsId, id, true);
                    item.updateGoodsSprite();
                    item.onClick = (go) =>
                    {
                        OnBagItemClick(goods);
                    };
                }
                else
                {
                    item.Clear();
                    item.onClick = null;
                }
            }
            uiGrid.Reposition();
        }

        void OnBagItemClick(PCustomDataType.PGoods pGoods)
        {

            // If the viewed set already has an item in that slot, the compare view opens for that
            // set; otherwise the plain bag tip opens.
            if(Singleton<RoleMode>.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(pGoods).pos,curEquipSet)!=null){
                Singleton<EquiptTipsCompareView>.Instance.OpenView(pGoods, curEquipSet);
            }else{
                Singleton<EquiptTipsView>.Instance.OpenViewByVo(pGoods, EquiptTipsState.BagShow, PopupRule.B_ManualRule, null);
            }
            
        }

        /// <summary>
        /// Closing this view returns to the role view.
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
            Singleton<RoleView>.Instance.OpenView();
        }
        #endregion
    }
}
