/*
 * A screen for re-rolling ("fumo") the enchant attributes of one wardrobe item, paid for either
 * with chosen material goods or with diamonds. Init wires the buttons, the diamond toggle and the
 * four attribute lock toggles; HandleAfterOpenView fills the item info, the material grid and the
 * progress slider. The player picks materials into costGoodsDic, and the fumo button sends
 * request6 through ClosetControl. ClosetMode update events then refresh the screen, and in auto
 * mode they call the material or diamond path again until a result reaches the color threshold or
 * isStop is set. The lock count sets how many materials each roll needs, so every lock change
 * clears the picked materials.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Closet
{
    public class ClosetFumoView : BaseView<ClosetFumoView>
    {
        /// <summary>
        /// Color threshold passed with each request6 and checked against the result color in
        /// DataUpdatedWithParam; a result at or above it ends auto rolling.
        /// </summary>
        public static int color = 4;

        private uint fashionId;
        private GameObject gridItemTemplate;
        private UIScrollView scrollView;
        private UIGrid grid;

        private GameObject itemGo;
        private UILabel txtName;
        private UILabel txtAttr;
        private UILabel txtFightPoint;

        private GameObject[] fumoAttrGo;
        private UILabel txtDesc;
        private UILabel txtSliderCount;
        private Button btnFumo;
        private UISlider slider;
        private UISprite icon;
        private UIToggle togDiam;
        private UILabel labelCost;
        private Button btn_stop;
        private Button btn_autoFumo;

        /// <summary>
        /// Checked only in DataUpdatedWithParam: while false, each color result triggers the next
        /// auto roll; the manual button and StopFumo set it to true.
        /// </summary>
        public bool isStop;
        private bool isMatch;

        /// <summary>
        /// Material goods id mapped to the count picked for the next roll; GetCostCount sums its
        /// values for the slider.
        /// </summary>
        private Dictionary<uint, uint> costGoodsDic = new Dictionary<uint, uint>();

        /// <summary>
        /// Selects which path DataUpdatedWithParam repeats; diamond is checked before material, and
        /// neither is set in this class.
        /// </summary>
        public bool IsOnDiam;
        public bool IsOnMaterial;

        protected override void Init()
        {
            // The auto button refuses to open the auto view when ClosetMode reports this wardrobe
            // item as out of date.
            btn_autoFumo = FindInChild<Button>("window/bottom/btn_autoFumo");
            UIWidgetContainer autoFumoWidget = btn_autoFumo;
            autoFumoWidget.onClick = delegate (GameObject o)
            {
                PWardrobe pwardrobe = Singleton<ClosetMode>.Instance.getMyWardrobe(fashionId);
                if (Singleton<ClosetMode>.Instance.IsOutDate(pwardrobe))
                {
                    MessageManager.ShowError(LanguageManager.GetWord("ClosetView_3500"));
                }
                else
                {
                    Singleton<ClosetAutoFumoView>.Instance.OpenView();
                }
            };

            Button button = FindInChild<Button>("window/btn_rules");
            UIWidgetContainer container = button;
            container.onClick = delegate (GameObject e)
            {
                RulesView.instance.ShowWindow(panelID);
            };

            btn_stop = FindInChild<Button>("window/bottom/btn_stop");
            UIWidgetContainer stop_container = btn_stop;
            stop_container.onClick = StopFumo;
            stop_container.SetActive(false);

            scrollView = FindInChild<UIScrollView>("window/right/ScrollView");
            grid = FindInChild<UIGrid>("window/right/ScrollView/Grid");

            // The grid child named "1" serves as the template; setGridItem reuses existing
            // children by index and clones this one when more entries are needed.
            gridItemTemplate = grid.transform.Find("1").gameObject;

            txtName = FindInChild<UILabel>("window/left/top/equipname");
            txtAttr = FindInChild<UILabel>("window/left/top/attr");
            txtFightPoint = FindInChild<UILabel>("window/left/top/fightpoint");

            itemGo = FindChild("window/left/top/item");

            labelCost = FindInChild<UILabel>("window/bottom/cost");
            // The material-mode cost label always shows this fixed amount; onTogDiam switches it
            // between this and the diamond price.
            labelCost.text = 10000u.ToString();

            icon = FindInChild<UISprite>("window/bottom/cost/item/icon");
            togDiam = FindInChild<UIToggle>("window/bottom/togDiam");
            // Lets the diamond toggle be unchecked again, so the player can switch back to paying
            // with materials.
            togDiam.optionCanBeNone = true;
            togDiam.onStateChange = onTogDiam;

            txtDesc = FindInChild<UILabel>("window/bottom/desc");

            btnFumo = FindInChild<Button>("window/bottom/btn_fumo");
            slider = FindInChild<UISlider>("window/bottom/slider");
            txtSliderCount = FindInChild<UILabel>("window/bottom/slider/label");
            UIWidgetContainer fumoWidget = btnFumo;
            fumoWidget.onClick = delegate (GameObject e)
            {
                // A manual roll sets isStop, so the color result that comes back does not start
                // further auto rolls.
                isStop = true;

                var costGoods = new List<PKeyValue>();
                // Picked materials are copied into the request only in material mode; diamond mode
                // sends an empty goods list.
                if (!togDiam.value)
                {
                    foreach (var kv in costGoodsDic)
                    {
                        costGoods.Add(new PKeyValue
                        {
                            key = kv.Key,
                            val = kv.Value
                        });
                    }
                }

                if (!togDiam.value)
                {
                    // Material mode needs at least one picked material and a full slider, meaning
                    // the picked total has reached GetFumoNeedItemCount.
                    if (costGoods.Count <= 0 || slider.value < 1)
                    {
                        MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_100"));
                        return; //不满足条件就不附魔
                    }
                }

                if (togDiam.value)
                {
                    OnDiamFumo(false);
                }
                else
                {
                    OnMaterialFumo(false, costGoods);
                }
            };

            // One entry per enchant attribute slot, found under children "1" to "4"; the lock
            // toggle of each slot is wired below.
            fumoAttrGo = new GameObject[4];
            for (int i = 0; i < fumoAttrGo.Length; ++i)
            {
                fumoAttrGo[i] = FindChild("window/left/fumo/" + (i + 1));
                var go = fumoAttrGo[i];
                // Each lock change alters the material count a roll needs, so the diamond price is
                // recalculated, picked materials are cleared, and the grid and slider are redrawn.
                NGUITools.FindInChild<UIToggle>(go, "lock").onStateChange = delegate (bool isLocked)
                {
                    NGUITools.FindChild(go, "lock/lock").SetActive(isLocked);
                    NGUITools.FindChild(go, "lock/unlock").SetActive(!isLocked);
                    if (togDiam.value)
                    {
                        var sysData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4774u);
                        labelCost.text = (GetFumoNeedItemCount() * sysData.diam[0]).ToString();
                    }
                    costGoodsDic.Clear();
                    ShowSlider();
                    ShowGrid(true, null);

                    if (isLocked)
                    {
                        // All four slots locked is not allowed: the toggle that was just switched
                        // on is switched off again.
                        if (GetLockPosList().Count >= 4)
                        {
                            MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_300"));//最多选择4条
                            UIToggle.current.value = false;
                        }
                    }
                };
            }
        }

        public void StopFumo(GameObject o = null)
        {
            isStop = true;
            btn_stop.SetActive(false);
            btn_autoFumo.SetActive(true);
            btnFumo.SetActive(true);
        }

        /// <summary>
        /// True shows only the stop button (auto roll running); false restores the manual and auto
        /// buttons.
        /// </summary>
        public void SetButton(bool isFumo)
        {
            btn_stop.SetActive(isFumo);
            btn_autoFumo.SetActive(!isFumo);
            btnFumo.SetActive(!isFumo);
        }

        #region fumo (材料,钻石) 搜寻自动附魔时相比手动附魔会少一步界面初始化

        /// <summary>
        /// Auto calls (costGoods null) pay with goods id 100086 in the count the current lock
        /// number needs, and show an error without sending when the bag holds fewer. Manual calls
        /// pass the picked materials in costGoods.
        /// </summary>
        public void OnMaterialFumo(bool isAuto = true, List<PKeyValue> costGoods = null)
        {
            var need = GetFumoNeedItemCount();

            if (isAuto)
            {
                // In auto mode the stop button stays visible only while the bag holds more of that
                // goods than one roll needs.
                SetButton(Singleton<GoodsMode>.Instance.getGoodsCountInBag(100086u) > need);
            }
            if (costGoods == null)
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100086u) < need)
                {
                    MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_1000"));
                    return;
                }
                costGoods = new List<PKeyValue>();
                costGoods.Add(new PKeyValue
                {
                    key = 100086u,
                    val = need
                });
            }

            var lockPosList = GetLockPosList();
            // Rolling with all four slots locked is refused before any request is sent.
            if (lockPosList.Count >= 4)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_200"));
                return;
            }
            var pwardrobe = Singleton<ClosetMode>.Instance.getMyWardrobe(fashionId);
            // When the item already has four attributes and any unlocked one has color 5 or more,
            // the player must confirm first because that attribute can be replaced; cancelling
            // restores the normal buttons.
            if (pwardrobe.enchantAttr.Count >= 4)
            {
                for (int i = 0; i < pwardrobe.enchantAttr.Count; i++)
                {
                    var attr = pwardrobe.enchantAttr[i];
                    // Slot positions are 1-based, the same as in GetLockPosList, so Contains
                    // compares matching positions.
                    var pos = (byte)(i + 1);
                    if (attr.color >= 5 && !lockPosList.Contains(pos))
                    {
                        ConfirmMgr.Instance.ShowSelectOneAlert2(LanguageManager.GetWord("ClosetFumoView_800"),
                            "CLOSE_FUMO_FLASH", delegate
                            {
                                Singleton<ClosetControl>.Instance.request6(
                                    fashionId, lockPosList, costGoods, isAuto, color);
                            }, string.Empty, delegate
                            {
                                SetButton(false);//取消
                            }, string.Empty);
                        return;
                    }
                }
            }
            Singleton<ClosetControl>.Instance.request6(fashionId, lockPosList, costGoods, isAuto, color);
        }

        /// <summary>
        /// Final step of the diamond path: asks the player to confirm the diamond amount and then
        /// sends request6 with the empty goods list; cancelling restores the normal buttons.
        /// </summary>
        private void OnDiamFumo(uint fashionId, List<byte> lockList, List<PKeyValue> costGoods, ulong need, bool isAuto)
        {
            ConfirmMgr.Instance.ShowSelectOneAlert2(string.Format(LanguageManager.GetWord("ClosetFumoView_1100"), need), "CLOSE_FUMO_DIAM",
                delegate
                {
                    Singleton<ClosetControl>.Instance.request6(
                        fashionId, lockList, costGoods, isAuto, color);
                },
                string.Empty,
                delegate
                {
                    SetButton(false);//取消
                }, string.Empty);
        }

        public void OnDiamFumo(bool isAuto = true)
        {
            var sysData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4774u);
            // Diamond price is the needed material count times the first diamond price in the
            // price row; for example with one lock, 5 × diam[0].
            var need = GetFumoNeedItemCount() * sysData.diam[0]; //需要多少钻石
            if (isAuto)
            {
                // In auto mode the stop button stays visible only while the player's diamonds
                // cover the price.
                SetButton(MeVo.instance.diamond >= need);
            }
            var costGoods = new List<PKeyValue>();
            var lockList = GetLockPosList();

            if (lockList.Count >= 4)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_200"));
                return;
            }
            var pwardrobe = Singleton<ClosetMode>.Instance.getMyWardrobe(fashionId);
            // Same high-color check as the material path, except that confirming leads to the
            // diamond-cost confirmation instead of sending directly.
            if (pwardrobe.enchantAttr.Count >= 4)
            {
                for (int i = 0; i < pwardrobe.enchantAttr.Count; i++)
                {
                    var attr = pwardrobe.enchantAttr[i];
                    var pos = (byte)(i + 1);
                    if (attr.color >= 5 && !lockList.Contains(pos))
                    {
                        ConfirmMgr.Instance.ShowSelectOneAlert2(LanguageManager.GetWord("ClosetFumoView_800"),
                            "CLOSE_FUMO_FLASH", delegate
                            {
                                OnDiamFumo(fashionId, lockList, costGoods, need, isAuto);
                            }, string.Empty, delegate
                            {
                                SetButton(false);//取消
                            }, string.Empty);
                        return;
                    }
                }
            }
            OnDiamFumo(fashionId, lockList, costGoods, need, isAuto);
        }
        #endregion

        private void onTogDiam(bool state)
        {
            var sysData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4774u);
            // Switches the cost icon and label between the diamond price and the fixed material
            // cost.
            icon.spriteName = state ? "icon_ls_1" : "icon_yb_1";
            labelCost.text = state ? (GetFumoNeedItemCount() * sysData.diam[0]).ToString() : 10000u.ToString();

            // Materials are cleared only when switching to diamonds; switching back leaves the
            // dictionary empty, and ShowSlider then shows zero progress.
            if (state)
            {
                //只有钻石的时候清除
                costGoodsDic.Clear();
                ShowGrid();
            }
            ShowSlider();
        }

        protected override void HandleAfterOpenView()
        {
            // Each opening starts with the normal buttons, no picked materials and all locks reset
            // before the grid and slider are drawn.
            SetButton(false);
            costGoodsDic.Clear();
            ShowClosetInfo(true);
            ShowGrid();
            ShowSlider();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated += ModeUpdate;
            Singleton<ClosetMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ClosetMode>.Instance.dataUpdated -= ModeUpdate;
            Singleton<ClosetMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// A color result at or above the threshold ends auto rolling; a lower one starts the next
        /// roll unless isStop is set. This callback is the only place that repeats an auto roll.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == Singleton<ClosetMode>.Instance.UPDATE_CHANGE_COLOR)
            {
                var resultColor = (uint)param;
                if (resultColor >= color)
                {
                    StopFumo(null);
                    SetButton(false);
                }
                else
                {
                    if (!isStop)
                    {
                        if (IsOnDiam) OnDiamFumo(true);
                        else if (IsOnMaterial) OnMaterialFumo();
                    }
                }
            }
        }
        private void ModeUpdate(object sender, int code)
        {
            if (sender == Singleton<ClosetMode>.Instance &&
                code == Singleton<ClosetMode>.Instance.UPDATE_6)//附魔
            {
                // The old picks are kept so ShowGrid can select them again, clamped to what is
                // left in the bag after the roll used some.
                var cache = costGoodsDic;
                slider.value = 0;
                // The dictionary is replaced before ShowGrid, because re-selecting cached items
                // calls Dictionary.Add, which throws on a key that is already present.
                costGoodsDic = new Dictionary<uint, uint>();

                ShowClosetInfo();
                ShowGrid(false, cache);
                ShowSlider();//不清网格材料就不会变
            }
        }

        private void ShowClosetInfo(bool resetLock = false)
        {
            // Reads the wardrobe record and its config row for the current fashionId; the
            // attribute type comes from the first entry of att.
            var fashionId = this.fashionId;
            var pwardrobe = Singleton<ClosetMode>.Instance.getMyWardrobe(fashionId);
            var sysData = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(fashionId);

            Singleton<ItemManager>.Instance.InitItem(itemGo, fashionId, ItemType.Wardrobe);

            var type = (int)sysData.att[0];
            var attrValue = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(fashionId);
            txtName.text = Singleton<ClosetMode>.Instance.GetClosetName(sysData.name);
            txtAttr.text = ColorUtils.SetTextColor(VoUtils.GetRoleAttr(type) + ":", attrValue.ToString());
            txtFightPoint.text = ColorUtils.SetTextColor(LanguageManager.GetWord("ClosetFumoView_400"),Singleton<ClosetMode>.Instance.GetFightPoint(pwardrobe).ToString());

            Singleton<ClosetView>.Instance.SetStar(FindChild("window/left/top/stars"), pwardrobe.strenLvl);

            showFumoAttr(pwardrobe, resetLock);
        }

        /// <summary>
        /// Shows four slots: filled slots show their attribute text, empty slots show a
        /// placeholder. Lock toggles appear only when all four attributes exist, so locking is
        /// possible only on a full set.
        /// </summary>
        private void showFumoAttr(PWardrobe data, bool resetLock = false)
        {
            for (int i = 0; i < fumoAttrGo.Length; ++i)
            {
                var txt = NGUITools.FindInChild<UILabel>(fumoAttrGo[i], "txt");
                var toggle = NGUITools.FindInChild<UIToggle>(fumoAttrGo[i], "lock");
                if (i < data.enchantAttr.Count)
                {
                    txt.text = Singleton<ClosetMode>.Instance.GetFumoAttrDesc(data.enchantAttr[i]);
                    toggle.SetActive(data.enchantAttr.Count >= 4);
                }
                else
                {
                    txt.text = string.Format("[ba926e]{0}[-]", LanguageManager.GetWord("ClosetFumoView_500"));
                    toggle.SetActive(false);
                }

                if (resetLock) toggle.value = false;
            }

            // The hint text changes depending on whether the item has fewer than four attributes.
            txtDesc.text = data.enchantAttr.Count < 4 ? LanguageManager.GetWord("ClosetFumoView_600") : LanguageManager.GetWord("ClosetFumoView_700");
        }

        /// <summary>
        /// Every grid child is hidden first, then only material types the bag still holds are shown
        /// again. The data index is used as the child index, so children for empty types stay
        /// hidden.
        /// </summary>
        private void ShowGrid(bool resetScrollView = true, Dictionary<uint, uint> cacheCostGoods = null)
        {
            var datas = Singleton<ClosetMode>.Instance.SysFumoDebrisList;

            var i = 0;
            for (i = 0; i < grid.transform.childCount; ++i)
                grid.transform.GetChild(i).gameObject.SetActive(false);

            for (i = 0; i < datas.Count; ++i)
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)datas[i].id) > 0)
                    setGridItem(i, datas[i], cacheCostGoods);
            }

            grid.Reposition();

            if (resetScrollView)
                scrollView.ResetPosition();
        }

        /// <summary>
        /// Fills one material entry; when cacheCostGoods holds its id and the bag still has some,
        /// the earlier pick is restored through SelectItem.
        /// </summary>
        private void setGridItem(int index, SysItemVo sysData, Dictionary<uint, uint> cacheCostGoods = null)
        {
            GameObject go = null;
            if (index < grid.transform.childCount)
                go = grid.transform.GetChild(index).gameObject;
            else
                go = NGUITools.AddChild(grid.gameObject, gridItemTemplate);

            go.SetActive(true);
            go.name = sysData.id.ToString();

            var name = NGUITools.FindInChild<UILabel>(go, "name");
            name.text = ColorUtils.GetEquipColor(sysData.type, sysData.name);
            var ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go, "item")).initContainer();
            ic.setTipsActive(false);
            ic.setGoods((uint)sysData.id);
            ic.updateGoodsSprite();
            ic.GetComponent<BoxCollider>().enabled = false;

            var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysData.id);
            if (count <= 0)
            {
                var sprite = NGUITools.FindInChild<UISprite>(go, "item/icon");
                sprite.IsGray = true;
                go.GetComponent<Button>().onClick = null;
                ic.labelNumber.text = string.Empty;
            }
            else
            {
                go.GetComponent<Button>().onClick = clickSelectItem;
                ic.labelNumber.text = count.ToString();
            }

            var btn_d = NGUITools.FindChild(go, "btn_d");
            btn_d.SetActive(false);

            if (count > 0 && cacheCostGoods != null && cacheCostGoods.ContainsKey((uint)sysData.id))
            {
                var cacheCount = cacheCostGoods[(uint)sysData.id];
                // A cached pick larger than the current bag count is cut to the bag count; for
                // example a cached 5 with 3 left restores 3.
                selectItemCount = cacheCount > count ? (uint)count : cacheCount;
                SelectItem(go);
            }
        }

        /// <summary>
        /// Count to pick on the next SelectItem call; zero means "take as many as fit". Only cache
        /// restores set it above zero.
        /// </summary>
        uint selectItemCount;

        private void clickSelectItem(GameObject go)
        {
            selectItemCount = 0;
            SelectItem(go);
        }
        private void SelectItem(GameObject go)
        {
            // Materials cannot be picked in diamond mode; the player is told to switch first.
            if (togDiam.value)
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetFumoView_900"));//请先点击磨具材料
                return;
            }

            // Once the picked total fills the slider, further items are ignored.
            if (slider.value >= 1) return;
            var ic = NGUITools.FindInChild<ItemContainer>(go, "item");
            var goodsId = uint.Parse(go.name);
            var ownCount = (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            var costCount = GetCostCount();
            var maxCost = GetFumoNeedItemCount();
            // Takes the whole bag count if it fits, otherwise only the remainder. Example: need
            // 10, already picked 3, owning 9 gives 3 + 9 = 12 > 10, so 7 are picked.
            var curSelectCount = costCount + ownCount <= maxCost ? ownCount : maxCost - costCount;
            if (selectItemCount != 0)
            {
                curSelectCount = selectItemCount;
            }
            costCount += curSelectCount;
            costGoodsDic.Add(goodsId, curSelectCount);
            ic.labelNumber.text = string.Format("{0}/{1}", curSelectCount, ownCount);

            ShowSlider();

            var btn_d = NGUITools.FindChild(go, "btn_d");
            btn_d.SetActive(true);
            // After a pick, clicking the entry again takes back one at a time; at zero the entry
            // is removed and the first-click handler returns, which is what keeps Add from seeing
            // the same id twice.
            go.GetComponent<Button>().onClick = delegate (GameObject g)
            {
                costGoodsDic[goodsId]--;
                if (costGoodsDic[goodsId] > 0)
                {
                    ic.labelNumber.text = string.Format("{0}/{1}", costGoodsDic[goodsId], ownCount);
                }
                else
                {
                    costGoodsDic.Remove(goodsId);
                    ic.labelNumber.text = ownCount.ToString();
                    btn_d.SetActive(false);
                    go.GetComponent<Button>().onClick = clickSelectItem;
                }
                ShowSlider();
            };
        }

        private void ShowSlider()
        {
            var costCount = GetCostCount();
            var needItemCount = GetFumoNeedItemCount();
            // In diamond mode the slider always shows full, because materials are not used.
            if (togDiam.value) costCount = needItemCount;

            // Progress is the picked total divided by the needed count; the needed count is never
            // below 2, so there is no division by zero. Example: 3 of 10 gives 0.3.
            slider.value = costCount / (needItemCount * 1f);
            txtSliderCount.text = string.Format("{0}/{1}", costCount, needItemCount);
        }

        private uint GetCostCount()
        {
            uint count = 0;
            foreach (var value in costGoodsDic.Values)
                count += value;
            return count;
        }

        /// <summary>
        /// The number of locked slots sets the material count per roll: 0→2, 1→5, 2→10, 3→20. Four
        /// locks fall to the default 2, but both roll paths refuse four locks before sending.
        /// </summary>
        private uint GetFumoNeedItemCount()
        {
            var locks = GetLockPosList();
            switch (locks.Count)
            {
                case 0: return 2u;
                case 1: return 5u;
                case 2: return 10u;
                case 3: return 20u;
                default: return 2u;
            }
        }

        /// <summary>
        /// Returns 1-based positions of the slots whose lock toggle is on, in slot order.
        /// </summary>
        private List<byte> GetLockPosList()
        {
            var lockPositions = new List<byte>();
            for (byte i = 0; i < fumoAttrGo.Length; ++i)
                if (NGUITools.FindInChild<UIToggle>(fumoAttrGo[i], "lock").value)
                    lockPositions.Add((byte)(i + 1));
            return lockPositions;
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override int panelID
        {
            // Panel id given to RulesView by the rules button.
            get { return 135; }
        }

        /// <summary>
        /// Stores the wardrobe id before opening, because the refresh methods run on open and read
        /// fashionId.
        /// </summary>
        public void OpenView(uint fashionId)
        {
            this.fashionId = fashionId;
            OpenView();
        }
    }
}
