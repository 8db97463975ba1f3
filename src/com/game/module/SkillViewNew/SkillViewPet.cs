/*
 * Builds the pet-skill tab of the skill view, where "pet" data comes from the trump types
 * (TrumpVo, SysTrumpVo). It lists every configured trump that has a talent skill, with owned ones
 * first, and fills the detail panel for the selected skill. It also sends upgrade and skill-point
 * reset requests through TrumpControl. ResetSkillList fills pooled list items through
 * CreatePetSkillItem, which also folds each item's upgradable flag into the base CanUpgrade.
 * UpdateSkillInfo and OnUpgradeClick both compare the pet skill points held in SkillMode against
 * the selected skill's point cost.
 */
namespace com.game.module.SkillViewNew
{
    using com.game.consts;
    using com.game.data;
    using com.game.manager;
    using Com.Game.Module.Role;
    using com.game.module.test;
    using Com.Game.Module.Trump;
    using Com.Game.Module.Waiting;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.vo;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class SkillViewPet : SkillBaseView
    {
        /// <summary>
        /// Tells the base class and each list item, through SetPetInfo, that this is the pet tab.
        /// </summary>
        public override SkillViewType skillViewType
        {
            get
            {
                return SkillViewType.Pet;
            }
        }

        /// <summary>
        /// Runs two passes over the same config list: owned pets (those TrumpMode returns a TrumpVo
        /// for) fill the first slots, and unowned pets follow. index carries across both passes, so
        /// the slots stay contiguous. Entries whose talent_skill is 0 are skipped in both passes.
        /// Example: configs A (owned), B (not owned) and C (owned) give A=0, C=1, B=2.
        /// </summary>
        public override void ResetSkillList()
        {
            List<SysTrumpVo> sysTrumps = BaseDataMgr.instance.GetDataListByType<SysTrumpVo>();
            int index = 0;
            for (int i = 0; i < sysTrumps.Count; i++)
            {
                SysTrumpVo data = sysTrumps[i];
                TrumpVo trumpByTrumpId = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(data.id);
                if ((trumpByTrumpId != null) && (data.talent_skill != 0))
                {
                    this.CreatePetSkillItem(trumpByTrumpId, data, index);
                    index++;
                }
            }
            for (int j = 0; j < sysTrumps.Count; j++)
            {
                SysTrumpVo sysTrump = sysTrumps[j];
                TrumpVo trumpVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(sysTrump.id);
                if ((trumpVo == null) && (sysTrump.talent_skill != 0))
                {
                    // trumpVo is null here, which CreatePetSkillItem treats as not owned.
                    this.CreatePetSkillItem(trumpVo, sysTrump, index);
                    index++;
                }
            }
        }

        /// <summary>
        /// Fills the pooled item at index. An unowned pet shows the config's base talent skill, and
        /// an owned pet shows its own current talentSkill, which can differ from the base once
        /// upgraded.
        /// </summary>
        private void CreatePetSkillItem(TrumpVo petVO, SysTrumpVo sysPetVO, int index)
        {
            SkillViewListItem poolItem = this.gr_skillList.GetPoolItem<SkillViewListItem>(index);
            SysSkillBaseVo skillVO = BaseDataMgr.instance.GetSysSkillBaseVo((uint) sysPetVO.talent_skill);
            if (petVO != null)
            {
                skillVO = BaseDataMgr.instance.GetSysSkillBaseVo(petVO.talentSkill);
            }
            poolItem.SetPetInfo(this.skillViewType, skillVO, sysPetVO, petVO);
            // Combined with OR, so a single upgradable item sets the tab flag, and nothing here
            // clears it.
            base.CanUpgrade = base.CanUpgrade || poolItem.CanUpGrade;
            poolItem.OnClick = new Action<SkillViewListItem>(this.OnSelectSkillHandler);
        }

        /// <summary>
        /// Pet skills have no attribute grids and no level requirement, only descriptions and the
        /// point cost. The cost reads held/required, and it turns red when held is below required;
        /// e.g. 3 points against a cost of 5 shows a red "3/5".
        /// </summary>
        protected override void UpdateSkillInfo(object skillObj)
        {
            SysSkillBaseVo vo = skillObj as SysSkillBaseVo;
            NGUITools.SetActive(this.spr_arrow, false);
            this.gr_currAttr.gameObject.SetActive(false);
            this.gr_nextAttr.gameObject.SetActive(false);
            this.lab_skillName.text = $"Lv.{vo.skill_lvl} {vo.name}";
            this.lab_skillDesc.text = LanguageManager.GetWord("SkillViewPet_100") + vo.desc;
            NGUITools.SetActive(this.lab_nextSkillDesc, true);
            // vo.next is the id of the next level. When no skill exists for it, the max-level text
            // is shown and the cost block is hidden.
            SysSkillBaseVo sysSkillBaseVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint) vo.next);
            if (sysSkillBaseVo != null)
            {
                this.lab_nextSkillDesc.text = LanguageManager.GetWord("SkillViewPet_200") + sysSkillBaseVo.desc;
            }
            else
            {
                this.lab_nextSkillDesc.text = LanguageManager.GetWord("SkillViewPet_300");
                this.costBG.SetActive(false);
            }
            this.spr_icon.spriteName = "900005";
            string costText = Singleton<SkillMode>.Instance.GetPetSkillPoint() + "/" + vo.point;
            if (Singleton<SkillMode>.Instance.GetPetSkillPoint() < vo.point)
            {
                costText = ColorConst.RedText(costText);
            }
            this.lab_cost.text = costText;
            NGUITools.SetActive(this.lab_needLvl, false);
            // Button state and grid layout are refreshed after all labels are set.
            this.btnStateUpdate();
            this.btnGrid.Reposition();
        }

        /// <summary>
        /// Only an owned pet whose talentSkill differs from its config's base talent_skill can be
        /// reset. An unowned pet and a pet still on its base skill each get their own message.
        /// Otherwise a confirm box shows the diamond cost from a price config entry, the skill name
        /// in red, and the points TrumpLogic reports will be returned.
        /// </summary>
        public void OnResetSkillPointClick()
        {
            SysSkillBaseVo selectBaseVo = base.selectItemView.skillVO as SysSkillBaseVo;
            if (base.selectItemView.petVO == null)
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewPet_600"), MessageManager.ShowType.NORMAL);
            }
            else if (base.selectItemView.petVO.talentSkill == base.selectItemView.petVO.SysTrump.talent_skill)
            {
                MessageManager.Show(LanguageManager.GetWord("SkillViewPet_700"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x1269);
                uint costDiam = vo.diam[0];
                uint petTailentSKillBackPoint = TrumpLogic.GetPetTailentSKillBackPoint(base.selectItemView.petVO);
                string content = string.Format(LanguageManager.GetWord("SkillViewPet_800"), costDiam, ColorConst.RedText(selectBaseVo.name), petTailentSKillBackPoint);
                ConfirmMgr.Instance.ShowOkCancelAlert(content, "OK_CANCEL", delegate {
                    // The diamond check runs only after the player confirms. If it passes, the
                    // reset request is sent and the waiting view is opened.
                    if (GoodsConst.isDiamEnough((int) costDiam, null, StoreShopConst.MoneyType.Diam_Bind_First))
                    {
                        Singleton<TrumpControl>.Instance.ResetPetSKillPoint((uint) base.selectItemView.petVO.Id);
                        Singleton<WaitingView>.Instance.OpenView();
                    }
                }, NGUIText.Alignment.Automatic);
            }
        }

        /// <summary>
        /// Checks run in this order: SkillViewLogic.CheckSkillCanUpgrade, then ownership, then
        /// whether the pet skill points cover vo.point. The request is sent and the base handler
        /// runs only when all three pass.
        /// </summary>
        public override void OnUpgradeClick()
        {
            SysSkillBaseVo vo = base.selectItemView.skillVO as SysSkillBaseVo;
            if (SkillViewLogic.CheckSkillCanUpgrade(vo))
            {
                if (base.selectItemView.petVO == null)
                {
                    MessageManager.Show(LanguageManager.GetWord("SkillViewPet_400"), MessageManager.ShowType.NORMAL);
                }
                else if (Singleton<SkillMode>.Instance.GetPetSkillPoint() < vo.point)
                {
                    MessageManager.Show(LanguageManager.GetWord("SkillViewPet_500"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    Singleton<TrumpControl>.Instance.SendUpSkill((uint) base.selectItemView.petVO.Id);
                    base.OnUpgradeClick();
                }
            }
        }
    }
}
