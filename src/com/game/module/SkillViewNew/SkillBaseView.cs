/*
 * Shared base for one tab of the skill window. Init binds the NGUI widgets, and ResetView clears
 * the list and rebuilds it through the virtual ResetSkillList. OnSelectSkillHandler highlights one
 * list item and fills the detail panel through the virtual UpdateSkillInfo. Subclasses supply the
 * list contents, the detail text and the upgrade action. btnStateUpdate and RefinePointUpdate read
 * selectItemView, so a selection must exist before they run, and each selection is mirrored onto
 * the SkillNewView singleton so the window's buy handler sees the same item.
 */
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;

namespace com.game.module.SkillViewNew {
    public class SkillBaseView: SimpleView {

        public UIScrollView scrollView;
        protected UIGrid btnGrid;
        protected Button btn_oneKeyUpGrade;
        protected Button btn_upgrade;
        protected UILabel lab_cost;
        protected UISprite spr_icon;
        protected UIWidgetContainer btn_add;

        protected UILabel lab_skillName;
        protected UILabel lab_needLvl;

        public ItemAsynCreater gr_skillList;
        protected ItemAsynCreater gr_currAttr;
        protected ItemAsynCreater gr_nextAttr;
        protected UISprite spr_arrow;
        protected UILabel lab_skillDesc;
        protected UILabel lab_nextSkillDesc;
        protected GameObject costBG;
        protected UIToggle ckb_gou;

        /// <summary>
        /// Cleared by ResetView; SkillViewNormal ORs in each row's CanUpGrade while rebuilding, so
        /// it ends true when any listed skill can be upgraded.
        /// </summary>
        public bool CanUpgrade = false;
        /// <summary>
        /// Currently selected row, null until the first OnSelectSkillHandler call; each selection
        /// is also copied to SkillNewView.selectItemView.
        /// </summary>
        public SkillViewListItem selectItemView;

        /// <summary>
        /// ResetView and btnStateUpdate branch on this to pick captions and the one-key button's
        /// visibility; the base reports Normal.
        /// </summary>
        public virtual SkillViewType skillViewType { get { return SkillViewType.Normal; } }

        /// <summary>
        /// Widgets are found by path relative to this view's root; ItemAsynCreater components are
        /// added when missing and given the child named item or lab_attr as their item template.
        /// </summary>
        protected override void Init() {
            scrollView = FindInChild<UIScrollView>("rightBG/panel");
            btnGrid = FindInChild<UIGrid>("btnGrid");
            ckb_gou = FindInChild<UIToggle>("btnGrid/ckb_gou");
            btn_upgrade = FindInChild<Button>("btnGrid/btn_upgrade");
            btn_oneKeyUpGrade = FindInChild<Button>("btnGrid/btn_oneKeyupgrade");

            costBG = FindChild("costBG");
            lab_cost = FindInChild<UILabel>("costBG/lab_cost");
            spr_icon = FindInChild<UISprite>("costBG/spr_icon");
            btn_add = FindInChild<UIWidgetContainer>("costBG/btn_add");

            lab_skillName = FindInChild<UILabel>("lab_skillName");
            lab_needLvl = FindInChild<UILabel>("lab_needLvl");

            gr_skillList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("rightBG/panel/gr_skillList"));
            gr_skillList.itemTemplete = FindChild("rightBG/panel/gr_skillList/item");

