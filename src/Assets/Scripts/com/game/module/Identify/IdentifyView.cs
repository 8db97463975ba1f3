/*
 * Drives equipment identification in three modes (first, again, holy). The player picks one
 * equipment item from a companion SimpleBagView, the panel shows its item and gold cost, and its
 * buttons send identify or save requests through IdentifyControl. OpenView stores the mode and an
 * optional goods id. HandleAfterOpenView then opens the bag with showRule as the filter and
 * posSort as the order, preselects that id and sets the widgets for the mode. The selection lives
 * in curEquip and the equip container, and selectEquip and clear keep it, the cost labels and the
 * bag in step. Server results arrive as IdentifyMode events (code 0x18 with a goods id, code
 * 0x19), and role and goods events recolour the cost labels.
 */
namespace Assets.Scripts.com.game.module.Identify {
    using System;
    using System.Collections.Generic;
    using global::com.game;
    using global::com.game.consts;
    using global::com.game.data;
    using global::com.game.Public.Confirm;
    using global::com.game.Public.Message;
    using global::com.game.Public.Rules;
    using global::com.game.manager;
    using global::com.game.module.Alchemy.SimpleBag;
    using global::com.game.module.Identify;
    using global::com.game.module.Mall;
    using global::com.game.module.test;
    using global::com.game.vo;
    using Assets.Scripts.com.game.module.Role.Goods;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
    using Com.Game.Module.Tips;
    using Com.Game.Module.Waiting;
    using PCustomDataType;
    using UnityEngine;

    /// <summary>
    /// Singleton-style panel from BaseView. Its behaviour depends on identifyViewType, which must
    /// be set before opening, as OpenView does.
    /// </summary>
    internal class IdentifyView : BaseView<IdentifyView> {
        private bool isMulti;
        /// <summary>
        /// Item consumed per identification. The constructor value matches first mode, and
        /// setUIByViewType reassigns it for every mode on each opening.
        /// </summary>
        private uint costGoodsId;
        public IdentifyViewType identifyViewType;
        private UILabel itemCount;
        private UILabel gold;
        private UILabel txtDesc;
        private UISprite costItemIcon;
        private UIToggle autoBuy;
        public Button btn;
        public Button rm;
        public Button btnMulti;
        private ItemContainer equip;
        /// <summary>
        /// Null while nothing is selected. The cost labels then show "0" and "0/0", and the
        /// identify buttons do nothing.
        /// </summary>
        private PGoods curEquip;
        /// <summary>
        /// Goods id to preselect after the bag opens. It stays 0 unless OpenView passes one, and
        /// Clear resets it to 0.
        /// </summary>
        private uint openId;
        private GameObject againObj;
        private Button btnSave;
        private GameObject curAttr;
        private GameObject newAttr;
        private UILabel labCurAttr;
        private UILabel labNewAttr;

        public IdentifyView() {
            this.costGoodsId = 100011;
        }

