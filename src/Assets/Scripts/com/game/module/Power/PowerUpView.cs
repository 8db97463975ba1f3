/*
 * Runs a screen where one power, the target, gains levels by consuming other powers from the bag
 * as material. OpenView stores the target, and HandleAfterOpenView builds the material grid from
 * PowerMode's bag list through prepareData and UpdateBag, then draws the target's level, exp bar,
 * base attributes and suit bonuses through UpdateLeftView and UpdateTopExpInfo. Clicking cells or
 * the auto-choice button fills selectedPower, and a successful selection change redraws a level
 * and exp preview through GetExpAdd and calcExpAdd without changing the target itself. The confirm
 * button merges the selection by id and sends it with PowerControl.request6, and a PowerMode data
 * update re-reads the target, rebuilds the grid and clears the selection.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.utils;
using com.game.manager;
using com.game.module.test;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using PCustomDataType;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.Power
{
    class PowerUpView : BaseView<PowerUpView>
    {
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridItemTemplate;
        private Button btnClose;
        public Button btnAutoChoice;
        public Button btnConfirm;
        private UILabel txtName;
        private UILabel txtQuality;
        private UILabel txtLv;
        private UILabel txtBaseAttr;
        private UILabel txtSuitName;
        private UILabel txtSuitDesc;
        private UILabel txtExp;
        private UISlider expSlider;
        private ItemContainer ic;
        /// <summary>
        /// Five suit slots, taken in Init from children named 1 to 5 under left/attr/suit;
        /// UpdateLeftView reads suitIds by the same index, so a suit group must give at least five
        /// ids.
        /// </summary>
        private ItemContainer[] ic_suit;
       // 玩家选定要吞噬的功法
        private List<PPower> selectedPower = new List<PPower>();
       
        /// <summary>
        /// Grid cells, created on demand and never removed. Cell i shows powerList[i], and its
        /// GameObject name is i written in four digits, which onItemClick and itemSelectConfirm
        /// parse back to find the entry.
        /// </summary>
        public List<ItemContainer> icList = new List<ItemContainer>();
        /// <summary>
        /// 用于整理出显示列表
        /// </summary>
        private List<PPower> powerList = new List<PPower>();

        /// <summary>
        /// Target power. calcExpAdd starts from its level and exp, and DataUpdated replaces it with
        /// the current entry from PowerMode.
        /// </summary>
        private PPower pPower;
        private SysPower sysPower;
        /// <summary>
        /// True when PowerMode lists the target as equipped. It makes attribute and suit lines
        /// depend on the selected equip slot's grade and achieve count, and it picks the equip
        /// position sent by request6.
        /// </summary>
        private bool isEmbed = false;
        /// <summary>
        /// Number of material entries the grid should fill. It starts at five rows and grows by
        /// five rows each time the drag check in Init passes.
        /// </summary>
        private int showCount = 0;

        public override string url
        {
            get
            {
                return "UI/Power/PowerUpView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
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
            txtName = NGUITools.FindInChild<UILabel>(gameObject, "left/top/name");
            txtQuality = NGUITools.FindInChild<UILabel>(gameObject, "left/top/quality");
            txtLv = NGUITools.FindInChild<UILabel>(gameObject, "left/top/level");
            txtBaseAttr = NGUITools.FindInChild<UILabel>(gameObject, "left/attr/baseAttr/txt");
            txtSuitName = NGUITools.FindInChild<UILabel>(gameObject, "left/attr/suit/title");
            txtSuitDesc = NGUITools.FindInChild<UILabel>(gameObject, "left/attr/suitAttr");
            expSlider = NGUITools.FindInChild<UISlider>(gameObject, "left/top/exp");
            txtExp = NGUITools.FindInChild<UILabel>(gameObject, "left/top/exp/txt");
            ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "left/top/item")).initContainer();
            // Exactly five suit slots are created, so UpdateLeftView shows at most five suit
            // members.
            ic_suit = new ItemContainer[5];
            for (int i = 0; i < ic_suit.Length; i++)
            {
                ic_suit[i] = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/attr/suit/" + (i + 1))).initContainer();
            }

            scrollView = FindInChild<UIScrollView>("right/ScrollView");
            // Loads more cells lazily. When entries remain unshown and the panel has been dragged
            // far enough down, showCount grows by five rows. For example, with showCount 25 and
            // cellHeight 100, the check passes once clipOffset.y is at or below -362, because -362
            // - 138 = -500 = -(25/5)*100.
            scrollView.onDragFinished = () =>
            {
                if (showCount < powerList.Count)
                {
                    if (scrollView.panel.clipOffset.y - 138 <= -(showCount / 5) * grid.cellHeight)
                    {
                        showCount += grid.maxPerLine * 5;
                        // The first false keeps the scroll position. The second false reuses
                        // powerList and keeps the current selection.
                        UpdateBag(false, false);
                    }

                }

            };
            // The drag callback above reads grid only when a drag ends, which is after Init has
            // assigned it.
            grid = FindInChild<UIGrid>("right/ScrollView/Grid");
            icList.Clear();
            gridItemTemplate = FindChild("right/ScrollView/Grid/item");
            // The template gets its ItemContainer before it is hidden, so every clone that
            // UpdateBag makes with AddChild carries one for GetComponent to return.
            NGUITools.AddMissingComponent<ItemContainer>(gridItemTemplate).initContainer();
            gridItemTemplate.SetActive(false);

            btnAutoChoice = FindInChild<Button>("right/btn_auto_choice");
            btnConfirm = FindInChild<Button>("right/btn_eat");

            btnClose = FindInChild<Button>("btn_close");

            btnAutoChoice.onClick = onBtnAutoChoice;
            btnConfirm.onClick = onConfirmClick;
            btnClose.onClick = onCloseClick;
        }
        //打开并设置数据
        public void OpenView(PPower data)
        {
            // These fields must hold the target before UpdateBag, UpdateLeftView and
            // UpdateTopExpInfo run, because all three read them.
            pPower = data;
            isEmbed = Singleton<PowerMode>.Instance.GetEquipPowerById(pPower.id) != null;
            sysPower = BaseDataMgr.instance.GetDataById<SysPower>(pPower.powerId);
            base.OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            // Starts with five full rows of entries.
            showCount = grid.maxPerLine * 5;
            selectedPower.Clear();
            // Rebuilds powerList, clears the selection and resets the scroll position.
            UpdateBag(true);
            UpdateLeftView();           
        }

        /// <summary>
        /// Clears the selection on close, so a later open starts with nothing picked.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            selectedPower.Clear();
        }

        /// <summary>
        /// Pairs with CancelUpdateHandler. Each subscription to dataUpdated needs a matching
        /// removal, or DataUpdated keeps being called.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<PowerMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PowerMode>.Instance.dataUpdated -= DataUpdated;
        }
       

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<PowerMode>.Instance)
            {
                // Only these two PowerMode codes refresh the view. Other senders and codes are
                // ignored.
                if (code == Singleton<PowerMode>.Instance.UPDATE_CODE_1
                    || code == Singleton<PowerMode>.Instance.UPDATE_CODE_1_2)
                {
                    // 刷新左侧
                    if (pPower.repos == 0)
                    {
                        pPower = Singleton<PowerMode>.Instance.GetBagPowerById(pPower.id);
                    }
                    else
                    {
                        pPower = Singleton<PowerMode>.Instance.GetEquipPowerById(pPower.id);
                    }
                    // Keeps the scroll position. Because reGetData defaults to true, the list is
                    // rebuilt from the bag and the selection is cleared.
                    UpdateBag(false);
                    UpdateLeftView();
                }
            }
        }

        /// <summary>
        /// Rebuilds powerList from PowerMode's bag list. It drops the target itself and every
        /// isDeDris entry, and it splits stacks of type 99 into entries so each one can be picked
        /// separately.
        /// </summary>
        private void prepareData()
        {
            powerList.Clear();
            PPower splitEntry;
            SysPower tempSysPower;
            foreach (PPower power in Singleton<PowerMode>.Instance.bagList)
            {
                if (pPower.id == power.id)
                {
                    // 刚才所选择功法不能作为吞噬材料
                    continue;
                }

                tempSysPower = BaseDataMgr.instance.GetDataById<SysPower>(power.powerId);
                int type = tempSysPower.type;
                if (Singleton<PowerMode>.Instance.isDeDris(tempSysPower))
                {
                    // 用于觉醒的材料不显示
                    continue;
                }
                if (type == 99)//材料碎片
                {
                    // A type 99 stack is split into entries of 5 plus one entry for the remainder,
                    // with at most 50000 full entries. For example, count 12 gives entries with
                    // counts 5, 5 and 2.
                    uint maxMergeCount = power.count / 5;
                    if(maxMergeCount >= 50000)
                    {
                        maxMergeCount = 50000;
                    }
                    for(int j = 0; j < maxMergeCount; j++)
                    {
                        splitEntry = power.ShallowCopy();
                        splitEntry.count = 5;
                        powerList.Add(splitEntry);
                    }
                    uint leftCount = power.count % 5;
                    if(leftCount > 0)
                    {
                        splitEntry = power.ShallowCopy();
                        splitEntry.count = leftCount;
                        powerList.Add(splitEntry);
                    }
                }
                else
                {
                    powerList.Add(power);
                }               
            }
            // Sorting happens after splitting, so split entries of one stack are ordered together
            // with the other entries.
            powerList.Sort(sortFunc);
        }

        /// <summary>
        /// Ranks each entry by category: exp item 3, isDeDris 2, power item 1, anything else 0.
        /// Higher ranks sort first, because the rank difference is weighted by 10000.
        /// </summary>
        private int sortFunc(PPower a, PPower b)
        {
            SysPower aSys = BaseDataMgr.instance.GetDataById<SysPower>(a.powerId);
            SysPower bSys = BaseDataMgr.instance.GetDataById<SysPower>(b.powerId);
            int aSortValue = 0;
            if (Singleton<PowerMode>.Instance.isPowerItem(aSys))
            {
                aSortValue = 1;
            }
            else if (Singleton<PowerMode>.Instance.isDeDris(aSys))
            {
                aSortValue = 2;
            }
            else if (Singleton<PowerMode>.Instance.isExpItem(aSys))
            {
                aSortValue = 3;
            }

            int bSortValue = 0;
            if (Singleton<PowerMode>.Instance.isPowerItem(bSys))
            {
                bSortValue = 1;
            }
            else if (Singleton<PowerMode>.Instance.isDeDris(bSys))
            {
                bSortValue = 2;
            }
            else if (Singleton<PowerMode>.Instance.isExpItem(bSys))
            {
                bSortValue = 3;
            }

            // Power items are ordered by ascending quality and then ascending color. All other
            // categories are ordered by descending quality and color. The weights keep category
            // above quality, and quality above color, as long as the quality and color differences
            // stay below 100. For example, an exp item against a power item gives -20000 plus a
            // small amount, so the exp item comes first.
            if (aSortValue == 1)
            {
                return (bSortValue - aSortValue) * 10000 + (aSys.quality - bSys.quality) * 100 + (aSys.color - bSys.color);
            }
            return (bSortValue - aSortValue) * 10000 + (bSys.quality - aSys.quality) * 100 + (bSys.color - aSys.color);
        }

        private void UpdateBag(bool needReposition = true, bool reGetData = true)
        {
            if (reGetData)
            {
                prepareData();
            }
            if (reGetData)
            {
                selectedPower.Clear();
            }
            // Once every entry fits, two extra rows of empty cells are added past showCount. For
            // example, with maxPerLine 5, showCount 25 and 12 entries, itemCount becomes 25 + 10 -
            // 0 = 35. Otherwise itemCount stays at showCount.
            int itemCount = showCount;
            if (itemCount >= powerList.Count)
                itemCount += grid.maxPerLine * 2 - itemCount % grid.maxPerLine;

            GameObject tempGo;
            ItemContainer ic;
            // Cells are only added, never destroyed. Cells past itemCount are hidden below
            // instead.
            while (icList.Count < itemCount)
            {
                tempGo = NGUITools.AddChild(grid.gameObject, gridItemTemplate);
                tempGo.name = string.Format("{0:D4}", icList.Count); // 为了以后onClick的时候还能知道这个go在list中的索引值
                tempGo.transform.localScale = gridItemTemplate.transform.localScale;
                ic = tempGo.GetComponent<ItemContainer>();
                ic.setTipsActive(false);
                icList.Add(ic);
            }
            PPower power;
            for (int i = 0, max = icList.Count; i < max; i++)
            {
                ic = icList[i];
                // Resets the marker and level label on every cell before it is filled, so reused
                // cells do not keep state from an earlier entry.
                NGUITools.FindChild(ic.gameObject, "yes").SetActive(false);
                UILabel lv = NGUITools.FindInChild<UILabel>(ic.gameObject, "lv");
                NGUITools.SetActive(lv, false);
                if(i >= itemCount)
                {
                    ic.SetActive(false);
                    continue;
                }
                // Padding cells show the empty icon and have no click handler, so they can never
                // be selected.
                if(i >= powerList.Count)
                {
                    ic.SetActive(true);
                    Singleton<ItemManager>.Instance.InitItem(ic, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
                    ic.buttonType = Button.ButtonType.BaseGoodsList;
                    ic.setItemCount(0, true);
                    ic.GoodsId = 0;
                    ic.onClick = null;
                    continue;
                }
                power = powerList[i];
                ic.SetActive(true);
                // The count label is shown only for stacks larger than one.
                if(power.count > 1)
                {
                    ic.FindInChild<UILabel>("num").text = "" + power.count;
                }
                else
                {
                    ic.FindInChild<UILabel>("num").text = "";
                }
                ic.setGoods(power.powerId, 0, true);
                ic.Id = power.id;
                // Restores the selection marker from selectedPower. This matters when the grid
                // grows and the selection is kept.
                if (selectedPower.IndexOf(power) != -1)
                {
                    ic.FindChild("yes").SetActive(true);
                }
                else
                {
                    ic.FindChild("yes").SetActive(false);
                }
                
                ic.setItemCount(power.count, true);
                ic.updateGoodsSprite();
                ic.buttonType = Button.ButtonType.State;
                ic.onClick = onItemClick;
                if (power.level > 0)
                {
                    NGUITools.SetActive(lv, true);
                    lv.text  = "+" + power.level;
                }
            }
            // The scroll position is reset only on request. The grid is always repositioned so
            // that newly shown or hidden cells are laid out again.
            if (needReposition)
                scrollView.ResetPosition();
            grid.Reposition();
        }

        /// <summary>
        /// 更新左侧新数据
        /// </summary>
        private void UpdateLeftView()
        {
            // Draws the top area first, then the suit icons, then the suit bonus lines.
            UpdateTopExpInfo();

            int i = 0;
            string suitText = string.Empty;
            // The suit comes from the sysPower field, which OpenView sets.
            SysPowerSuit suit = BaseDataMgr.instance.GetDataById<SysPowerSuit>((uint)sysPower.suit);
            txtSuitName.text = String.Format(LanguageManager.GetWord("PowerTipsView_500"), suit.name);
            List<int> suitIds = new List<int>(StringUtils.GetStringToInt(suit.group));
            List<uint> equipedPowerIds = new List<uint>();
            // When the target is not equipped, equipedPowerIds stays empty, so every suit icon is
            // grayed and every bonus line uses the second color.
            if (isEmbed)
            {
                // 当前选中的功法是已経鍉阽装备上的 显示其余已镶嵌功法
                equipedPowerIds = Singleton<PowerMode>.Instance.GetEquipEmbedIdList(Singleton<PowerView>.Instance.selectEquipPos);
            }
            List<int> awakenList = new List<int>() {100253,100254,100255,100256,100257};

            //如果是7个，尝试屯换图片
            if(suitIds.Count == 7)
            {
                // The five default ids in awakenList are replaced from the front by each equipped
                // id of 9501 or more, in equipped-list order. The remaining slots keep their
                // defaults.
                int index = 0;
                for(int j = 0; j < equipedPowerIds.Count; j++)
                {
                    if(equipedPowerIds[j] >= 9501)//觉醒功法
                    {
                        awakenList[index] = (int)equipedPowerIds[j];
                        index++;
                    }
                }
                suitIds = awakenList;
            }

            for (i = 0; i < ic_suit.Length; i++)
            {
                ic_suit[i].setTipsActive(false);
                ic_suit[i].setGoods((uint)suitIds[i], 0, true);
                ic_suit[i].updateGoodsSprite();
                // A suit member that is not in the equipped ids is drawn gray.
                if (!equipedPowerIds.Contains((uint)suitIds[i]))
                {
                    ic_suit[i].spriteIcon.IsGray = true;
                    ic_suit[i].spriteEffectBackground.IsGray = true;
                    equipedPowerIds.Remove((uint)suitIds[i]);
                }
            }

            txtSuitDesc.text = string.Empty;
            // 计算激活套装属性的达成数
            int achieveCount = isEmbed ? Singleton<PowerMode>.Instance.CalcSuitAchieveCount((uint)suit.id, Singleton<PowerView>.Instance.selectEquipPos) : 0;

            // Each group pairs a key, which is compared with achieveCount below, with a list of
            // attribute id and value pairs.
            var group = StringUtils.GetGetSingleKeyAndKeyPairArrayList(suit.effect);

            for (i = 0; i < group.Count; i++)
            {
                suitText = string.Empty;
                suitText += string.Format(LanguageManager.GetWord("PowerUpView_100"), group[i].key);

                for (int kvI = 0; kvI < group[i].kvList.Count; kvI++)
                {
                    // The value is divided by 100 and shown as a percentage; for example, "250"
                    // becomes "2.5%". This form is used only when sysPower.quality is 34.
                    // Otherwise the raw string is shown.
                    string value = (int.Parse(group[i].kvList[kvI].Value) / 100.0f).ToString("0.##") + "%";
                    suitText += VoUtils.GetRoleAttr(int.Parse(group[i].kvList[kvI].Key)) + " +" + (sysPower.quality == 34 ? value : group[i].kvList[kvI].Value);//特殊处理
                    if (kvI < group[i].kvList.Count - 1)
                    {
                        suitText += "，";
                    }
                }
                if (i < group.Count - 1)
                {
                    suitText += "\n";
                }

                // 暂时还是拿绿色的组装一下吧...服务器的接口是这样
                if (isEmbed && int.Parse(group[i].key) <= achieveCount)
                {
                    // The text is wrapped in NGUI color tags, and [-] closes the color. A line is
                    // highlighted when its key is at most achieveCount; for example, key "3" with
                    // achieveCount 3 is highlighted.
                    suitText = "[279800]" + suitText + "[-]";
                }
                else
                {
                    suitText = "[7c7c7c]" + suitText + "[-]";
                }
                txtSuitDesc.text += suitText;
            }
        }

        /// <summary>
        /// Shows the target as it would be after the current selection is consumed, not its stored
        /// level.
        /// </summary>
        private void UpdateTopExpInfo()
        {
            ushort lv = pPower.level;
            uint exp = pPower.exp;
            PCustomDataType.PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(Singleton<PowerView>.Instance.selectEquipPos);
            // When the slot has no equip entry, grade defaults to 1.
            int grade = equipPos == null ? 1 : equipPos.grade; // 镶嵌的装备品阶
            // The values assigned to lv and exp above are overwritten here by the preview level
            // and exp. If calcExpAdd fails with -1 or -2, they fall back to the target's stored
            // values.
            calcExpAdd(GetExpAdd(), true, out lv, out exp);

            SysPower xxx = BaseDataMgr.instance.GetDataById<SysPower>(pPower.powerId);
            txtName.text = ColorUtils.GetEquipColor(xxx.color, xxx.name);
            txtQuality.text = string.Format(LanguageManager.GetWord("PowerUpView_200"), xxx.quality);
            txtLv.text = string.Format(LanguageManager.GetWord("PowerUpView_300"), lv);

            //计算进度条,沿用老代码,等级不可能大于配置表最大等级
            int needMaxExp = Singleton<PowerMode>.Instance.getPowerUpLvNeedExp(lv, pPower.powerId);
            // needMaxExp is the requirement of the preview level, so the bar shows progress inside
            // that level.
            expSlider.value = exp * 1.0f / needMaxExp;
            txtExp.text = string.Format("{0}/{1}", exp, needMaxExp);

            ic.setTipsActive(false);
            ic.setGoods(pPower.powerId, 0, true);
            ic.updateGoodsSprite();

            int[] powerBaseAttr = StringUtils.GetArrayStringToInt(xxx.attr);
            string tempStr = string.Empty;
            // attr is read in groups of four: attribute id, base value, growth per level and
            // required equip grade. For example, 5,100,20,3 at level 4 gives 100 + 20*4 = 180,
            // which is highlighted only when the target is equipped and the slot grade is at least
            // 3.
            for (int i = 0; i < powerBaseAttr.Length; i += 4)
            {
                int value = powerBaseAttr[i + 1] + powerBaseAttr[i + 2] * lv;
                int needEquipGrade = powerBaseAttr[i + 3];
                if (isEmbed && grade >= needEquipGrade)
                {
                    tempStr += "[279800]" + string.Format("{0}：{1}", VoUtils.GetRoleAttr(powerBaseAttr[i]), value) + "[-]";
                }
                else
                {
                    tempStr += "[7c7c7c]" + string.Format(LanguageManager.GetWord("PowerUpView_400"), VoUtils.GetRoleAttr(powerBaseAttr[i]), value, needEquipGrade) + "[-]";
                }
                tempStr += "\n";
            }
            txtBaseAttr.text = tempStr;
        }

        /// <summary>
        /// When an entry is being selected, a power item of higher quality than the target first
        /// asks for confirmation. Every other case, including deselecting, goes straight to
        /// itemSelectConfirm.
        /// </summary>
        private void onItemClick(GameObject go)
        {
            GameObject nObj = NGUITools.FindChild(go, "yes");
            bool selected = nObj.activeSelf;
            // The cell name is its icList index, which also indexes powerList.
            int pwIndex = int.Parse(go.name);
            if (!selected)
            {
                //选中时,校验功法
                SysPower mSysPower = BaseDataMgr.instance.GetDataById<SysPower>(pPower.powerId);
                SysPower pSysPower = BaseDataMgr.instance.GetDataById<SysPower>(powerList[pwIndex].powerId);
                if (Singleton<PowerMode>.Instance.isPowerItem(pSysPower))
                {
                    if (mSysPower.quality < pSysPower.quality)
                    {
                        // The selection happens only if the player accepts, and the early return
                        // stops the direct call below.
                        ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("PowerUpView_500"), "Power_Up", delegate()
                        {
                            itemSelectConfirm(go);
                        });
                        return;
                    }
                }
            }

            itemSelectConfirm(go);
        }

        /// <summary>
        /// Toggles the cell's marker and updates selectedPower to match. It stores the PPower
        /// reference rather than the cell, so the selection does not depend on cell reuse.
        /// </summary>
        private void itemSelectConfirm(GameObject go)
        {
            GameObject nObj = NGUITools.FindChild(go, "yes");
            bool selected = nObj.activeSelf;
            nObj.SetActive(!selected);

            int pwIndex = int.Parse(go.name);
            PPower pw = null;
            if (powerList.Count > pwIndex)
            {
                // gameObject已会回收, 所以保存PPower对象
                pw = powerList[pwIndex];
            }
            if (selected)
            {
                if (pw != null)
                {
                    int listIndex = selectedPower.IndexOf(pw);
                    if (listIndex != -1)
                    {
                        selectedPower.RemoveAt(listIndex);
                    }
                }
            }
            else
            {
                // With realAdd false, calcExpAdd writes the target's own level and exp back to it,
                // so pPower is unchanged. Only the result code is used here. The check adds only
                // this cell's self_exp to the target's stored level and exp, not the exp of
                // materials already selected.
                int success = calcExpAdd(icList[pwIndex].PowerVo.self_exp, false, out pPower.level, out pPower.exp);
                if (success == -1)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("PowerUpView_600"));
                    return;
                }
                else if (success == -2)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("PowerUpView_700"));
                    return;
                }
                if (pw != null)
                {
                    selectedPower.Add(pw);
                }
            }
            // Redraws the preview from the whole selection through GetExpAdd.
            UpdateTopExpInfo();
        }

        /// <summary>
        /// Picks entries greedily in powerList order, adding each one's self_exp times count until
        /// the target would reach its cap or calcExpAdd fails.
        /// </summary>
        private void autoSelectPower()
        {
     
            selectedPower.Clear();
            foreach(var xxx in icList)
            {
                xxx.FindChild("yes").SetActive(false);
            }
            PPower power = null;
            int quality = 0;
            int color = 0;
            int totalExp = 0;
            ushort lv;
            uint exp;
            for (int i = 0; i < powerList.Count; i++)
            {
                power = powerList[i];
                SysPower sysPower = BaseDataMgr.instance.GetDataById<SysPower>(power.powerId);
                // The materials chosen so far already raise the target to its cap (the player's
                // level or the growth table's last level), so no more are chosen.
                calcExpAdd(totalExp, true, out lv, out exp);
                if (lv > pPower.level && (lv >= MeVo.instance.Level || BaseDataMgr.instance.GetDataById<SysPowerGrowUp>(lv) == null))
                    break;
                // totalExp counts only self_exp times count. GetExpAdd, which sets the preview
                // afterwards, also counts each material's own level and exp.
                totalExp += (int)sysPower.self_exp * (int)power.count;
                int success = calcExpAdd(totalExp, false, out pPower.level, out pPower.exp);
      
                if (success < 0)
                {
                    //剩余可以添加的经验已满
                    break;
                }
                else
                {
                    // The first entry fixes a quality and big_icon. From the eleventh entry on,
                    // i.e. index 10 and later, picking stops at the first entry whose quality or
                    // big_icon differs from it. For example, if index 12 has another quality,
                    // indices 0 to 11 stay picked.
                    if (i == 0)
                    {
                        quality = sysPower.quality;
                        color = sysPower.big_icon;
                    }
                    else if (i > 9 && (sysPower.quality != quality || color != sysPower.big_icon))
                    {
                        break;
                    }
                    // Only entries that already have a cell get a visible marker. Entries past the
                    // shown rows are still selected.
                    if(i < icList.Count)
                    {
                        icList[i].FindChild("yes").SetActive(true);
                    }
                    // At most 200 entries are kept in selectedPower.
                    if(selectedPower.Count < 200)
                    {
                        selectedPower.Add (power);
                    }
                }
            }
        }

        private void onBtnAutoChoice(GameObject go) {
            autoSelectPower();
            UpdateTopExpInfo();
        }

        /// <summary>
        /// The request itself is sent by request6, and the view refreshes when PowerMode reports
        /// the update through DataUpdated.
        /// </summary>
        private void onConfirmClick(GameObject go)
        {
            //将材料从0合并
            List<PKeyValue> Materials = new List<PKeyValue>();
            bool isExist = false;
            foreach(PPower power in selectedPower)
            {
                isExist = false;
                // Merges entries that share an id, because prepareData split one stack into
                // several entries. For example, picked entries of 5, 5 and 2 from one stack become
                // a single pair with val 12.
                for(int i = 0; i < Materials.Count; i++)
                {
                    if(Materials[i].key == power.id)
                    {
                        Materials[i].val += power.count;
                        isExist = true;
                        break;
                    }
                }
                if(!isExist)
                {
                    PKeyValue kv = new PKeyValue();
                    kv.key = (power.id);
                    kv.val = (power.count);
                    Materials.Add(kv);
                }
            }

            // With nothing selected, no request is sent.
            if (Materials.Count <= 0)
            {
                return;
            }

            // Equip position 0 is sent when the target is not equipped.
            Singleton<PowerControl>.Instance.request6(isEmbed ? Singleton<PowerView>.Instance.selectEquipPos : (byte)0, pPower.id, Materials);
        }

        /// <summary>
        /// Sums, over every selected entry, the exp needed to go from level 0 to its current level,
        /// plus its current exp, plus self_exp times its count. For example, a level 2 material
        /// adds the requirements of levels 1 and 0, then its exp, then its self_exp times count.
        /// </summary>
        private int GetExpAdd()
        {
            int addExp = 0;
            foreach (PPower power in selectedPower)
            {
                for (int i = power.level - 1; i >= 0; i--)
                {
                    addExp += Singleton<PowerMode>.Instance.getPowerUpLvNeedExp(i, power.powerId);
                }
                addExp += (int)power.exp;
                SysPower sys = BaseDataMgr.instance.GetDataById<SysPower>(power.powerId);
                addExp += (int)sys.self_exp * (int)power.count;
            }
            return addExp;
        }

        /// <summary>
        /// 计算吞噬加经验
        /// </summary>
        /// <param name="addExp">增加经验</param>
        /// <param name="lv">改变后的等级</param>
        /// <param name="exp">改变后的等级经验</param>
        /// <param name="realAdd">真实添加(影响返回的lv和exp值)</param>
        private int calcExpAdd(int addExp, bool realAdd, out ushort lv, out uint exp)
        {
            // The outputs start at the target's stored level and exp. They receive the computed
            // values only when realAdd is true.
            lv = pPower.level;
            exp = pPower.exp;
            SysPower sysPower = BaseDataMgr.instance.GetDataById<SysPower>(pPower.powerId);
            ushort tmpLv = lv;
            uint tmpExp = exp;
            while (addExp > 0)
            {
                // needExp is what is still missing to finish tmpLv. For example, at level 3 with
                // 40 exp and a requirement of 100, it is 60.
                int needExp = Singleton<PowerMode>.Instance.getPowerUpLvNeedExp(tmpLv, pPower.powerId) - (int)tmpExp;
                // The level rises only when addExp is strictly larger than needExp. An exact match
                // stays at tmpLv with a full bar. For example, level 3 with 40 exp plus 150 gives
                // level 4 with 90 exp, if the level-4 requirement is above 90.
                if (addExp > needExp || needExp <= 0)
                {
                    // The target cannot go past MeVo.instance.Level. If at least one level was
                    // already gained, the result is clamped and keeps the remaining addExp as exp.
                    // Otherwise -2 means nothing can be added.
                    if (tmpLv >= MeVo.instance.Level)
                    {
                        if (tmpLv > lv) { 
                            //主角的等级限制
                            tmpLv = (ushort)MeVo.instance.Level;
                            tmpExp = (uint)addExp;
                            break;
                        }
                        return -2;
                    }
                    // A missing SysPowerGrowUp row for tmpLv marks the highest level. If at least
                    // one level was already gained, the result stops there with 0 exp. Otherwise
                    // the result is -1.
                    if (BaseDataMgr.instance.GetDataById<SysPowerGrowUp>(tmpLv) == null) {
                        if (tmpLv > lv)
                        {
                           //配置表中最高等级
                           tmpExp = 0;
                            break;
                        }
                        return -1;
                    }
                    addExp -= needExp;
                    tmpLv++;
                    tmpExp = 0;
                }
                else
                {
                    // Exp that does not finish the level is added to it, and the loop ends.
                    tmpExp += (uint)addExp;
                    addExp = 0;
                }
            }
            if (realAdd)
            {
                lv = tmpLv;
                exp = tmpExp;
            }
            // The result is 1 for any run that does not return -1 or -2, including an addExp of 0
            // or less.
            return 1;

        }
        private void onCloseClick(GameObject go)
        {
            CloseView();
        }
    }
}
