/*
 * Shows one pet skill button with the cooldown of the skill at index 3 of a pet's SkillController
 * and reports clicks with that pet's id. UpdateCD stores the pet's id and sets the cooldown shade
 * and seconds label. UpdateIcon sets the icon from the pet's talent skill and reinitializes the
 * controller's total cooldown times. OnClick must be assigned before the button is clicked.
 */
using System;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;
using System.Globalization;
using com.game.utils;

namespace com.game.module.battle
{
    public class PetSkillItem : SimpleView
    {
        public Button btn;
        /** CD */
        private GameObject _skillTrumpCd;
        /** CD used for show seconds*/
        private UILabel _skillTrumpCdTimeLabel;
        /** 宠物技能图标 */
        public UISprite _skillTrumpIcon;

        public Action<uint> OnClick;

        public uint petID;


        protected override void Init()
        {
            btn = FindInChild<Button>();
            btn.NotNotifyClickStatic = true;
            btn.onClick = OnClickHandler;

            _skillTrumpCd = FindChild("CD/CD_shade");
            _skillTrumpCdTimeLabel = FindInChild<UILabel>("CD/txt");
            _skillTrumpIcon = FindInChild<UISprite>("icon");
        }

        private void OnClickHandler(GameObject go)
        {
            // Reports the pet id stored by the last UpdateCD, so UpdateCD must have run for the id
            // to be meaningful.
            OnClick(petID);
        }

        public void UpdateCD(PetDisplay petDisplay)
        {

            // petID follows whichever pet was passed last, so one item can be rebound to another
            // pet.
            petID = (uint)petDisplay.GetVo().Id;
            float percent = 0f;
            if (petDisplay.Controller != null && petDisplay.Controller.SkillController.LeftCdTimes != null)
            {
                float[] skillCdTimes = petDisplay.Controller.SkillController.LeftCdTimes;
                float[] totalCdTimes = petDisplay.Controller.SkillController.TotalCdTimes;
                int[] costList = petDisplay.Controller.SkillController.SkillMpCost;
                // Fraction of cooldown left. Example: 2.4 s left of 8 s gives a fill of 0.3.
                percent = skillCdTimes[3] / totalCdTimes[3];
                // A ready skill whose MP cost exceeds the local player's MP is drawn fully shaded.
                if (percent == 0 && costList[3] > MeVo.instance.CurMp)
                    percent = 1;
                if (skillCdTimes[3] > 0)
                {
                    NGUITools.SetActive(_skillTrumpCdTimeLabel, true);
                    // Seconds are rounded up by adding 1 before truncating: 2.4 shows "3" and 0.1
                    // shows "1".
                    _skillTrumpCdTimeLabel.text = (int)(skillCdTimes[3] + 1) + "";
                }
                else
                {
                    NGUITools.SetActive(_skillTrumpCdTimeLabel, false);
                }
            }
            else
            {
                NGUITools.SetActive(_skillTrumpCdTimeLabel, false);
            }
            // Without a controller or cooldown data, percent stays 0 and the shade is empty.
            _skillTrumpCd.GetComponent<UISprite>().fillAmount = percent;

        }

        public void UpdateIcon(PetDisplay petDisplay, UIAtlas _skillAtlas)
        {
            TrumpVo vo = petDisplay.GetMeVoByType<TrumpVo>();
            SysSkillBaseVo baseSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(vo.talentSkill);
            // The sprite name is the talent skill's icon number followed by "00"; icon 1203 gives
            // "120300".
            _skillTrumpIcon.spriteName = baseSkill.icon.ToString(CultureInfo.InvariantCulture) + "00";
            _skillTrumpIcon.atlas = _skillAtlas;
            if (petDisplay.Controller != null)
            {
                petDisplay.Controller.SkillController.InitTotalCdTime();
            }
        }



    }
}
