/*
 * Normal-skill tab: rebuilds the list from SkillMode's current skills and fills the detail panel
 * for the selected skill with current and next-level stats and gold cost. It also sends learn
 * requests. ResetSkillList and UpdateSkillInfo are the hooks SkillBaseView calls from ResetView
 * and OnSelectSkillHandler. Both upgrade paths read selectItemView and must pass SkillViewLogic
 * checks before calling SkillControl.
 */
using System.Collections.Generic;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net.debug;
using Com.Game.Module.Waiting;

namespace com.game.module.SkillViewNew {
    public class SkillViewNormal : SkillBaseView {

        /// <summary>
        /// Null entries are skipped without using a pool slot, so slots stay consecutive: with [A,
        /// null, B], A fills slot 0 and B slot 1. CanUpgrade ends true if any filled row is
        /// upgradable, since ResetView cleared it first.
        /// </summary>
        public override void ResetSkillList() {
            btn_oneKeyUpGrade.SetActive(true);
            List<SysSkillBaseVo> skillList = Singleton<SkillMode>.Instance.CurrentSkills();
            SkillViewListItem item = null;
            int index = 0;
            for (int i = 0; i < skillList.Count; i++) {

                if (skillList[i] == null)
                    continue;

                item = gr_skillList.GetPoolItem<SkillViewListItem>(index++);
                item.SetInfo(skillViewType, skillList[i]);
                this.CanUpgrade = CanUpgrade || item.CanUpGrade;
                item.OnClick = OnSelectSkillHandler;

            }
        }

        /// <summary>
        /// skillObj must be a SysSkillBaseVo, because the cast result is used directly.
        /// </summary>
        protected override void UpdateSkillInfo(object skillObj) {
            SysSkillBaseVo item = skillObj as SysSkillBaseVo;

            lab_skillName.text = string.Format("Lv.{0} {1}", item.skill_lvl, item.name);
            lab_skillDesc.text = item.desc;
            // NGUI color-tagged template: the label name in one color, the value in another.
            string fomat = "[8F602F]{0}：[-][4E321E]{1}[-]";

            // All current-attribute labels are hidden first, and each GetPoolItem call takes the
            // next slot. The panel therefore shows three fixed rows plus either one buff row or
            // two damage rows.
            gr_currAttr.SetItemListActive(false);
            int index = 0;

            UILabel lab_common = gr_currAttr.GetPoolItem<UILabel>(index++);
            UILabel lab_cd = gr_currAttr.GetPoolItem<UILabel>(index++);
            UILabel lab_needPoint = gr_currAttr.GetPoolItem<UILabel>(index++);

            lab_common.text = string.Format(fomat, LanguageManager.GetWord("SkillViewNormal_100"), item.skill_lvl);
            // cd is shown in seconds after dividing by 1000, e.g. 3000 shows 3S.
            lab_cd.text = string.Format(fomat, LanguageManager.GetWord("SkillViewNormal_200"), item.cd / 1000 + "S");
            lab_needPoint.text = string.Format(fomat, LanguageManager.GetWord("SkillViewNormal_300"), item.need_value);

            // With a buff, buff_id[0] and buff_id[1] select it and valueArray[2] is the displayed
            // value. A non-zero valueArray[1] shows that value as a percent out of 100, e.g. 1500
            // becomes 15%. Without a buff, data_per gets the same percent treatment and data_fixed
            // is shown as is.
            if (item.buff_id.Length > 0) {
                SysBuffVo buff = BaseDataMgr.instance.GetSysBuffVo((uint)item.buff_id[0], (uint)item.buff_id[1]);
                string value = buff.valueArray[2].ToString();
                if (buff.valueArray[1] != 0) {
                    value = (buff.valueArray[2] / 100f) + "%";
                }
                UILabel lab_extendAttr = gr_currAttr.GetPoolItem<UILabel>(index++);
                lab_extendAttr.text = string.Format(fomat, buff.name, value);
            } else {
                UILabel lab_hurt = gr_currAttr.GetPoolItem<UILabel>(index++);
                UILabel lab_value = gr_currAttr.GetPoolItem<UILabel>(index++);

                lab_hurt.text = string.Format(fomat, LanguageManager.GetWord("SkillViewNormal_400"), (item.data_per / 100f) + "%");
                lab_value.text = string.Format(fomat, LanguageManager.GetWord("SkillViewNormal_500"), item.data_fixed);
            }



            // The next-level panel mirrors the current one. With no next entry the skill is at its
            // top level, so a single text row is shown and the cost panel is hidden.
            SysSkillBaseVo nextVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)item.next);
            if (nextVo != null) {
                gr_nextAttr.SetItemListActive(false);
                int ind = 0;
                UILabel lab_common_next = gr_nextAttr.GetPoolItem<UILabel>(ind++);
                UILabel lab_cd_next = gr_nextAttr.GetPoolItem<UILabel>(ind++);
                UILabel lab_needPoint_next = gr_nextAttr.GetPoolItem<UILabel>(ind++);

                lab_common_next.text = string.Format(fomat, LanguageManager.GetWord("SkillViewNormal_600"), nextVo.skill_lvl);
                lab_cd_next.text = string.Format(fomat, LanguageManager.GetWord("SkillViewNormal_700"), nextVo.cd / 1000 + "S");
                lab_needPoint_next.text = string.Format(fomat, LanguageManager.GetWord("SkillViewNormal_800"), nextVo.need_value);

                if (nextVo.buff_id.Length > 0) {
                    SysBuffVo buff_next = BaseDataMgr.instance.GetSysBuffVo((uint)nextVo.buff_id[0], (uint)nextVo.buff_id[1]);
                    string value = buff_next.valueArray[2].ToString();
                    if (buff_next.valueArray[1] != 0) {
                        value = (buff_next.valueArray[2] / 100f) + "%";
                    }
                    UILabel lab_extendAttr = gr_nextAttr.GetPoolItem<UILabel>(index++);
                    lab_extendAttr.text = string.Format(fomat, buff_next.name, value);
                } else {
                    UILabel lab_hurt_next = gr_nextAttr.GetPoolItem<UILabel>(ind++);
                    UILabel lab_value_next = gr_nextAttr.GetPoolItem<UILabel>(ind++);

                    lab_hurt_next.text = string.Format(fomat, LanguageManager.GetWord("SkillViewNormal_900"), (nextVo.data_per / 100f) + "%");
                    lab_value_next.text = string.Format(fomat, LanguageManager.GetWord("SkillViewNormal_1000"), nextVo.data_fixed);
                }

                string curformat = fomat;
                // The required level turns red when it is above the player's level.
                if (nextVo.lvl > MeVo.instance.Level) {
                    curformat = "[8F602F]{0}：[-][ff0000]{1}[-]";
                }
                lab_needLvl.text = string.Format(curformat, LanguageManager.GetWord("SkillViewNormal_1100"), nextVo.lvl);

            } else {
                gr_nextAttr.SetItemListActive(false);
                UILabel lab_maxDesc = gr_nextAttr.GetPoolItem<UILabel>(0);
                lab_maxDesc.text = LanguageManager.GetWord("SkillViewNormal_1200");
                costBG.SetActive(false);
            }