        public override ViewLayer layerType {
            get {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Rules panel id for the current mode, read by the rules button. Any mode other than first
        /// and again, that is holy, gets the last value.
        /// </summary>
        public override int panelID {
            get {
                if (this.identifyViewType == IdentifyViewType.first) {
                    return 0x7f;
                }
                if (this.identifyViewType == IdentifyViewType.again) {
                    return 0xb0;
                }
                return 0x110;
            }
        }

        /// <summary>
        /// Stores the mode and id before base.OpenView, because HandleAfterOpenView and panelID
        /// read both once the view opens.
        /// </summary>
        public void OpenView(IdentifyViewType type = IdentifyViewType.first, uint id = 0) {
            this.identifyViewType = type;
            this.openId = id;
            base.OpenView();
        }

        /// <summary>
        /// Looks up widgets by child path and wires the click handlers. The remove button starts
        /// hidden and is shown only by selectEquip.
        /// </summary>
        protected override void Init() {
            this.itemCount = base.FindInChild<UILabel>("left/item/num");
            this.gold = base.FindInChild<UILabel>("left/gold/num");
            this.txtDesc = base.FindInChild<UILabel>("left/tip");
            this.autoBuy = base.FindInChild<UIToggle>("left/autoBuy");
            // The toggle starts from IdentifyMode.AutoBuyItem and writes every change back, so the
            // choice lives in the mode singleton rather than in this view.
            this.autoBuy.value = Singleton<IdentifyMode>.Instance.AutoBuyItem;
            this.autoBuy.onStateChange = new UIToggle.OnStateChange(delegate (bool isOn) {
                Singleton<IdentifyMode>.Instance.AutoBuyItem = isOn;
            });
            this.rm = base.FindInChild<Button>("left/rm");
            this.rm.onClick = new UIWidgetContainer.VoidDelegate(this.onRemove);
            this.rm.SetActive(false);
            this.againObj = FindChild("left/advance");
            this.btnSave = base.FindInChild<Button>("left/advance/newAttr/btn_save");
            this.curAttr = FindChild("left/advance/curAttr");
            this.newAttr = FindChild("left/advance/newAttr");
            this.labCurAttr = base.FindInChild<UILabel>("left/advance/curAttr/label");
            this.labNewAttr = base.FindInChild<UILabel>("left/advance/newAttr/label");
            this.btnSave.onClick = new UIWidgetContainer.VoidDelegate(this.SaveOnClick);
            this.btn = base.FindInChild<Button>("left/btn");
            this.btn.onClick = new UIWidgetContainer.VoidDelegate(this.onIdentify);
            this.btnMulti = base.FindInChild<Button>("left/btnMulti");
            this.btnMulti.onClick = new UIWidgetContainer.VoidDelegate(this.onIdentifyMulti);

            // panelID is read when the button is clicked, not when it is wired, so the rules shown
            // follow the mode of the current opening.
            UIWidgetContainer.VoidDelegate onClick = delegate(GameObject e) {
                RulesView.instance.ShowWindow(this.panelID, null);
            };
            base.FindInChild<Button>("btn_rules").onClick = onClick;
            // Adds an ItemContainer to the equip slot if none exists. It shows the selected goods
            // and holds the ids compared in DataUpdatedWithParam.
            this.equip = NGUITools.AddMissingComponent<ItemContainer>(this.FindChild("left/equip")).initContainer();
            this.costItemIcon = base.FindInChild<UISprite>("left/item/icon");
        }
    
        /// <summary>
        /// Subscribes to role, goods and identify data events. CancelUpdateHandler must remove the
        /// same four handlers.
        /// </summary>
        public override void RegisterUpdateHandler() {
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<GoodsMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<IdentifyMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
            Singleton<IdentifyMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        public override void CancelUpdateHandler() {
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<GoodsMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<IdentifyMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
            Singleton<IdentifyMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
            // Drops any pending one-shot callback, so a reply that arrives after unsubscribing
            // cannot run it later.
            this.updateCallback = null;
        }

        /// <summary>
        /// Reacts only when IdentifyMode sends code 0x18 and the param matches the displayed goods
        /// id. The param is unboxed to uint only after the first two checks pass, so it must be a
        /// boxed uint.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param) {
            if (((sender == Singleton<IdentifyMode>.Instance) && (code == 0x18)) && (this.equip.Id == ((uint) param))) {
                // Reloads the slot with the same ids. curEquip then takes the refreshed GoodsInfo,
                // so later cost and attribute reads use the new data.
                this.equip.setGoods(this.equip.GoodsId, this.equip.Id, true);
                this.curEquip = this.equip.GoodsInfo;
                if (this.identifyViewType == IdentifyViewType.first) {
                    // Only first mode pops up the equipment tips, without buttons, to show the
                    // identified result.
                    Singleton<EquiptTipsView>.Instance.OpenViewByVo(this.equip.GoodsInfo, EquiptTipsState.NoBtns, PopupRule.B_ManualRule, null, 0UL, false, null);
                }
                // The callback runs at most once and is cleared right after the matching update.
                if (this.updateCallback != null) {
                    this.updateCallback();
                    this.updateCallback = null;
                }
            }
        }

        /// <summary>
        /// Routes events by sender. A fortune change refreshes the gold label, a goods change
        /// refreshes the item count, and IdentifyMode code 0x19 refreshes the pending-attribute
        /// panels.
        /// </summary>
        public override void DataUpdated(object sender, int code) {
            if (sender == Singleton<RoleMode>.Instance) {
                if (code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE) {
                    this.updateGold();
                }
            }
            else {
                if (sender == Singleton<GoodsMode>.Instance) {
                    if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS) {
                        this.updateItemCount();
                    }
                }
                else {
                    if ((sender == Singleton<IdentifyMode>.Instance) && (code == 0x19)) {
                        this.SetAgainInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Colours the gold cost red when it exceeds the player's gold. For example, a cost of 500
        /// against 300 gold shows a red "500".
        /// </summary>
        private void updateGold() {
            if (this.curEquip != null) {
                uint goldCost = Singleton<IdentifyMode>.Instance.GetGoldCost(this.curEquip, this.identifyViewType);
                if (goldCost <= MeVo.instance.gold) {
                    this.gold.color = ColorConst.WHITE_COLOR;
                }
                else {
                    this.gold.color = ColorConst.RED_COLOR;
                }
                this.gold.text = goldCost.ToString();
            }
            else {
                this.gold.text = "0";
                this.gold.color = ColorConst.WHITE_COLOR;
            }
        }

        /// <summary>
        /// Shows bag count over required count. For example, 3 items in the bag and a cost of 5
        /// show a red "3/5". The int and uint operands are compared as long.
        /// </summary>
        private void updateItemCount() {
            if (this.curEquip != null) {
                uint itemCost = Singleton<IdentifyMode>.Instance.GetItemCost(this.curEquip);
                int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.costGoodsId);
                this.itemCount.text = goodsCountInBag + "/" + itemCost;
                if (goodsCountInBag >= itemCost) {
                    this.itemCount.color = ColorConst.WHITE_COLOR;
                }
                else {
                    this.itemCount.color = ColorConst.RED_COLOR;
                }
            }
            else {
                this.itemCount.text = "0/0";
                this.itemCount.color = ColorConst.WHITE_COLOR;
            }
        }

        /// <summary>
        /// Multi-identify. Existing pending attributes for this equipment must be resolved first,
        /// so MultiIdentifyView opens for them. Otherwise, if the cost is met, identification
        /// starts directly when the no-more-tip flag for this mode is set, or goes through
        /// IdentifySelectView first. If the cost is not met, nothing happens here.
        /// </summary>
        private void onIdentifyMulti(GameObject go) {
            if (this.curEquip != null) {
                List<PEquipAppraiseArray> pendingAttrs;
                // TryGetValue leaves pendingAttrs null when the equipment has no entry, and the
                // next check covers that case.
                Singleton<IdentifyMode>.Instance.GetNewAppraiseAttrs(this.identifyViewType == IdentifyViewType.holy).TryGetValue(this.curEquip.id, out pendingAttrs);
                if ((pendingAttrs != null) && (pendingAttrs.Count > 0)) {
                    Singleton<MultiIdentifyView>.Instance.OpenView(this.curEquip.id, this.identifyViewType == IdentifyViewType.holy);
                }
                else {
                    bool enoughCost = Singleton<IdentifyMode>.Instance.isEnoughCost(this.curEquip.id, this.identifyViewType == IdentifyViewType.holy);
                    if (enoughCost) {
                        bool isHoly = this.identifyViewType == IdentifyViewType.holy;
                        if ((Singleton<IdentifyMode>.Instance.nomoreTip && !isHoly) || (Singleton<IdentifyMode>.Instance.nomoreTipHoly && isHoly)) {
                            Singleton<MultiIdentifyView>.Instance.OpenViewAndIdentify(this.curEquip.id, isHoly);
                        }
                        else {
                            Singleton<IdentifySelectView>.Instance.OpenView(this.curEquip.id, isHoly);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Single identify. First mode refuses items that are already identified. Then the gold is
        /// checked, which returns early when short, and then the cost items.
        /// </summary>
        private void onIdentify(GameObject go) {
            if (this.curEquip != null) {
                if (IdentifyPGoods.IsIdentify(this.curEquip) && (this.identifyViewType == IdentifyViewType.first)) {
                    MessageManager.Show(LanguageManager.GetWord("IdentifyView_100"), MessageManager.ShowType.NORMAL);
                }
                else {
                    if (this.identifyViewType == IdentifyViewType.first) {
                        if (!GoodsConst.isGoldEnough((int) Singleton<IdentifyMode>.Instance.GetGoldCost(this.curEquip, IdentifyViewType.first), null)) {
                            return;
                        }
                    }
                    else {
                        if (!GoodsConst.isGoldEnough((int) Singleton<IdentifyMode>.Instance.GetGoldCost(this.curEquip, this.identifyViewType), null)) {
                            return;
                        }
                    }
                    // Compares a bag count (int) with a required count (uint). For example, 2 in
                    // the bag against a cost of 3 counts as a shortage.
                    int goodsCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag(this.costGoodsId);
                    uint itemCost = Singleton<IdentifyMode>.Instance.GetItemCost(this.curEquip);
                    if (this.identifyViewType == IdentifyViewType.first) {
                        // First mode with auto-buy off and a shortage sends the player to the
                        // source guide for the cost item instead of requesting.
                        if (!Singleton<IdentifyMode>.Instance.AutoBuyItem && (itemCost > goodsCountInBag)) {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(this.costGoodsId);
                        }
                        else {
                            // With auto-buy on and a shortage, the mall confirm appears only while
                            // AutoBuyTips is set, and request runs from its callback. Auto-buy on
                            // without tips, or no shortage, requests at once.
                            if ((Singleton<IdentifyMode>.Instance.AutoBuyItem && (itemCost > goodsCountInBag)) && Singleton<IdentifyMode>.Instance.AutoBuyTips) {
                                Singleton<MallMode>.Instance.ShowAutoBuyView(this.costGoodsId, "Identify_Item", true, delegate {
                                    this.request();
                                }, null);
                            }
                            else {
                                this.request();
                            }
                        }
                    }
                    else {
                        // Again and holy ignore auto-buy, so any shortage opens the source guide.
                        if (itemCost > goodsCountInBag) {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(this.costGoodsId);
                        }
                        else {
                            this.request();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the first pending attribute set. The button sits under newAttr, which SetAgainInfo
        /// shows only while curEquip is set and has pending attributes. The waiting view locks
        /// btnSave until a reply.
        /// </summary>
        private void SaveOnClick(GameObject go) {
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { this.btnSave });
            if (this.identifyViewType == IdentifyViewType.holy) {
                Singleton<IdentifyControl>.Instance.HolyAppraiseSave(GoodsConst.GetGoodsRepos(this.curEquip), this.curEquip.id, 1);
            }
            else {
                Singleton<IdentifyControl>.Instance.AppraiseSave(GoodsConst.GetGoodsRepos(this.curEquip), this.curEquip.id, 1);
            }
        }

        /// <summary>
        /// Sends the identify request for curEquip. The holy branch has no isMulti argument. The
        /// autoBuy toggle itself is passed, not its value.
        /// </summary>
        private void request() {
            if (this.identifyViewType == IdentifyViewType.holy) {
                Singleton<IdentifyControl>.Instance.IdentifyHoly(GoodsConst.GetGoodsRepos(this.curEquip), this.curEquip.id, this.autoBuy, 0, 0, true);
            }
            else {
                Singleton<IdentifyControl>.Instance.Identify(GoodsConst.GetGoodsRepos(this.curEquip), this.curEquip.id, this.autoBuy, this.isMulti, 0, 0, true);
            }
            // Locks the identify button after sending, so repeated clicks cannot queue duplicate
            // requests.
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { this.btn });
        }

        /// <summary>
        /// Empties the slot, reloads the bag and hides the attribute panels. SetAgainInfo does
        /// nothing in first mode.
        /// </summary>
        private void onRemove(GameObject go) {
            this.clear();
            Singleton<SimpleBagView>.Instance.ReLoad(false);
            this.SetAgainInfo();
        }

        /// <summary>
        /// Bag order: ascending equipment pos, then descending price within the same pos. For
        /// example, pos 1 sorts before pos 2, and for equal pos a price of 200 sorts before 100.
        /// </summary>
        private int posSort(PGoods x, PGoods y) {
            SysEquipVo equipVoX = BaseDataMgr.instance.getEquipVo(x.goodsId);
            SysEquipVo equipVoY = BaseDataMgr.instance.getEquipVo(y.goodsId);
            if (equipVoX.pos.CompareTo(equipVoY.pos) != 0) {
                return equipVoX.pos.CompareTo(equipVoY.pos);
            }
            return equipVoY.goods_price.CompareTo(equipVoX.goods_price);
        }

        /// <summary>
        /// The bag is opened first so that CurList exists for selectOpenId. selectOpenId is also
        /// passed as the bag's after-open callback, so preselection can happen now or when the bag
        /// finishes. clear runs before it to drop the previous selection.
        /// </summary>
        protected override void HandleAfterOpenView() {
            // First mode lists the bag only. Again and holy list the bag and the worn equipment.
            SimpleBagState state = (this.identifyViewType == IdentifyViewType.first) ? SimpleBagState.OneSelect : SimpleBagState.MultiSelect;
            Singleton<SimpleBagView>.Instance.OpenView(base.gameObject.GetComponent<UIPanel>(), state, new global::com.game.module.Alchemy.SimpleBag.SimpleBagView.SelectItemDelegate(this.selectEquip), new global::com.game.module.Alchemy.SimpleBag.SimpleBagView.ShowRule(this.showRule), false, new global::com.game.module.Alchemy.SimpleBag.SimpleBagView.HandleAfterOpen(this.selectOpenId), null, null, new Comparison<PGoods>(this.posSort));
            this.clear();
            this.selectOpenId();
            // Runs after selection, so SetAgainInfo inside it sees the preselected curEquip.
            this.setUIByViewType();
        }

        /// <summary>
        /// Sets the button text, description, visible widgets and cost item for the mode, then
        /// loads the cost item's icon.
        /// </summary>
        private void setUIByViewType() {
            Vector3 localPosition = this.btn.transform.localPosition;
            if (this.identifyViewType == IdentifyViewType.first) {
                this.btn.label.text = LanguageManager.GetWord("IdentifyView_300");
                localPosition.x = 0f;
                this.txtDesc.text = LanguageManager.GetWord("IdentifyView_400");
                this.btnMulti.SetActive(false);
                this.autoBuy.SetActive(true);
                this.againObj.SetActive(false);
                this.costGoodsId = 100011;
            }
            else {
                this.btn.label.text = (this.identifyViewType == IdentifyViewType.again) ? LanguageManager.GetWord("IdentifyView_600") : LanguageManager.GetWord("IdentifyView_200");
                // Shifts the main button left to share the row with btnMulti, which only these
                // modes show.
                localPosition.x = -110f;
                this.txtDesc.text = (this.identifyViewType == IdentifyViewType.again) ? LanguageManager.GetWord("IdentifyView_700") : LanguageManager.GetWord("IdentifyView_500");
                this.btnMulti.SetActive(true);
                this.autoBuy.SetActive(false);
                this.againObj.SetActive(true);
                this.costGoodsId = (this.identifyViewType == IdentifyViewType.again) ? 100077u : 100050u;
                // Asks the server for pending attributes only when none are cached for this mode,
                // and shows the waiting view meanwhile.
                if ((this.identifyViewType == IdentifyViewType.again) && (Singleton<IdentifyMode>.Instance.NewAppraiseAttrs == null)) {
                    Singleton<WaitingView>.Instance.OpenView();
                    Singleton<IdentifyControl>.Instance.AppraiseInfo();
                }
                else {
                    if ((this.identifyViewType == IdentifyViewType.holy) && (Singleton<IdentifyMode>.Instance.NewHolyAppraiseAttrs == null)) {
                        Singleton<WaitingView>.Instance.OpenView();
                        Singleton<IdentifyControl>.Instance.HolyAppraiseInfo();
                    }
                }
                this.SetAgainInfo();
            }
            this.btn.transform.localPosition = localPosition;
            // Looks up the icon of the cost item chosen above, so it must follow the costGoodsId
            // assignment.
            string iconName = BaseDataMgr.instance.GetDataById<SysItemVo>(this.costGoodsId).icon.ToString();
            this.costItemIcon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(iconName);
            this.costItemIcon.spriteName = iconName;
        }

        /// <summary>
        /// First mode has no attribute panels, so it returns without changes. Otherwise it shows
        /// the current attributes and, when present, the first pending set for curEquip. A missing
        /// or empty entry hides newAttr.
        /// </summary>
        private void SetAgainInfo() {
            if (this.identifyViewType != IdentifyViewType.first) {
                if (this.curEquip != null) {
                    this.curAttr.SetActive(true);
                    this.labCurAttr.text = GoodsConst.getEquipAttrStr(this.curEquip, this.identifyViewType == IdentifyViewType.holy);
                    Dictionary<uint, List<PEquipAppraiseArray>> dictionary = Singleton<IdentifyMode>.Instance.GetNewAppraiseAttrs(this.identifyViewType == IdentifyViewType.holy);
                    if (dictionary.ContainsKey(this.curEquip.id) && (dictionary[this.curEquip.id].Count > 0)) {
                        this.newAttr.SetActive(true);
                        this.labNewAttr.text = GoodsConst.getEquipAttrStr(dictionary[this.curEquip.id][0].list);
                    }
                    else {
                        this.newAttr.SetActive(false);
                    }
                }
                else {
                    this.labCurAttr.text = string.Empty;
                    this.newAttr.SetActive(false);
                    this.curAttr.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Linear search of the bag list that stops at the first id match. With openId 0, only
        /// goods whose id is 0 would match. A null list is skipped.
        /// </summary>
        private void selectOpenId() {
            List<PGoods> curList = Singleton<SimpleBagView>.Instance.CurList;
            if (curList != null) {
                foreach (PGoods goods in curList) {
                    if (goods.id == this.openId) {
                        this.selectEquip(goods);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Closes the companion bag and resets the no-more-tip flags, so the select prompt is asked
        /// again on the next multi-identify.
        /// </summary>
        protected override void HandleBeforeCloseView() {
            Singleton<SimpleBagView>.Instance.CloseView();
            Singleton<IdentifyMode>.Instance.resetNoMoreTip();
        }

        /// <summary>
        /// Makes pGoods the selection. It reloads the bag, fills the slot, refreshes both cost
        /// labels, calls RemoveItem on the bag for the chosen goods and updates the attribute
        /// panels.
        /// </summary>
        private void selectEquip(PGoods pGoods) {
            Singleton<SimpleBagView>.Instance.ReLoad(true);
            this.curEquip = pGoods;
            this.rm.SetActive(true);
            this.equip.setGoods(pGoods.goodsId, pGoods.id, true);
            this.equip.updateGoodsSprite();
            this.updateItemCount();
            this.updateGold();
            Singleton<SimpleBagView>.Instance.RemoveItem(pGoods, false, null);
            this.SetAgainInfo();
        }

        /// <summary>
        /// Resets the selection and both cost labels, and reloads the bag. It leaves openId and the
        /// attribute panels alone.
        /// </summary>
        private void clear() {
            this.equip.Clear();
            this.curEquip = null;
            this.rm.SetActive(false);
            this.updateItemCount();
            this.updateGold();
            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }

        /// <summary>
        /// Only resets the preselect id. The private clear above handles the selection.
        /// </summary>
        public override void Clear() {
            this.openId = 0;
        }

        /// <summary>
        /// Bag filter. It accepts only equipment whose identify state suits the mode and whose
        /// SysEquipVo type is 1. First mode needs an item that is not yet identified but can be.
        /// Again and holy need an identified item that allows further or holy identification.
        /// </summary>
        private bool showRule(PGoods goods) {
            if (!GoodsConst.IsEquip(goods.goodsId)) {
                return false;
            }
            if (this.identifyViewType == IdentifyViewType.first) {
                if (IdentifyPGoods.IsIdentify(goods) || !IdentifyPGoods.CanIdentify(goods)) {
                    return false;
                }
            }
            else {
                if (this.identifyViewType == IdentifyViewType.again) {
                    if (!IdentifyPGoods.IsIdentify(goods) || !IdentifyPGoods.CanIdentifyMore(goods)) {
                        return false;
                    }
                }
                else {
                    if (this.identifyViewType == IdentifyViewType.holy) {
                        if (!IdentifyPGoods.IsIdentify(goods) || !IdentifyPGoods.CanIdentifyHoly(goods)) {
                            return false;
                        }
                    }
                }
            }
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goods.goodsId);
            if (equipVo.type == 1) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Selects the panelID, costs, cost item, visible widgets and bag filter used throughout
        /// the view.
        /// </summary>
        public enum IdentifyViewType {
            first,
            again,
            holy
        }
    }
}
