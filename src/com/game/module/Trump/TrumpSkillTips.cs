/*
 * Drives one skill tooltip panel through a single lazily created instance. init must run first
 * with the panel object: it hides the panel, finds the labels and buttons by child name, and wires
 * the close and details buttons. The Show methods set skillId, fill the name, description and
 * open-condition text, and then activate the panel; the normal, rebirth and transform variants all
 * route through ShowLearnSkillTips. The details handler reads skillId only when clicked, so it
 * acts on whichever skill was shown last. After clear drops the panel reference, every Show call
 * returns at once.
 */
using UnityEngine;
using System;
using Com.Game.Module.Role;
using Com.Game.Utils;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.game.manager;

namespace Com.Game.Module.Trump
{
    class TrumpSkillTips
    {
        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        static TrumpSkillTips _instance;

        GameObject skillGo;
        UILabel txtName;
        UILabel txtDesc;
        UILabel txtOpenCondition;
        Button btnDetails;
        Button btnClose;
        /// <summary>
        /// Read by the details button handler at click time, so it follows the most recent Show
        /// call rather than the value at init.
        /// </summary>
        uint skillId;

        public static TrumpSkillTips Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new TrumpSkillTips();
                }
                return _instance;
            }
        }

        public void init(GameObject _skillGo)
        {
            skillGo = _skillGo;
            // A null panel leaves every cached field unset; each Show method checks skillGo and
            // returns, so nothing is drawn until init gets a real object.
            if(skillGo == null)
            {
                return;
            }
            
            skillGo.SetActive(false);

            txtName = NGUITools.FindInChild<UILabel>(skillGo, "txt1");
            txtName.color = Color.white;
            txtDesc = NGUITools.FindInChild<UILabel>(skillGo, "txt3");
            txtOpenCondition = NGUITools.FindInChild<UILabel>(skillGo, "open_condition");
            // The open-condition label is optional, so it is null-checked here and in every Show
            // method.
            if(txtOpenCondition != null)
            {
                txtOpenCondition.text = string.Empty;
            }

            btnDetails = NGUITools.FindInChild<Button>(skillGo, "btn_details");
            btnClose = NGUITools.FindInChild<Button>(skillGo, "btn_close");

            if(btnClose != null)
            {
                btnClose.onClick = delegate (GameObject obj) {
                    skillGo.SetActive(false);
                };
            }

            if(btnDetails != null)
            {
                btnDetails.SetActive(true);
                // Opens guide 164 for the last shown skill and then closes both trump views.
                btnDetails.onClick = delegate (GameObject go) {
					UIGuideConst.openByUIGuideID (164, skillId);
					Singleton<TrumpView>.Instance.CloseView ();
					Singleton<TrumpOperationView>.Instance.CloseView ();
                };
            }
        }

        /// <summary>
        /// Base display routine for the other variants. skillId ends up as this record's id, which
        /// replaces any value a caller set just before. The details button is hidden and the open
        /// condition is blanked, so callers that need a condition must write it afterwards.
        /// </summary>
        public void ShowLearnSkillTips(com.game.data.SysSkillBaseVo skillVo, int x = 0, int y = 0)
        {
            if(skillGo == null)
            {
                return;
            }

            skillId = (uint)skillVo.id;
            btnDetails.SetActive(false);

            txtName.text = com.game.utils.ColorUtils.GetEquipColor(skillVo.color, skillVo.name);
            txtDesc.text = skillVo.desc;
            if (txtOpenCondition != null)
            {
                txtOpenCondition.text = string.Empty;
            }
            skillGo.SetActive(true);
        }

        public void ShowNormalSkillTips(com.game.vo.TrumpNormalSkillVo skillVo, int index, int x = 0, int y = 0)
        {
            if(skillGo == null)
            {
                return;
            }

            skillId = skillVo.id;
            ShowLearnSkillTips(skillVo.skillInfo, x, y);

            // Written after ShowLearnSkillTips because that call clears the label; only locked
            // skills get the text.
            if (!skillVo.isOpen && txtOpenCondition != null)
            {
                txtOpenCondition.text = TrumpLogic.GetNormalSkillOpenCondition( index);
            }
        }

        public void ShowRebirthSkillTips(com.game.vo.TrumpNormalSkillVo skillVo, int x = 0, int y = 0)
        {
            if (skillGo == null)
            {
                return;
            }

            skillId = skillVo.id;
            ShowLearnSkillTips(skillVo.skillInfo, x, y);
        }

        /// <summary>
        /// Looks the skill up by trumpVo.talentSkill and, unlike the other variants, keeps the
        /// details button visible.
        /// </summary>
        public void ShowTalentSkillTips(com.game.vo.TrumpVo trumpVo, int x = 0, int y = 0)
        {
            if(skillGo == null)
            {
                return;
            }

            skillId = trumpVo.talentSkill;
            skillGo.SetActive(true);
            btnDetails.SetActive(true);
            com.game.data.SysSkillBaseVo skillBaseVo = BaseDataMgr.instance.GetDataById<com.game.data.SysSkillBaseVo>(trumpVo.talentSkill);
            txtName.text = com.game.utils.ColorUtils.GetEquipColor(skillBaseVo.color, skillBaseVo.name);

            String key = LanguageManager.GetWord("TrumpSkillView_1000"); 
            txtDesc.text = skillBaseVo.desc;
            if (txtOpenCondition != null)
            {
                txtOpenCondition.text = string.Empty;
            }
            skillGo.SetActive(true);
        }

        public void ShowTransSkillTip(com.game.vo.TrumpNormalSkillVo skillVo, int index, int x = 0, int y = 0)
        {
            if (skillGo == null)
            {
                return;
            }

            skillId = skillVo.id;
            ShowLearnSkillTips(skillVo.skillInfo, x, y);
        }

        /// <summary>
        /// Hides the panel but keeps every reference, unlike clear.
        /// </summary>
        public void CloseView()
        {
            if (skillGo == null)
            {
                return;
            }
            
            skillGo.SetActive(false);
        }

        /// <summary>
        /// Afterwards CloseView and all Show methods do nothing until init runs again.
        /// </summary>
        public void clear()
        {
            skillGo = null;
        }
    }
}
