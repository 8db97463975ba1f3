/*
 * Shows the Zhuxin screen for guards: a grid of guards on the right, the selected guard's icon,
 * level and level-up attribute, up to five refine slots, and the attribute rows of the chosen
 * slot. Picking a cost toggle sets selectType, and the main button sends a Zhuxin request for the
 * current guard and slot through GuardSpriteControl. Results come back through GuardSpriteMode
 * events, which refresh the attribute rows and cost labels. Auto mode lets Update send one request
 * at a time: b_IsSend is set when a request goes out and cleared when a result or an auto-stop
 * event arrives.
 */
using PCustomDataType;
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.core;
using com.game.Public.Rules;
using com.game.utils;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.GuardSprite
{
    /// <summary>
    /// One attribute row under "left/property". Go is the row object, hidden when the slot has
    /// fewer attributes than there are rows.
    /// </summary>
    class Property
    {
        public UILabel Name;
        public UILabel Value;
        public UILabel Rate;
        public GameObject Go;
    }

    class GuardSpriteZhuxinView : BaseView<GuardSpriteZhuxinView>
    {
        private UISprite spiritIcon;

        private UILabel labLevel;

        private UILabel labAttr;

        private List<Property> listProperty;
        private List<UIToggle> pointToggles;

        private UIGrid grid;

        /// <summary>
        /// 1-based refine slot shown now. It matches the point toggle names "1" to "5", so
        /// refineList[showPointIndex - 1] is the slot.
        /// </summary>
        private byte showPointIndex = 1;

        private byte _curGuardId;

        /// <summary>
        /// Cost options last passed to setZhuxinCostInfo, searched by type in onSelect.
        /// </summary>
        private List<PGuardCastCost> listCostCur;

        /// <summary>
        /// Cost type of the selected cost toggle, parsed from that toggle's name. Type 4 switches
        /// both the button label and the click path to the one-key confirmation.
        /// </summary>
        private byte selectType;

        private UILabel zhuxinLabel;

        private Button btn_Zhuxin;
        private Button btn_ZhuxinAuto;
        private Button btn_ZhuxinStop;
        private UILabel labelRate;

        private bool b_IsAuto;

        /// <summary>
        /// True while an auto request is waiting for its result, so Update sends at most one
        /// request per result.
        /// </summary>
        private bool b_IsSend;

        /// <summary>
        /// Config of the selected guard. InitSprits uses it to choose which grid toggle starts
        /// selected, and null lets every toggle be set.
        /// </summary>
        private SysGuardVo curVo;

        public override string url
        {
            get
            {
                return "UI/GuardSprite/GuardSpriteZhuxinView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get { return 278; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (g =>
            {
                CloseView();
            });

            grid = FindInChild<UIGrid>("right/spirits/grid");

            spiritIcon = FindInChild<UISprite>("left/info/item/icon");

            labLevel = FindInChild<UILabel>("left/info/level");

            labAttr = FindInChild<UILabel>("left/info/attr");

            pointToggles = new List<UIToggle>();
            // The five point toggles are fixed children named 1 to 5. OnPointToggleChange parses
            // those names, so renaming them breaks slot selection.
            for (int i = 0; i < 5; i++)
            {
                UIToggle pointToggle = FindInChild<UIToggle>("left/Points/" + (i + 1));
                pointToggles.Add(pointToggle);
                pointToggle.onStateChange = new UIToggle.OnStateChange(OnPointToggleChange);
            }

            listProperty = new List<Property>();
            foreach (Transform child in FindInChild<Transform>("left/property"))
            {
                Property p = new Property
                {
                    Go = child.gameObject,
                    Name = NGUITools.FindInChild<UILabel>(child.gameObject, "name"),
                    Value = NGUITools.FindInChild<UILabel>(child.gameObject, "value"),
                    Rate = NGUITools.FindInChild<UILabel>(child.gameObject, "rate"),
                };
                listProperty.Add(p);
            }

            FindInChild<UIWidgetContainer>("left/rule").onClick = (go =>
             {
                 RulesView.instance.ShowWindow(panelID);
             });

            labelRate = FindInChild<UILabel>("middle/rate");
            zhuxinLabel = FindInChild<UILabel>("middle/btnZhuxin/label");
            btn_Zhuxin = FindInChild<Button>("middle/btnZhuxin");
            btn_ZhuxinStop = FindInChild<Button>("middle/btnZhuxinStop");
            btn_ZhuxinAuto = FindInChild<Button>("middle/btnInZhuxinAuto");
            btn_Zhuxin.onClick = onZhuxinClick;
            btn_ZhuxinStop.onClick = onZhuxinStop;
            btn_ZhuxinAuto.onClick = onZhuxinAuto;
            // Only the Zhuxin and auto buttons show at first. SetAutoBtnState swaps them with the
            // stop button.
            btn_ZhuxinStop.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            // The view stays hidden until setZhuxinCostInfo gets a non-empty cost list, either the
            // cached one passed below or one arriving later with UPDATE_ZHUXIN_COST_INFO.
            gameObject.SetActive(false);
            Singleton<GuardSpriteControl>.Instance.GetCostInfo();

            InitSprits();
            SetPointToggle();
            setZhuxinCostInfo(Singleton<GuardSpriteMode>.Instance.ListZhuxinCostInfo);
        }

        private void onZhuxinClick(GameObject go)
        {
            if (selectType == 4)
            {
                // Type 4 asks for confirmation before the one-key request. It sends the current
                // guard and slot but not selectType.
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("GuardSpriteZhuxinView_100"), "ONE_KEY_ZHUXIN", () => { Singleton<GuardSpriteControl>.Instance.ZhuxinOneKey(_curGuardId, showPointIndex); });
            }
            else
            {
                onZhuxin(go);
            }
        }

        private void onZhuxin(GameObject go)
        {
            Singleton<GuardSpriteControl>.Instance.Zhuxin(_curGuardId, showPointIndex, selectType);
        }

        private void onZhuxinStop(GameObject go)
        {
            b_IsAuto = false;
            SetAutoBtnState(false);
        }

        private void onZhuxinAuto(GameObject go)
        {
            b_IsAuto = true;
            SetAutoBtnState(true);
        }

        /// <summary>
        /// CurAuto true shows only the stop button, and false shows the Zhuxin and auto buttons.
        /// </summary>
        public void SetAutoBtnState(bool CurAuto)
        {
            btn_Zhuxin.SetActive(!CurAuto);
            btn_ZhuxinAuto.SetActive(!CurAuto);
            btn_ZhuxinStop.SetActive(CurAuto);
        }

        private void SetPointToggle()
        {
            PGuard pGuard = Singleton<GuardSpriteMode>.Instance.GetGuardByID(_curGuardId);
            // Each refresh starts again at slot 1 before the loop turns off any slots that are
            // unavailable.
            showPointIndex = 1;
            pointToggles[showPointIndex - 1].value = true;
            // Sorting by pos makes list index i match slot i + 1, which the loop and ShowAttrInfo
            // depend on.
            pGuard.refineList.Sort(sortRefine);

            for (int i = 0; i < 5; i++)
            {
                // A slot is offered only when three things hold: the guard's level reaches that
                // slot's LockLvl entry, the guard has that many refine entries, and the slot has
                // attributes. A disabled slot is also unchecked, so a hidden toggle never stays
                // selected.
                if (pGuard.lvl >= Singleton<GuardSpriteMode>.Instance.LockLvl[i] && i < pGuard.refineList.Count && pGuard.refineList[i].attrIds.Count > 0)
                {
                    pointToggles[i].SetActive(true);
                }
                else
                {
                    pointToggles[i].value = false;
                    pointToggles[i].SetActive(false);
                }
            }
        }

        private void OnPointToggleChange(bool state)
        {
            // Only the toggle being turned on acts. The state-off call from the toggle being left
            // is ignored.
            if (state)
            {
                if (b_IsAuto)
                {
                    // Changing slot stops auto mode, so auto requests never go on against a slot
                    // the user has left.
                    onZhuxinStop(null);
                }

                showPointIndex = byte.Parse(UIToggle.current.name);
                ShowAttrInfo();
            }
        }

        int sortRefine(PGuardRefine a, PGuardRefine b)
        {
            return a.pos.CompareTo(b.pos);
        }

        /// <summary>
        /// gains hold the latest gain per attribute in hundredths of a percent, so 150 shows as
        /// "1.50%". With no gains every rate shows a red "0". The gains are indexed by attribute
        /// position and must be at least as long as the slot's attrIds.
        /// </summary>
        private void ShowAttrInfo(List<uint> gains = null)
        {
            PGuard pGuard = Singleton<GuardSpriteMode>.Instance.GetGuardByID(_curGuardId);
            pGuard.refineList.Sort(sortRefine);

            for (int j = 0; j < listProperty.Count; j++)
            {
                Property pro = listProperty[j];
                // The slot comes from showPointIndex. SetPointToggle hides slots without refine
                // data, so the slot index normally stays inside refineList.
                PGuardRefine refine = pGuard.refineList[showPointIndex - 1];

                if (j < refine.attrIds.Count)
                {
                    pro.Go.SetActive(true);

                    SysGuardStarVo star = BaseDataMgr.instance.GetDataById<SysGuardStarVo>(refine.attrIds[j]);

                    pro.Name.text = ColorUtils.GetEquipColor(star.quality, VoUtils.RoleAttrFormat((PropertyConst)star.attr, (ulong)star.value, false, true, false, ":"));
                    // castAddList holds the bonus in ten-thousandths, and a missing entry counts
                    // as 0. For example, a star value of 200 and an entry of 2500 give cast 0.25,
                    // which shows as "+50" and "（25.00%）". The bonus is rounded up.
                    float cast = j >= refine.castAddList.Count ? 0 : refine.castAddList[j] / 10000f;
                    pro.Value.text = ColorUtils.GetColorText("[1094e9]", "+" + (int)Math.Ceiling(star.value * cast)) + ColorUtils.GetColorText("[279800]", "（" + (cast * 100).ToString("f2") + "%）");
                    string r = gains == null ? ColorUtils.GetColorText("[ff0000]", "0") : ColorUtils.GetColorText("[279800]", (gains[j] * 0.01f).ToString("f2") + "%");
                    pro.Rate.text = r;
                }
                else
                {
                    pro.Go.SetActive(false);
                }
            }
        }

        private void InitSprits()
        {
            // Guards are sorted by id, so grid slot i always shows the i-th lowest id.
            List<PGuard> spirits = Singleton<GuardSpriteMode>.Instance.GetZhuxinList();
            spirits.Sort((PGuard l, PGuard r) => { return l.id.CompareTo(r.id); });
            GameObject childIcon = null;

            // The loop runs up to the larger of the child count and the guard count. Extra
            // children are hidden, and missing ones are cloned from the last existing child.
            for (int i = 0; i < grid.transform.childCount || i < spirits.Count; i++)
            {
                GameObject childGO = FindChild("right/spirits/grid/" + i);

                if (i < spirits.Count)
                {
                    if (childGO == null)
                    {
                        childGO = NGUITools.AddChild(grid.gameObject, childIcon);
                    }
                    else
                    {
                        childIcon = childGO;
                    }

                    childGO.SetActive(true);
                    // Children are named by index so FindChild("right/spirits/grid/" + i) finds
                    // them again on the next call.
                    childGO.name = i.ToString();

                    // The level and id are captured now, so the toggle handler passes values from
                    // when the grid was built.
                    uint lvl = spirits[i].lvl;
                    byte id = spirits[i].id;
                    SysGuardVo vo = BaseDataMgr.instance.GetDataById<SysGuardVo>(id);
                    UILabel name = NGUITools.FindInChild<UILabel>(childGO, "name");
                    name.text = vo.name;
                    name.color = ColorConst.Color2_color;

                    UILabel liftButton = NGUITools.FindInChild<UILabel>(childGO, "lvl");
                    liftButton.text = "LV." + lvl;
                    liftButton.color = ColorConst.Color1_color;

                    UISprite headIcon = NGUITools.FindInChild<UISprite>(childGO, "head");
                    ItemSpriteExt.SetItemIcon(headIcon, vo.icon);

                    var tg = childGO.GetComponent<UIToggle>();
                    tg.onStateChange = (state) =>
                    {
                        // Checking UIToggle.current keeps a shared toggle event from running every
                        // guard's handler.
                        if (state && UIToggle.current == tg)
                        {
                            OnSlectSpiritChange(vo, lvl, id);
                        }
                    };
                    if (curVo == null || vo.id == curVo.id)
                    {
                        tg.value = true;
                    }
                }
                else
                {
                    childGO.SetActive(false);
                }
            }

            grid.Reposition();
        }

        private void SetSpriteInfo()
        {
            ItemSpriteExt.SetItemIcon(spiritIcon, curVo.icon);
            PGuard pgd = Singleton<GuardSpriteMode>.Instance.GetGuardByID(_curGuardId);
            labLevel.text = ColorUtils.GetColorText("[4e321e]", LanguageManager.GetWord("GuardSpriteZhuxinView_200") + pgd.lvl);
            // The level-up attribute for level L is lvlup_attr[L - 2]. Element [0] is the
            // attribute and [2] is the value. For example, level 3 gives idx 2 and reads row 1.
            // Level 1 gives idx 0 and shows the fallback text.
            int idx = pgd.lvl - 1;
            labAttr.text = ColorUtils.GetColorText("[4e321e]", idx > 0 ? VoUtils.RoleAttrFormat((PropertyConst)(int)curVo.lvlup_attr[idx - 1][0], (ulong)curVo.lvlup_attr[idx - 1][2], false, true, false, "+") : LanguageManager.GetWord("GuardSpriteStrengNewView_100"));
        }

        /// <summary>
        /// Switching guards stops auto mode first, then rebuilds the header and slots, and shows
        /// slot 1's attributes without gains.
        /// </summary>
        private void OnSlectSpiritChange(SysGuardVo vo, uint lvl, byte id)
        {
            if (b_IsAuto)
            {
                onZhuxinStop(null);
            }
            _curGuardId = id;
            curVo = vo;

            SetSpriteInfo();
            SetPointToggle();
            ShowAttrInfo();
        }

        public void OpenView(byte guardId)
        {
            // The guard is set before base.OpenView, so HandleAfterOpenView selects this guard in
            // the grid.
            _curGuardId = guardId;
            curVo = BaseDataMgr.instance.GetDataById<SysGuardVo>(guardId);
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuardSpriteMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GuardSpriteMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        /// <summary>
        /// This removes the same two handlers that RegisterUpdateHandler adds, so the mode
        /// singleton keeps no handlers of a closed view.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            Singleton<GuardSpriteMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GuardSpriteMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == Singleton<GuardSpriteMode>.Instance && code == GuardSpriteMode.UPDATE_ZHUXIN)
            {
                // The payload is guard id, slot and per-attribute gains. Gains are shown only when
                // they belong to the guard and slot on screen.
                com.game.Public.core.Tuple<byte, byte, List<uint>> t = param as com.game.Public.core.Tuple<byte, byte, List<uint>>;
                if (t.item1 == _curGuardId && t.item2 == showPointIndex)
                {
                    ShowAttrInfo(t.item3);
                }
                setZhuxinCostInfo(Singleton<GuardSpriteMode>.Instance.ListZhuxinCostInfo);
                // The cost labels and the in-flight flag are updated for every Zhuxin result, even
                // one for another slot, so Update can send the next auto request.
                b_IsSend = false;
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<GuardSpriteMode>.Instance)
            {
                if (code == GuardSpriteMode.UPDATE_ZHUXIN_COST_INFO)
                {
                    setZhuxinCostInfo(Singleton<GuardSpriteMode>.Instance.ListZhuxinCostInfo);
                }
                else if (code == GuardSpriteMode.UPDATE_ZHUXIN_AUTO_STOP)
                {
                    // The auto-stop event from the mode ends auto mode and clears the in-flight
                    // flag, just as the stop button does.
                    b_IsSend = false;
                    b_IsAuto = false;
                    SetAutoBtnState(false);
                }
            }
        }

        private void setZhuxinCostInfo(List<PGuardCastCost> costs)
        {
            listCostCur = costs;
            // An empty or null list returns early and leaves the view hidden if it has not yet
            // been shown. The list is still stored for onSelect.
            if (costs == null || costs.Count == 0)
            {
                return;
            }

            gameObject.SetActive(true);
            Transform childTransform = FindInChild<Transform>("middle/toggles");

            // Each cost toggle is renamed to its cost type, and onSelect parses that name. The
            // loop indexes costs by toggle position, so there must be at least as many costs as
            // toggles.
            for (int i = 0; i < childTransform.childCount; i++)
            {
                GameObject toggleChlidGo = childTransform.GetChild(i).gameObject;
                toggleChlidGo.name = costs[i].type.ToString();

                // Every toggle but the last shows a plain cost number. The last one shows an item
                // icon with the bag count over the amount needed, green if there are enough and
                // red if not.
                if (i < childTransform.childCount - 1)
                {
                    NGUITools.FindInChild<UILabel>(toggleChlidGo, "value").text = costs[i].num.ToString();
                }
                else
                {
                    uint id = costs[i].goodsId;
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                    UISprite iconItem = NGUITools.FindInChild<UISprite>(toggleChlidGo, "icon");
                    ItemSpriteExt.SetItemIcon(iconItem, vo.icon);
                    long curHaveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id);
                    String countText = ColorUtils.GetColorText(curHaveCount >= costs[i].num ? "[279800]" : "[ff0000]", curHaveCount.ToString()) + ColorUtils.GetColorText("[4e321e]", "/" + costs[i].num);
                    NGUITools.FindInChild<UILabel>(toggleChlidGo, "value").text = countText;
                }

                toggleChlidGo.GetComponent<UIToggle>().onStateChange = onSelect;
            }
        }

        private void onSelect(bool state)
        {
            if (state)
            {
                selectType = byte.Parse(UIToggle.current.gameObject.name);
                PGuardCastCost pGuardCastCost = listCostCur.Find(o => { return o.type == selectType; });
                // min and max are in hundredths of a percent. For example, min 50 and max 300 show
                // as "0.5%~3%".
                labelRate.text = pGuardCastCost.min * 0.01f + "%~" + pGuardCastCost.max * 0.01f + "%";
                changeButtonLabel();
            }
        }

        private void changeButtonLabel()
        {
            if (selectType == 4)
            {
                zhuxinLabel.text = LanguageManager.GetWord("GuardSpriteZhuxinView_300");
            }
            else
            {
                zhuxinLabel.text = LanguageManager.GetWord("GuardSpriteZhuxinView_400");
            }
        }

        public override void Update()
        {
            // In auto mode this sends one request per frame at most, and only after the previous
            // result has cleared b_IsSend. Auto requests go through onZhuxin with the current
            // selectType.
            if (b_IsAuto && !b_IsSend)
            {
                b_IsSend = true;
                onZhuxin(null);
            }
        }
    }
}
