/*
 * Shows the partner skill panel inside the love window. OpenView(UIPanel) records the host panel,
 * and Init reparents the view under it with a higher depth. On open the view hides itself and asks
 * LoveControl for skill info; the UPDATE_SKILL_LIST event later shows it and fills one row per
 * skill. Rows are cloned from template row "0" and named by their index, so a row's name maps
 * straight to an index in LoveMode's skill list. curVO holds the selected skill: updateDetail sets
 * it, feed events refresh it, and the action button sends an upgrade or feed request for it.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using Assets.Scripts.com.game.module.Love;
using com.game.module.RoleReborn;
using com.game.manager;
using com.game.data;
using com.game.module.effect;
using com.game.Public.Message;
using com.game.sound;
using com.game.utils;
using com.game.Public.UICommon;
using com.game.module.Guide;
using com.game.vo;

namespace com.game.module.Love
{
    class LoveSkillView : BaseView<LoveSkillView>
    {
        private Button btn;
        private UILabel skillName;
        private UILabel skillDesc1;
        private UILabel skillDesc2;
        private UILabel needNum;
        private UILabel itemNum;
        private UILabel btnLabel;
        private UISprite item;
        private UISprite progress;

        private Dictionary<uint, object> loveTaskVos;
        private PartnerSkillVO curVO;
        private UIPanel parentPanel;


        public override string url
        {
            get { return "UI/Love/LoveSkill.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            gameObject.transform.parent = parentPanel.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;
            // The view's panel draws one level above the host, and its skill list ten levels
            // above, so both render over the host panel's widgets.
            gameObject.GetComponent<UIPanel>().depth = parentPanel.depth + 1;

            FindInChild<UIPanel>("SpriteLeft/list").depth = parentPanel.depth + 10;

            initItems();
            ViewManager.UnRegister(this);
            skillName = FindInChild<UILabel>("skillName");
            skillDesc1 = FindInChild<UILabel>("skillDesc1");
            skillDesc2 = FindInChild<UILabel>("skillDesc2");
            needNum = FindInChild<UILabel>("needNum");
            itemNum = FindInChild<UILabel>("itemNum");
            item = FindInChild<UISprite>("item");
            progress = FindInChild<UISprite>("progress");
            btn = FindInChild<Button>("btn");
            btnLabel = FindInChild<UILabel>("btn/label");
            btn.onClick = onClick;
            FindInChild<Button>("rules").onClick = (go) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(LanguageManager.GetWord( "RulesView_100"),259, null);
            };
        }


        private void onClick(GameObject go)
        {
            // Nothing is selected until updateDetail has run, so early clicks do nothing.
            if (curVO == null)
            {
                return;
            }
            // Upgrading takes priority, so a skill that can both upgrade and feed is upgraded. The
            // id is narrowed to byte, so only ids from 0 to 255 pass unchanged.
            if (curVO.canUpgrade)
            {
                Singleton<LoveControl>.Instance.requestSkillUpgrade((byte)curVO.id);
            }
            else if (curVO.canFeed)
            {
                // Each click feeds one unit.
                Singleton<LoveControl>.Instance.requestSkillFeed((byte)curVO.id, 1);
            }

        }

        private void initItems()
        {
            // The row named "0" is both the template and the first skill's row.
            var tmpItem = NGUITools.FindChild(gameObject, "SpriteLeft/list/Grid/0");
            NGUITools.FindInChild<UIToggle>(tmpItem).onStateChange = OnStateChange;

            var skills = Singleton<LoveMode>.Instance.getPartnerSkills();
            // The loop starts at 1 because the template already covers index 0. With 4 skills it
            // adds clones "1", "2" and "3". With no skills only the template remains.
            for (var i = 1; i < skills.Count; i++)
            {
                var go = NGUITools.AddChild(tmpItem.transform.parent.gameObject, tmpItem);
                go.name = i.ToString();
                // Clones may copy the template's toggle state, so each clone is deselected to keep
                // only one row selected.
                NGUITools.FindInChild<UIToggle>(go).value = false;
                NGUITools.FindInChild<UIToggle>(go).onStateChange = OnStateChange;
            }

            FindInChild<UIGrid>("SpriteLeft/list/Grid").Reposition();
            // The first row is selected after the grid is laid out; its toggle handler shows that
            // skill's details.
            NGUITools.FindInChild<UIToggle>(tmpItem).value = true;

        }

        private void OnStateChange(bool state)
        {
            // Deselection events are ignored; only the newly selected row updates the details.
            if (!state) { return; }
            var toggle = UIToggle.current;
            var name = toggle.gameObject.name;
            // Row names are the indexes set in initItems, so this parse gives the skill's position
            // in the list.
            var idx = int.Parse(name);
            var skills = Singleton<LoveMode>.Instance.getPartnerSkills();
            var skill = skills[idx];
            if (skill != null)
            {
                updateDetail(skill);
            }
        }

        private void OnBtnClick(GameObject obj)
        {

        }

        public void OpenView(UIPanel parentPanel)
        {
            this.parentPanel = parentPanel;
            this.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // The panel stays hidden until the skill list arrives; upateSkillList makes it visible
            // again.
            gameObject.SetActive(false);
            Singleton<LoveControl>.Instance.requestSkillInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoveMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                // A change in the feed total can alter progress and the upgrade or feed state of
                // every skill, so the selected details and all row indicators are refreshed.
                case LoveMode.UPDATE_SKILL_FEED_SUM:
                    if (curVO != null)
                    {
                        updateDetail(curVO);
                    }
                     updateHHHD();
                    break;
                case LoveMode.UPDATE_SKILL_LIST:
                    upateSkillList();
                    break;
                case LoveMode.UPDATE_SKILL_ITEM:
                    // For this event the param must be the PartnerSkillVO that changed.
                    var skill = (PartnerSkillVO)param;
                    updateSkill(skill);
                    break;
               
            }
        }

        private void updateItem(int index, PartnerSkillVO vo)
        {
            // Rows are found by their index name, so index must be below the number of rows
            // created in initItems.
            var tmpItem = FindChild("SpriteLeft/list/Grid/" + index);
            var spIcon = NGUITools.FindInChild<UISprite>(tmpItem, "spr_icon");
            var spLock = NGUITools.FindInChild<UISprite>(tmpItem, "spr_lock");
            var spHhhd = NGUITools.FindInChild<UISprite>(tmpItem, "spr_hhhd");
            var skillName = NGUITools.FindInChild<UILabel>(tmpItem, "skillName");
            var skillTips = NGUITools.FindInChild<UILabel>(tmpItem, "skillTips");
            spIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
            spIcon.spriteName = vo.skillIcon.ToString();
            // Locked skills show a lock icon and a tip that includes the love value needed to
            // unlock them.
            NGUITools.SetActive(skillTips, vo.isLocked);
			NGUITools.SetActive(spLock, vo.isLocked);
            if (vo.isLocked)
            {
                skillTips.text = string.Format(LanguageManager.GetWord( "LoveSkillView_100"), vo.unLockLoveValue);
            }

            // The hhhd sprite appears when the skill can be upgraded or fed, the same condition
            // that enables the action button.
            NGUITools.SetActive(spHhhd, vo.canUpgrade || vo.canFeed);
            skillName.text = string.Format("{0}LV.{1}", vo.skillName, vo.skillLevel);

            // Only the selected row pushes its data into the detail area.
            if (NGUITools.FindInChild<UIToggle>(tmpItem).value)
            {
                updateDetail(vo);
            }
        }
        private void updateHHHD()
        {
            var skills = Singleton<LoveMode>.Instance.getPartnerSkills();
            // This assumes one row per skill, named 0 to Count-1 as created in initItems.
            for (var i = 0; i < skills.Count; i++)
            {
                var vo = skills[i];
                var tmpItem = FindChild("SpriteLeft/list/Grid/" + i);
                var spHhhd = NGUITools.FindInChild<UISprite>(tmpItem, "spr_hhhd");
                NGUITools.SetActive(spHhhd, vo.canUpgrade || vo.canFeed);
            }
        }

        private void updateDetail(PartnerSkillVO vo)
        {
            curVO = vo;

            skillName.text = string.Format("{0}LV.{1}", vo.skillName, vo.skillLevel);
            skillDesc1.text = vo.skillDesc;
            // When there is no next-level description, a fixed localized word is shown instead.
            skillDesc2.text = vo.nextSkillDesc ?? LanguageManager.GetWord("LoveSkillView_200");

            needNum.text = vo.needConsumeItemNum.ToString();

            var consumeItemId = vo.consumeItemId;

            // With a consume item id of 0 the item icon and count are hidden, and the block below
            // is skipped.
            NGUITools.SetActive(item, consumeItemId != 0);
            NGUITools.SetActive(itemNum, consumeItemId != 0);
            if (consumeItemId > 0)
            {
                var itemCfg = BaseDataMgr.instance.GetDataById<SysItemVo>(consumeItemId);
                var iconStr = itemCfg.icon.ToString();
                item.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(iconStr);
                item.spriteName = iconStr;
                var hasCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(consumeItemId);
                // The label shows the bag count over a fixed 1, for example "3/1". The required
                // amount goes to needNum.
                itemNum.text = string.Format("{0}/{1}", hasCount, 1);
            }

            progress.fillAmount = vo.curProgress;
            // Upgrade takes priority, matching onClick. Otherwise the label switches to the feed
            // word, and the button is enabled only if feeding is possible.
            if (vo.canUpgrade)
            {
                btn.isEnabled = true;
                btnLabel.text = LanguageManager.GetWord("LoveSkillView_300");
            }
            else
            {
                btnLabel.text = LanguageManager.GetWord("LoveSkillView_400");
                if (vo.canFeed)
                {
                    btn.isEnabled = true;
                }
                else
                {
                    btn.isEnabled = false;
                }

            }

        }
        private void upateSkillList()
        {
            // This re-shows the panel that HandleAfterOpenView hid while waiting for data.
            if(!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            var skills = Singleton<LoveMode>.Instance.getPartnerSkills();

            for (var i = 0; i < skills.Count; i++)
            {
                updateItem(i, skills[i]);
            }
        }

        private void updateSkill(PartnerSkillVO vo)
        {

            var skills = Singleton<LoveMode>.Instance.getPartnerSkills();
            // IndexOf matches by Equals, so a skill not found in the current list is ignored.
            var idx = skills.IndexOf(vo);
            if (idx >= 0)
            {
                updateItem(idx, vo);
            }
        }

    }
}
