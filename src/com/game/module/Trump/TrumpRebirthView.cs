/*
 * Shows the rebirth screen for one trump and its two rebirth skills. OpenView(uint) looks the
 * trump up before the base open, so HandleAfterOpenView can bind both skill slots and refresh the
 * rebirth section. Clicking a slot records it in CurrentSkill and fills the choice panel with that
 * skill's current and next level. Item 100095 pays for both rebirth and skill upgrades, and every
 * shortfall opens GoodsGuideToGetView for that item. While registered, DataUpdated reloads the
 * trump on codes 11 or 3 and redraws both the rebirth section and the choice panel.
 */
using com.game.data;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.vo;
using Assets.Scripts.com.game.module.Role.Goods;
using UnityEngine;

namespace Com.Game.Module.Trump
{
	internal class TrumpRebirthView:BaseView<TrumpRebirthView>
	{
        /// <summary>
        /// The button handlers and HandleAfterOpenView dereference this without a null check, so
        /// the view must be opened through OpenView(uint).
        /// </summary>
        public TrumpVo currentTrumpVo;
        private UIPanel skillChoicePanel;
        private GameObject demand;
        /// <summary>
        /// This is 0 until a slot is clicked. DataUpdated treats any value other than 1 as slot 2.
        /// </summary>
        private byte CurrentSkill;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            get
            {
                return 225;
            }
        }
        protected override void Init()
        {
            // Init wires the close buttons, the add buttons and the rebirth button. Both cost
            // icons show item 100095 from the CommonIcon atlas.
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
            {
                CloseView();
            };
            skillChoicePanel = FindInChild<UIPanel>("ChoicePanel");
            demand = NGUITools.FindChild(skillChoicePanel.gameObject, "demand");

            FindInChild<Button>("body/zhuansheng/demand/Sprite/add").onClick = OnAddUpgradeItemClick;
            NGUITools.FindInChild<Button>(demand, "Sprite/Sprite/add").onClick = OnAddUpgradeItemClick;

            UISprite spirit1Icon=FindInChild<UISprite>("body/zhuansheng/demand/Sprite");
            spirit1Icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spirit1Icon.spriteName = "100095";

            UISprite spirit2Icon = NGUITools.FindInChild<UISprite>(demand, "Sprite/Sprite");
            spirit2Icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            spirit2Icon.spriteName = "100095";

            NGUITools.FindInChild<Button>(skillChoicePanel.gameObject, "btn_close").onClick = delegate(GameObject obj)
            {
                NGUITools.SetActive(skillChoicePanel, false);
            };
            FindInChild<Button>("body/zhuansheng/btn_trans").onClick = delegate(GameObject obj)
            {
                int stoneCount =Singleton<GoodsMode>.Instance.getGoodsCountInBag(100095);
                // This compares the bag count with reborn_cost. For example, with 3 stones and a
                // cost of 5, the request is not sent and the guide view opens instead.
                if (stoneCount >= currentTrumpVo.SysTrump.reborn_cost)
                {
                    Singleton<TrumpControl>.Instance.SendRebirth(TrumpVo.long2int(currentTrumpVo.Id));
                }
                else
                {
                    OnAddUpgradeItemClick(null);
                }
            };
        }
		public void OpenView(uint trumpId)
		{
			// The lookup must come before OpenView, because HandleAfterOpenView reads
			// currentTrumpVo.
			this.currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(trumpId);
			OpenView();
		}
        protected override void HandleAfterOpenView()
        {
            UIWidgetContainer skill1Container = FindInChild<UIWidgetContainer>("body/skill1");
            // onClick is assigned rather than added, so reopening the view replaces the handler
            // instead of stacking another. The code assumes transkillList holds at least two
            // entries.
            skill1Container.onClick = delegate(GameObject obj)
            {
                CurrentSkill = 1;
                SetSkillChoicePanel(currentTrumpVo.transkillList[0].skillInfo,1);
                NGUITools.SetActive(skillChoicePanel, true);
            };
            TrumpLogic.setSkillItem(currentTrumpVo.transkillList[0].skillInfo, skill1Container.gameObject);
            UIWidgetContainer skill2Container = FindInChild<UIWidgetContainer>("body/skill2");
            skill2Container.onClick = delegate(GameObject obj)
            {
                CurrentSkill = 2;
                SetSkillChoicePanel(currentTrumpVo.transkillList[1].skillInfo,2);
                NGUITools.SetActive(skillChoicePanel, true);
            };
            TrumpLogic.setSkillItem(currentTrumpVo.transkillList[1].skillInfo, skill2Container.gameObject);

            SetRebirthButton();
        }

