/*
 * Component on each pooled skill list row. It binds its widgets in Awake, forwards taps to the
 * OnClick callback, and is filled by one of three setters depending on the tab. Each setter stores
 * the data in skillVO and computes IsLock and CanUpGrade, whose property setters immediately show
 * or hide the lock sprite and the hhhd marker. SetHighLightState switches the row between its
 * background and highlight sprites for the tab views' selection.
 */
using System;
using UnityEngine;
using com.game.module.Role;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.game.data;

namespace com.game.module.SkillViewNew {
    public class SkillViewListItem : MonoBehaviour {
        private UISprite spr_lock;
        private UISprite spr_hhhd;
        private UILabel lab_petName;
        private UIGrid gr_nameContainer;
        private UISprite spr_icon;
        private UILabel lab_skillName;

        /// <summary>
        /// Assigned by the owning tab view; taps are dropped while it is null.
        /// </summary>
        public System.Action<SkillViewListItem> OnClick = null;
        public SkillViewType viewType;
        /// <summary>
        /// Holds a SysSkillBaseVo or SysSkillRefineVo depending on which setter ran last; the views
        /// type-test it.
        /// </summary>
        public object skillVO;
        public UIWidgetContainer btn;

        private UISprite background;
        private UISprite highlight;

        /// <summary>
        /// Set only by SetPetInfo; ResetView clears it, so after the other setters it is null.
        /// </summary>
        public TrumpVo petVO = null;

        private bool _CanUpGrade = false;
        private bool _IsLock = false;

        void Awake() {
            btn = this.GetComponent<UIWidgetContainer>();
            btn.onClick = delegate(GameObject e) {
                if (OnClick != null) OnClick(this);
            };

            background = NGUITools.FindInChild<UISprite>(this.gameObject, "background");
            highlight = NGUITools.FindInChild<UISprite>(this.gameObject, "highlight");

            spr_lock = NGUITools.FindInChild<UISprite>(this.gameObject, "spr_lock");
            spr_hhhd = NGUITools.FindInChild<UISprite>(this.gameObject, "spr_hhhd");
            lab_petName = NGUITools.FindInChild<UILabel>(this.gameObject, "gr_nameContainer/lab_petName");
            gr_nameContainer = NGUITools.FindInChild<UIGrid>(this.gameObject, "gr_nameContainer");
            spr_icon = NGUITools.FindInChild<UISprite>(this.gameObject, "spr_icon");
            // Icons come from the SkillIcon atlas; the setters use the data's icon number as the
            // sprite name.
            spr_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            lab_skillName = NGUITools.FindInChild<UILabel>(this.gameObject, "gr_nameContainer/lab_skillName");
        }

        /// <summary>
        /// Labels are redrawn only when a different data object is passed, but both flags are
        /// recomputed on every call because they depend on the player's level and gold. Upgrading
        /// needs a next-level entry whose level the player has reached, plus gold of at least
        /// beiley. On the Normal tab, skill level 15 or above is never upgradable. Example: a level
        /// 30 player with a next entry needing 32 gets false.
        /// </summary>
        public void SetInfo(SkillViewType viewType, SysSkillBaseVo skillVO) {
            if (this.skillVO != skillVO) {
                this.skillVO = skillVO;
                ResetView();

                spr_icon.spriteName = skillVO.icon.ToString();
                lab_skillName.text = string.Format("Lv.{0} {1}", skillVO.skill_lvl, skillVO.name);
                gr_nameContainer.Reposition();
            }

            SysSkillBaseVo nextVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)skillVO.next);
            this.CanUpGrade = nextVo != null && MeVo.instance.Level >= nextVo.lvl && (MeVo.instance.gold >= (ulong)skillVO.beiley);
            if (viewType == SkillViewType.Normal && skillVO.skill_lvl >= 15) {//绝学技能满级15
                this.CanUpGrade = false;
            }
            IsLock = skillVO.lvl > MeVo.instance.Level;

        }

        /// <summary>
        /// Always redraws, unlike SetInfo; ResetView runs before petVO is assigned because it
        /// clears petVO. A null petVO locks the row and blocks upgrading. Otherwise upgrading needs
        /// the next entry's level and pet skill points from SkillMode covering skillVO.point.
        /// </summary>
        public void SetPetInfo(SkillViewType viewType, SysSkillBaseVo skillVO, SysTrumpVo sysVo, TrumpVo petVO) {
            this.skillVO = skillVO;
            ResetView();
            this.petVO = petVO;

            spr_icon.spriteName = skillVO.icon.ToString();
            lab_skillName.text = string.Format("Lv.{0} {1}", skillVO.skill_lvl, skillVO.name);

            lab_petName.text = sysVo.name;
            NGUITools.SetActive(lab_petName, true);
            gr_nameContainer.Reposition();

            IsLock = petVO == null;
            uint point = Singleton<SkillMode>.Instance.GetPetSkillPoint();
            SysSkillBaseVo nextVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)skillVO.next);
            CanUpGrade = (petVO != null) && (nextVo != null && MeVo.instance.Level >= nextVo.lvl && (point >= skillVO.point));

        }

        /// <summary>
        /// Locked while the skill's level requirement exceeds the player's level. Upgradable when a
        /// next entry exists, its level is reached and refinePoint covers refine_point.
        /// </summary>
        public void SetRefineInfo(SkillViewType viewType, SysSkillRefineVo skillVO) {
            this.skillVO = skillVO;
            ResetView();

            spr_icon.spriteName = skillVO.icon.ToString();
            lab_skillName.text = string.Format("Lv.{0} {1}", skillVO.skill_lvl, skillVO.name);
            gr_nameContainer.Reposition();

            IsLock = skillVO.lvl > MeVo.instance.Level;
            SysSkillRefineVo nextVo = BaseDataMgr.instance.GetDataById<SysSkillRefineVo>(skillVO.next);
            CanUpGrade = nextVo != null && MeVo.instance.Level >= nextVo.lvl && (MeVo.instance.refinePoint >= skillVO.refine_point);

        }

        private void ResetView() {
            NGUITools.SetActive(lab_petName, false);
            petVO = null;
        }

        public bool CanUpGrade {
            get { return _CanUpGrade; }
            set { 
                _CanUpGrade = value;
                NGUITools.SetActive(spr_hhhd, _CanUpGrade);
            }
        }

        public bool IsLock
        {
            get { return _IsLock; }
            set { 
                _IsLock = value;
                NGUITools.SetActive(spr_lock, _IsLock);
                spr_lock.IsGray = _IsLock;
            }
        }

        /// <summary>
        /// Exactly one of background and highlight is visible.
        /// </summary>
        public void SetHighLightState(bool val) {
            NGUITools.SetActive(background, !val);
            NGUITools.SetActive(highlight, val);
        }

    }

}
