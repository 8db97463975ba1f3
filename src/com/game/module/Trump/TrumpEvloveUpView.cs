/*
 * Shows a result popup after a trump's star or quality rises, comparing the snapshot passed to
 * OpenView with the trump that TrumpMode holds now. OpenView stores the old value and the kind of
 * rise before the base open. HandleAfterOpenView then plays a sound and draws both trumps and two
 * attributes before and after. It adds either the evolve text for a star rise or a skill newly
 * opened by the quality rise. A click on the mask closes the popup, and closing clears TrumpMode's
 * trumpVoOld.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.core;
using com.game.module.effect;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using System;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpEvloveUpView : BaseView<TrumpEvloveUpView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }

        /// <summary>
        /// Selects which result layout HandleAfterOpenView draws; UpStar is the default in
        /// OpenView.
        /// </summary>
        public enum Type
        {
            UpStar ,
            UpQuality
        }

        public override void Destroy()
        {
            trumpOldVo = null;
        }

        private UIWidgetContainer mask;
        private TrumpVo trumpOldVo;
        private Type type;
        private GameObject goDesc;
        private GameObject goSkill;
        private GameObject goSkillIcon;
        private UILabel labelName1;
        private UILabel labelName2;
        private UILabel labelSkillName;
        private UILabel labelSkillDesc;
        private UISprite spTitle;

        protected override void Init()
        {
            mask = FindInChild<UIWidgetContainer>("mask");
            mask.onClick = delegate(GameObject go)
            {
                this.CloseView();
            };
            goSkill = FindChild("info/skill");
            goSkillIcon = FindChild("info/skill/icon");
			labelSkillName = FindInChild<UILabel>("info/skill/name");
			labelSkillDesc = FindInChild<UILabel>("info/skill/desc");
            goDesc = FindChild("info/desc");
            labelName1 = FindInChild<UILabel>("info/name1");
            labelName2 = FindInChild<UILabel>("info/name2");
            spTitle = FindInChild<UISprite>("info/title1");
            // Loads the background effect asynchronously; BgEffectCreatedCallback attaches it once
            // the load completes.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), this.BgEffectCreatedCallback);
        }

        protected override void HandleAfterOpenView()
        {
            SoundMgr.Instance.PlayUIAudio("3017");
            // The mask is moved onto the Viewport layer on every open.
            NGUITools.SetLayer(mask.gameObject, LayerMask.NameToLayer("Viewport"));

            if (type == Type.UpStar)
            {
                this.showViewUpStar(trumpOldVo);
            }
            else
            {
                this.showViewUpQuality(trumpOldVo);
            }
            // Turning the object off and on again makes Unity rerun OnDisable and OnEnable on its
            // components after the content has been set.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            Singleton<TrumpMode>.Instance.trumpVoOld = null;
        }

        void BgEffectCreatedCallback(GameObject effectPrefab)
        {
            // The load can finish after the view object is destroyed, which Unity's null
            // comparison reports; the effect is then dropped.
            if (this.gameObject == null)
            {
                return;
            }
            GameObject effectgo = NGUITools.AddChild(this.gameObject, effectPrefab);
            CommonEffectControler.DoGameObject(effectgo, UrlUtils.GetUIEffectUrl("30017"));
            effectgo.transform.localPosition = new Vector3(-12.5f, 130);
            ParticleSystem[] cpt = effectgo.GetComponentsInChildren<ParticleSystem>(true);
            foreach (ParticleSystem item in cpt)
            {
                // Particle start size and start speed are each raised by 20 percent.
                item.startSize *=1.2f;
                item.startSpeed *= 1.2f;
            }
            NGUITools.SetLayer(effectgo, LayerMask.NameToLayer("TopUI"));
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        public void OpenView(TrumpVo oldVo, Type type = Type.UpStar)
        {
            this.trumpOldVo = oldVo;
            this.type = type;
            base.OpenView();
        }

        /// <summary>
        /// Reads the trump from TrumpMode by id, so the new values are whatever TrumpMode holds
        /// when the popup opens. The evolve text is split on '|' and the entry at evolution - 1 is
        /// shown, so evolution 2 shows the second entry.
        /// </summary>
        private void showViewUpStar(TrumpVo oldVo)
        {
            TrumpVo newVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint)oldVo.Id);
            showBaseInfo(oldVo, newVo);
            goSkill.SetActive(false);
            goDesc.SetActive(true);
            labelName1.text = string.Empty;
            labelName2.text = string.Empty;
            spTitle.spriteName = "jinhuachenggong";
            string[] strArr = newVo.SysTrump.evolve_desc.Split('|');
            NGUITools.FindInChild<UILabel>(this.gameObject, "info/desc/desc").text = string.Format("[00d124]{0}[-]", strArr[newVo.pTrump.evolution - 1]);
        }

        /// <summary>
        /// Each name is formatted with its own trump's quality. The skill panel appears only when
        /// getAddSkill finds a skill.
        /// </summary>
        private void showViewUpQuality(TrumpVo oldVo)
        {
            TrumpVo newVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint)oldVo.Id);
            showBaseInfo(oldVo, newVo);
            spTitle.spriteName = "pinjietisheng";
            labelName1.text = TrumpLogic.GetPetName((int)oldVo.pTrump.quality, oldVo.Name, false);
            labelName2.text = TrumpLogic.GetPetName((int)newVo.pTrump.quality, newVo.Name, false);
            goDesc.SetActive(false);
            TrumpNormalSkillVo skill = getAddSkill(oldVo, newVo);
            if (skill == null)
            {
                goSkill.SetActive(false);
                return;
            }
            goSkill.SetActive(true);
            TrumpLogic.setSkillItem(skill.skillInfo, goSkillIcon, false, false);
            labelSkillName.text = skill.skillInfo.name;
            labelSkillDesc.text = skill.skillInfo.desc;
        }

        /// <summary>
        /// Returns the first skill, matched by id, that is closed in the old trump and open in the
        /// new one. It returns null when no skill changed that way.
        /// </summary>
        TrumpNormalSkillVo getAddSkill(TrumpVo oldVo, TrumpVo newVo)
        {
            foreach (TrumpNormalSkillVo oldSkill in oldVo.normalSkillList)
            {
                foreach (TrumpNormalSkillVo newSkill in newVo.normalSkillList)
                {
                    if (oldSkill.id == newSkill.id && !oldSkill.isOpen && newSkill.isOpen)
                    {
                        return newSkill;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Both trumps are drawn at half scale. The two attribute ids come from the old trump's
        /// config row for its old evolution (star rise) or old quality (quality rise), taking the
        /// first number of that row's first two entries. Each label pair then shows the property's
        /// old value and, tagged green, its new value.
        /// </summary>
        private void showBaseInfo(TrumpVo oldVo, TrumpVo newVo)
        {
            GameObject oldPetGo = NGUITools.FindChild(this.gameObject, "info/1");
            GameObject newPetGo = NGUITools.FindChild(this.gameObject, "info/2");
            TrumpContainer oldPetContainer = NGUITools.AddMissingComponent<TrumpContainer>(oldPetGo).initContainer(0.5f);
            TrumpContainer newPetContainer = NGUITools.AddMissingComponent<TrumpContainer>(newPetGo).initContainer(0.5f);
            oldPetContainer.setTrumpVO(oldVo, false);
            newPetContainer.setTrumpVO(newVo, false);

            uint attr1, attr2;
            if (type == Type.UpStar)
            {
                attr1 = oldVo.SysTrump.evolve[(int)oldVo.pTrump.evolution][0][0];
                attr2 = oldVo.SysTrump.evolve[(int)oldVo.pTrump.evolution][1][0];
            }
            else
            {
                attr1 = oldVo.SysTrump.advance[(int)oldVo.pTrump.quality][0][0];
                attr2 = oldVo.SysTrump.advance[(int)oldVo.pTrump.quality][1][0];
            }
            NGUITools.FindInChild<UILabel>(this.gameObject, "info/attr1/label1").text = VoUtils.GetRoleAttr((int)attr1) + "：" + oldVo.propertyDic[(PropertyConst)attr1].ToString();
            NGUITools.FindInChild<UILabel>(this.gameObject, "info/attr1/label2").text = "[279800]" + VoUtils.GetRoleAttr((int)attr1) + "：" + newVo.propertyDic[(PropertyConst)attr1].ToString();
            NGUITools.FindInChild<UILabel>(this.gameObject, "info/attr2/label1").text = VoUtils.GetRoleAttr((int)attr2) + "：" + oldVo.propertyDic[(PropertyConst)attr2].ToString();
            NGUITools.FindInChild<UILabel>(this.gameObject, "info/attr2/label2").text = "[279800]" + VoUtils.GetRoleAttr((int)attr2) + "：" + newVo.propertyDic[(PropertyConst)attr2].ToString();
        }
    }
}