        /// <summary>
        /// type is 1 or 2. It picks the panel title and is sent with the upgrade request to name
        /// the slot.
        /// </summary>
        private void SetSkillChoicePanel(SysSkillBaseVo skillvo,byte type)
        {
            NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill1").text = string.Format("[1094e9]{0}[-]", LanguageManager.GetWord("TrumpRebirthView_100") + skillvo.skill_lvl);
            NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill1/skilltxt").text = string.Format("[7A93B1]{0}[-]", skillvo.desc);
            if (type == 1)
            {
                NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "title").text = LanguageManager.GetWord("TrumpRebirthView_200"); ;
            }
            else
            {
                NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "title").text = LanguageManager.GetWord("TrumpRebirthView_300"); ;
            }

            // A next value of 0 means there is no further level, so the cost area and the
            // next-level label are hidden.
            if (skillvo.next == 0)
            {
                demand.SetActive(false);
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill2"), false);
            }
            else
            {
                demand.SetActive(true);
                SysSkillBaseVo next = BaseDataMgr.instance.GetSysSkillBaseVo((uint)skillvo.next);
                NGUITools.SetActive(NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill2"), true);
                NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill2").text = string.Format("[1094e9]{0}[-]", LanguageManager.GetWord("TrumpRebirthView_400") + next.skill_lvl);
                NGUITools.FindInChild<UILabel>(skillChoicePanel.gameObject, "text/skill2/skilltxt").text = string.Format("[7A93B1]{0}[-]", next.desc);

                int sunStoneNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100095);
                // The float cast avoids integer division. For example, 4 stones against a
                // need_value of 10 gives 0.4, and the label reads "4/10".
                NGUITools.FindInChild<UISlider>(demand, "stone").value = (float)sunStoneNum / skillvo.need_value;
                NGUITools.FindInChild<UILabel>(demand, "stone/num").text = string.Format("{0}/{1}", sunStoneNum, skillvo.need_value);

                // The handler captures sunStoneNum as it was when the panel was filled. It is
                // reassigned on each call, and DataUpdated refills the panel on codes 11 and 3,
                // which refreshes the captured count.
                NGUITools.FindInChild<Button>(demand, "btn_skillup").onClick = delegate(GameObject obj)
                {
                    //做元晶检测
                    if (sunStoneNum < skillvo.need_value)
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100095);
                    }
                    else
                    {
                        Singleton<TrumpControl>.Instance.SendUpgradeRebirthSkill(TrumpVo.long2int(currentTrumpVo.pTrump.id), type);
                    }
                };
            }
        }

        private void SetRebirthButton()
        {
            GameObject transGO = FindChild("body/zhuansheng");
            //不为0表示已经转生过一次
            if (currentTrumpVo.pTrump.rebirthSkill1 != 0)
            {
                transGO.SetActive(false);
            }
            else
            {
                transGO.SetActive(true);

                int sunStoneNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100095);
                // The float division makes 3 stones against a cost of 5 give 0.6 rather than 0.
                NGUITools.FindInChild<UISlider>(transGO, "stone").value = sunStoneNum / (float)currentTrumpVo.SysTrump.reborn_cost;
                NGUITools.FindInChild<UILabel>(transGO, "stone/num").text = string.Format("{0}/{1}", sunStoneNum, currentTrumpVo.SysTrump.reborn_cost);
            }

            // The add marker for a slot is hidden once its skill has no next level. Nothing here
            // shows the marker again.
            if (currentTrumpVo.transkillList[0].skillInfo.next == 0)
            {
                FindChild("body/skill1/add").SetActive(false);
            }
            if (currentTrumpVo.transkillList[1].skillInfo.next == 0)
            {
                FindChild("body/skill2/add").SetActive(false);
            }
        }

        /// <summary>
        /// Registration and cancellation must pair with the same DataUpdated delegate, so the
        /// handler is actually removed.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<TrumpMode>.Instance)
            {
                // The trump is fetched again by Id, so the redraw below reads fresh data.
                currentTrumpVo = Singleton<TrumpMode>.Instance.GetTrumpById((uint)currentTrumpVo.Id);
                // On codes 11 or 3, the choice panel is refilled even when it is hidden. If no
                // slot has been clicked, slot 2 is used.
                if (code == 11 || code == 3)
                {
                    SetRebirthButton();
                   
                    if(CurrentSkill==1)
                    {
                        SetSkillChoicePanel(currentTrumpVo.transkillList[0].skillInfo, 1);
                    }
                    else
                    {
                        SetSkillChoicePanel(currentTrumpVo.transkillList[1].skillInfo, 2);
                    }
                }
            }
        }
        /// <summary>
        /// The argument is ignored, so the rebirth button can call this with null.
        /// </summary>
        private void OnAddUpgradeItemClick(GameObject go)
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100095);
        }
    }
}