            gr_currAttr.Reposition();
            gr_nextAttr.Reposition();

            // Cost is shown as beiley gold, in red when the player has less.
            spr_icon.spriteName = "icon_yb_1";
            lab_cost.text = item.beiley.ToString();
            if (MeVo.instance.gold < (ulong)item.beiley) {
                lab_cost.text = "[ff0000]" + item.beiley + "[-]";
            }

            // The level requirement shows only when a next level exists; btnStateUpdate runs last
            // so the buttons follow the row's lock state.
            NGUITools.SetActive(lab_needLvl, nextVo != null);
            btnStateUpdate();
        }

        /// <summary>
        /// Stops if SkillViewLogic rejects the upgrade. Otherwise it sends the learn request, opens
        /// the waiting overlay through the base and logs a newbie step.
        /// </summary>
        public override void OnUpgradeClick() {
            SysSkillBaseVo item = selectItemView.skillVO as SysSkillBaseVo;

            if (!SkillViewLogic.CheckSkillCanUpgrade(item)) return;

            Singleton<SkillControl>.Instance.LearnSkill((uint)item.id);
            base.OnUpgradeClick();
            StatisLog.SendNewbieStep(10340);
        }


        /// <summary>
        /// A gold shortage is reported with error code 4 before the general upgrade check runs.
        /// </summary>
        public void OnOneKeyUpgradeClick() {
            SysSkillBaseVo item = selectItemView.skillVO as SysSkillBaseVo;

            if (!SkillViewLogic.IsMoneyEnough(item)) {
                ErrorCodeManager.ShowError(4);
                return;
            }

            if (!SkillViewLogic.CheckSkillCanUpgrade(item)) return;

            Singleton<SkillControl>.Instance.OneKeyLearnSkill((uint)item.id);
        }




    }
}