            gr_currAttr = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("gr_currAttr"));
            gr_currAttr.itemTemplete = FindChild("gr_currAttr/lab_attr");
            gr_nextAttr = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("gr_nextAttr"));
            gr_nextAttr.itemTemplete = FindChild("gr_nextAttr/lab_attr");
            spr_arrow = FindInChild<UISprite>("spr_arrow");
            lab_skillDesc = FindInChild<UILabel>("lab_skillDesc");
            lab_nextSkillDesc = FindInChild<UILabel>("lab_nextSkillDesc");
        }

        /// <summary>
        /// Puts the tab back to its base state: hides the checkbox and every pooled list item, sets
        /// the one-key caption by tab type and leaves the button hidden, and clears CanUpgrade. It
        /// then lets the subclass refill the list. The two Reposition calls run last so the grids
        /// are laid out after the refill.
        /// </summary>
        public void ResetView() {
            ckb_gou.SetActive(false);
            gr_skillList.SetItemListActive(false);
            btn_oneKeyUpGrade.SetActive(true);
            btn_oneKeyUpGrade.label.text = skillViewType == SkillViewType.Pet ? LanguageManager.GetWord("SkillBaseView_100") : LanguageManager.GetWord("SkillBaseView_200");
            btn_oneKeyUpGrade.SetActive(false);
            CanUpgrade = false;
            ResetSkillList();
            gr_skillList.Reposition();
            btnGrid.Reposition();
        }

        public virtual void ResetSkillList() {

        }

        /// <summary>
        /// Re-runs the selection handler on the current row to refresh the detail panel;
        /// selectItemView must be non-null because the handler dereferences it.
        /// </summary>
        public void UpdateSelect() {
            OnSelectSkillHandler(selectItemView);
        }

        /// <summary>
        /// Moves the highlight from the previous row to this one, clearing the old one only if it
        /// differs, and mirrors the choice onto the window. It restores the detail widgets' default
        /// layout, then fills the details from item.skillVO. item must not be null.
        /// </summary>
        public virtual void OnSelectSkillHandler(SkillViewListItem item) {
            if (selectItemView != null && selectItemView != item) {
                selectItemView.SetHighLightState(false);
            }
            selectItemView = item;
            selectItemView.SetHighLightState(true);
            Singleton<SkillNewView>.Instance.selectItemView = item;

            gr_nextAttr.transform.localPosition = new Vector3(-52, 6, gr_nextAttr.transform.position.z);
            NGUITools.SetActive (spr_arrow, true);
            gr_currAttr.gameObject.SetActive(true);
            gr_nextAttr.gameObject.SetActive(true);
            NGUITools.SetActive(lab_nextSkillDesc, false);

            // The add button and cost panel are reset here; a subclass's UpdateSkillInfo may hide
            // costBG again, as SkillViewNormal does for a skill with no next level.
            btn_add.SetActive(false);
            costBG.SetActive(true);
            UpdateSkillInfo(item.skillVO);
        }

        /// <summary>
        /// Hook for subclasses; skillObj is the row's skillVO, a SysSkillBaseVo or SysSkillRefineVo
        /// depending on which setter filled the row.
        /// </summary>
        protected virtual void UpdateSkillInfo(object skillObj) {

        }

        /// <summary>
        /// Sets the upgrade captions and enabled state from the selected row's lock flag. A locked
        /// skill disables both buttons. On the Pet tab the caption differs, and the one-key button
        /// is hidden while locked and shown otherwise. The one-key button's enabled state always
        /// copies the upgrade button's.
        /// </summary>
        protected void btnStateUpdate() {
            if (selectItemView.IsLock) {
                btn_upgrade.label.text = LanguageManager.GetWord("SkillBaseView_300");
                if (skillViewType == SkillViewType.Pet) {
                    btn_upgrade.label.text = LanguageManager.GetWord("SkillBaseView_400");
                    btn_oneKeyUpGrade.SetActive(false);
                }
            } else {
                btn_upgrade.label.text = LanguageManager.GetWord("SkillBaseView_500");
                if (skillViewType == SkillViewType.Pet) {
                    btn_oneKeyUpGrade.SetActive(true);
                }
            }

            btn_upgrade.isEnabled = !selectItemView.IsLock;
            btn_oneKeyUpGrade.isEnabled = btn_upgrade.isEnabled;
        }

        /// <summary>
        /// Acts only when the selected row holds a SysSkillRefineVo and otherwise leaves the cost
        /// widgets alone. It shows owned/required points, e.g. 30/50, wrapped in red text when
        /// owned is below required.
        /// </summary>
        public void RefinePointUpdate() {

            SysSkillRefineVo skillVO = selectItemView.skillVO as SysSkillRefineVo;
            if (skillVO == null) return;
            spr_icon.spriteName = ((uint)900024).ToString();
            string costText = MeVo.instance.refinePoint + "/" + skillVO.refine_point;
            if (MeVo.instance.refinePoint < skillVO.refine_point) {
                costText = ColorConst.RedText(costText);
            }
            lab_cost.text = costText;

        }

        /// <summary>
        /// Base action opens the waiting overlay; SkillViewNormal calls it after sending its learn
        /// request.
        /// </summary>
        public virtual void OnUpgradeClick() {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
        }
    }

}
