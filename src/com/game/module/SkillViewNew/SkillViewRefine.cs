/*
 * Builds the refine-skill tab. It lists the player's refine skill ids from MeVo in ascending
 * order, shows current and next-level attributes for the selected skill, and sends upgrade
 * requests through SkillControl. A type 1 refine skill adds to a base skill that SkillMode finds
 * by skill group, so its rows show the base value followed by the refine bonus. Other types show a
 * single property taken from att. ResetSkillList wires every item's click to OnSelectSkillHandler,
 * and ckb_gou is shown on this tab with its value passed along with each upgrade request.
 */
namespace com.game.module.SkillViewNew
{
    using Assets.Scripts.com.game.consts;
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using Com.Game.Module.Role;
    using com.game.module.test;
    using com.game.vo;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class SkillViewRefine : SkillBaseView
    {
        public override SkillViewType skillViewType
        {
            get
            {
                return SkillViewType.Refine;
            }
        }

        /// <summary>
        /// The ids are sorted ascending, and zero ids are skipped without using a slot, so index
        /// advances only on real entries. Example: [12, 0, 5] sorts to [0, 5, 12] and fills slot 0
        /// with 5 and slot 1 with 12.
        /// </summary>
        public override void ResetSkillList()
        {
            this.ckb_gou.SetActive(true);
            List<uint> refineSkills = MeVo.instance.refineSkills;
            refineSkills.Sort();
            int index = 0;
            for (int i = 0; i < refineSkills.Count; i++)
            {
                if (refineSkills[i] != 0)
                {
                    SysSkillRefineVo data = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(refineSkills[i]);
                    SkillViewListItem poolItem = this.gr_skillList.GetPoolItem<SkillViewListItem>(index++);
                    poolItem.SetRefineInfo(this.skillViewType, data);
                    base.CanUpgrade = base.CanUpgrade || poolItem.CanUpGrade;
                    poolItem.OnClick = new Action<SkillViewListItem>(this.OnSelectSkillHandler);
                }
            }
        }

        /// <summary>
        /// Both attribute grids are hidden and then refilled from row 0, pulling pooled labels in
        /// order, so currRow and nextRow count the rows in use. A type 1 skill with no matching
        /// base skill logs an error and leaves the panel as it was.
        /// </summary>
        protected override void UpdateSkillInfo(object skillObj)
        {
            SysSkillRefineVo refineSkillVO = skillObj as SysSkillRefineVo;
            SysSkillBaseVo skillByGroup = Singleton<SkillMode>.Instance.GetSkillByGroup(refineSkillVO.skill_group);
            if ((refineSkillVO.type == 1) && (skillByGroup == null))
            {
                Debug.LogError("数据错误：找不到修炼技能对应的基础技能");
            }
            else
            {
                SysSkillRefineVo nextIDBaseVO = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(refineSkillVO.next);
                this.lab_skillName.text = $"Lv.{refineSkillVO.skill_lvl} {refineSkillVO.name}";
                this.lab_skillDesc.text = refineSkillVO.desc;
                // NGUI colour markup: the caption is in one colour and the value in another, and
                // every row uses this format.
                string format = "[8F602F]{0}：[-][4E321E]{1}[-]";
                this.gr_currAttr.SetItemListActive(false);
                this.gr_nextAttr.SetItemListActive(false);
                int currRow = 0;
                UILabel levelLabel = this.gr_currAttr.GetPoolItem<UILabel>(currRow++);
                levelLabel.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_100"), refineSkillVO.skill_lvl);
                string addStr = string.Empty;
                if (refineSkillVO.type == 1)
                {
                    UILabel percentLabel = this.gr_currAttr.GetPoolItem<UILabel>(currRow++);
                    UILabel fixedLabel = this.gr_currAttr.GetPoolItem<UILabel>(currRow++);
                    // data_per is in hundredths of a percent: data_per 250 shows as 2.5%. A
                    // positive refine value appends a green " +2.5%" after the base percent.
                    float refinePercent = ((float) refineSkillVO.data_per) / 100f;
                    float basePercent = ((float) skillByGroup.data_per) / 100f;
                    if (refinePercent > 0f)
                    {
                        addStr = ColorConst.GreenText(" +" + refinePercent + "%");
                    }
                    percentLabel.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_200"), basePercent + "%" + addStr);
                    // For this skill group the row is rewritten to show only the refine percent,
                    // under a different caption.
                    if (refineSkillVO.skill_group == 0xe7)
                    {
                        percentLabel.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_300"), refinePercent + "%");
                    }
                    addStr = string.Empty;
                    // The fixed row shows the base data_fixed, plus a green " +n" only when the
                    // refine value is positive.
                    if (refineSkillVO.data_fixed > 0)
                    {
                        addStr = ColorConst.GreenText(" +" + refineSkillVO.data_fixed);
                    }
                    fixedLabel.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_400"), skillByGroup.data_fixed + addStr);
                }
                else
                {
                    // att[0] is a property id that PlayerConst turns into a name, and att[1] is
                    // the value shown. The row is added only when att is non-empty.
                    uint[] att = refineSkillVO.att;
                    if ((att != null) && (att.Length > 0))
                    {
                        UILabel attrLabel = this.gr_currAttr.GetPoolItem<UILabel>(currRow++);
                        attrLabel.text = string.Format(format, PlayerConst.getPropertyNameById((PropertyConst) ((int) att[0]), false), att[1]);
                    }
                }
                // When a next level exists, its rows mirror the current ones and are always built
                // against the same base skill. The level the player needs for it is also shown.
                if (nextIDBaseVO != null)
                {
                    int nextRow = 0;
                    UILabel nextLevelLabel = this.gr_nextAttr.GetPoolItem<UILabel>(nextRow++);
                    nextLevelLabel.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_500"), nextIDBaseVO.skill_lvl);
                    if (refineSkillVO.type == 1)
                    {
                        this.gr_nextAttr.transform.localPosition = new Vector3(-90f, 6f, this.gr_nextAttr.transform.position.z);
                        UILabel nextPercentLabel = this.gr_nextAttr.GetPoolItem<UILabel>(nextRow++);
                        UILabel nextFixedLabel = this.gr_nextAttr.GetPoolItem<UILabel>(nextRow++);
                        float nextRefinePercent = ((float) nextIDBaseVO.data_per) / 100f;
                        addStr = string.Empty;
                        if (nextRefinePercent > 0f)
                        {
                            addStr = ColorConst.GreenText(" +" + nextRefinePercent + "%");
                        }
                        float nextBasePercent = ((float) skillByGroup.data_per) / 100f;
                        nextPercentLabel.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_600"), nextBasePercent + "%" + addStr);
                        if (nextIDBaseVO.skill_group == 0xe7)
                        {
                            nextPercentLabel.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_700"), addStr);
                        }
                        addStr = string.Empty;
                        if (nextIDBaseVO.data_fixed > 0)
                        {
                            addStr = ColorConst.GreenText(" +" + nextIDBaseVO.data_fixed);
                        }
                        nextFixedLabel.text = string.Format(format, LanguageManager.GetWord("SkillViewRefine_800"), skillByGroup.data_fixed + addStr);
                    }
                    else
                    {
                        uint[] nextAtt = nextIDBaseVO.att;
                        if ((nextAtt != null) && (nextAtt.Length > 0))
                        {
                            UILabel nextAttrLabel = this.gr_nextAttr.GetPoolItem<UILabel>(nextRow++);
                            nextAttrLabel.text = string.Format(format, PlayerConst.getPropertyNameById((PropertyConst) ((int) nextAtt[0]), false), nextAtt[1]);
                        }
                    }
                    string needLvlFormat = format;
                    // The required level is drawn in red when it is above MeVo.instance.Level.
                    if (nextIDBaseVO.lvl > MeVo.instance.Level)
                    {
                        needLvlFormat = "[8F602F]{0}：[-][ff0000]{1}[-]";
                    }
                    this.lab_needLvl.text = string.Format(needLvlFormat, LanguageManager.GetWord("SkillViewRefine_900"), nextIDBaseVO.lvl);
                }
                else
                {
                    // At max level the next grid holds only the max-level text in its first row,
                    // and the cost block is hidden.
                    this.gr_nextAttr.SetItemListActive(false);
                    UILabel maxLevelLabel = this.gr_nextAttr.GetPoolItem<UILabel>(0);
                    maxLevelLabel.text = LanguageManager.GetWord("SkillViewRefine_1000");
                    this.costBG.SetActive(false);
                }
                this.gr_currAttr.Reposition();
                this.gr_nextAttr.Reposition();
                this.RefinePointUpdate();
                this.btn_add.SetActive(true);
                // The level requirement is visible only when a next level exists.
                NGUITools.SetActive(this.lab_needLvl, nextIDBaseVO != null);
                this.btnStateUpdate();
            }
        }

        /// <summary>
        /// If the cost is above the player's refine points and the checkbox is unchecked, the
        /// buy-refine-point flow opens instead of an upgrade. With the checkbox checked, the
        /// request is sent whatever the points, carrying the checkbox value.
        /// </summary>
        public override void OnUpgradeClick()
        {
            SysSkillRefineVo selectBaseVo = base.selectItemView.skillVO as SysSkillRefineVo;
            if ((selectBaseVo.refine_point > MeVo.instance.refinePoint) && !this.ckb_gou.value)
            {
                Singleton<SkillNewView>.Instance.OnBuyRefinePoint(null);
            }
            else
            {
                Singleton<SkillControl>.Instance.UpgradeRefineSkill(selectBaseVo.id, this.ckb_gou.value);
                base.OnUpgradeClick();
            }
        }
    }
}
