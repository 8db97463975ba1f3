/*
 * Shows a tooltip for one trump: name, level, fight value, talent skill, type icon and head item,
 * plus an optional grid of extra trumps. Each public open method sets popupRule and trumpVo, and
 * the group overload also fills trumpVOList, before calling OpenView. HandleAfterOpenView then
 * reads that state to fill the widgets. When the grid has entries, it sums their fight into the
 * shown total and uses a taller background, which GetPanelHeight reports for placement. CloseView
 * destroys the cloned grid items and empties both lists, so the next open starts with an empty
 * grid.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Tips;
using com.game.module.test;
using Com.Game.Module.Trump;
using Com.Game.Module.Manager;
using com.game.utils;
using com.game.Public.UICommon;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.consts;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Tips
{
    class TrumpTipsView : BaseView<TrumpTipsView>
    {
		/// <summary>
		/// Set by every open method before OpenView; HandleAfterOpenView reads it without a null
		/// check, so it must be set when the view opens.
		/// </summary>
		public TrumpVo trumpVo;


		private UILabel txtTitle;
		private UILabel txtName;
		private UILabel txtSkillName;
		private UILabel txtSkillDesc;
		private UILabel txtFightPoint;
		private UILabel txtLv;
		private UISprite spTrumpType;
		private GameObject headGo;
		private Button btnClose;

		private UnityEngine.GameObject trumpGO;
		private UnityEngine.GameObject trumpItemTemp;
		private UIGrid trumpGrid;
		private UISprite tipsbg;

		/// <summary>
		/// Extra trumps for the grid. Only the group and snapshot overloads reset it on open; the
		/// others rely on CloseView having emptied it.
		/// </summary>
		public List<TrumpVo> trumpVOList = new List<TrumpVo>();
		/// <summary>
		/// Clones made from the grid template. This view owns them and destroys them in CloseView.
		/// </summary>
		public List<GameObject> trumpItemList = new List<GameObject>();



        public override string url
        {
            get
            {
				return "UI/Tips/TrumpTips/TrumpTipsView.assetbundle";
            }
        }

		public override bool IsAdaptive
		{
			get
			{
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

        /// <summary>
        /// Binds the widgets once. The close button starts hidden, and a click on the mask also
        /// closes the tip.
        /// </summary>
        protected override void Init()
        {
			headGo = NGUITools.FindChild(gameObject, "window/top/head");
			tipsbg = FindInChild<UISprite>("window/bg/diban");
			txtTitle = FindInChild<UILabel>("window/bg/title");
			txtName = FindInChild<UILabel>("window/top/name");
			txtFightPoint = FindInChild<UILabel>("window/top/label_power_value");
			txtSkillName = FindInChild<UILabel>("window/skill/name");
			txtSkillDesc = FindInChild<UILabel>("window/skill/desc");
			spTrumpType = FindInChild<UISprite>("window/top/typeIcon");
			txtLv = FindInChild<UILabel>("window/top/head/lv");

			btnClose = FindInChild<Button>("window/btn_close");
			btnClose.onClick = CloseView;
			btnClose.SetActive(false);

			FindInChild<UIWidgetContainer>("mask").onClick += CloseView;
        }

        protected override void HandleAfterOpenView()
        {
			// The close button is shown only under the manual popup rule; other rules leave
			// closing to the mask.
			btnClose.SetActive(popupRule == PopupRule.B_ManualRule);

			txtName.text = TrumpLogic.GetPetName((int)trumpVo.pTrump.quality, trumpVo.Name);

			txtFightPoint.text = StringUtils.formatFight(trumpVo.fight);
			txtLv.text = trumpVo.pTrump.level.ToString();

			SysSkillBaseVo skill = BaseDataMgr.instance.GetSysSkillBaseVo(trumpVo.talentSkill);

			txtSkillName.text = LanguageManager.GetWord("TrumpTipsView_100");
			txtSkillDesc.text = skill.name + "：\n" + skill.desc;
			txtTitle.text = LanguageManager.GetWord("TrumpTipsView_300");

			spTrumpType.spriteName = UIUtils.GetAttTypeImageName(trumpVo.SysTrump.type);

			for(int i = 1; i <= 7; i++) {
				FindChild("window/top/stars/" + i).SetActive(i <= 0);
			}

			Singleton<ItemManager>.Instance.InitItem(headGo, trumpVo.trumpId, ItemType.Trump);

			NGUITools.FindInChild<UISprite>(headGo, "pzk").spriteName = TrumpLogic.GetTrumpColorBorder(trumpVo.pTrump.quality);

			// Running total that starts with the main trump. For example, a main trump of 1000
			// with two extras of 500 each shows 2000.
			ulong fight = trumpVo.fight;

			trumpGO = FindChild("window/trump");
			trumpGO.SetActive(trumpVOList.Count > 0);
            
			if (trumpVOList != null && trumpVOList.Count > 0){
				// The taller 435 background makes room for the grid, while 350 is used without it.
				// GetPanelHeight reads this, so changing it moves the tip.
				tipsbg.height = 435;
				trumpGrid = FindInChild<UIGrid>("window/trump/grid");
				trumpItemTemp = FindChild("window/trump/grid/item");
				// The template stays inactive so it takes no place in the grid layout; each clone
				// is activated separately.
				trumpItemTemp.SetActive(false);
				foreach (TrumpVo vo in trumpVOList){
					GameObject go = NGUITools.AddChild(trumpGrid.gameObject, trumpItemTemp);
					go.SetActive(true);
					TrumpContainer itemContainer = NGUITools.AddMissingComponent<TrumpContainer>(go).initContainer(0.5f);
					itemContainer.setTrumpVO(vo, true);
					trumpItemList.Add(go);
					fight += vo.fight;
				}

				txtFightPoint.text = fight.ToString();

				// Runs once after all clones are added, so the layout includes every item.
				trumpGrid.Reposition();
			}else{
				tipsbg.height = 350;
			}
        }



		/// <summary>
		/// Builds the trump data from its id only. Like the next two overloads, it leaves
		/// trumpVOList as it is.
		/// </summary>
		public void openViewByTrumpId(uint trumpId, PopupRule rule, float clickX = 0, float clickY = 0) {
			this.popupRule = rule;
			this.trumpVo = TrumpLogic.CreateTrumpVo(trumpId);
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}

		public void openViewByTrumpVo(TrumpVo trumpVo, PopupRule rule, float clickX = 0, float clickY = 0) {
			this.popupRule = rule;
			this.trumpVo = trumpVo;
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}

		public void openViewByTrumpVo(PTrump ptrump, PopupRule rule, float clickX = 0, float clickY = 0) {
			this.popupRule = rule;
			this.trumpVo = TrumpLogic.CreateTrumpVo(ptrump);
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}


		/// <summary>
		/// Resolves the main trump and each member id in trumpIDList with the same group type, so
		/// the grid shows the whole group.
		/// </summary>
		public void openViewByTrumpVo(LingBaoGroupItemVO groupItem, PopupRule rule, float clickX = 0, float clickY = 0) {
			this.popupRule = rule;
			this.trumpVo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(groupItem.lingbaoID, groupItem.groupType);
            
			trumpVOList.Clear();
			if(groupItem.trumpIDList.Count > 0){
				foreach(uint id in groupItem.trumpIDList){
					TrumpVo vo = Singleton<TrumpChoiceMode>.Instance.getTrumpVoById(id, groupItem.groupType);
					trumpVOList.Add(vo);
				}
			}

			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}


		public void openViewByTrumpVo(PTrumpSetSnapshot pTrumpSetSnapshot, PopupRule rule, float clickX = 0, float clickY = 0) {
			this.popupRule = rule;
            this.trumpVo = TrumpLogic.CreateTrumpVo(pTrumpSetSnapshot.petSnapshot);
            
			// A snapshot shows only its pet trump, so any leftover grid entries are dropped.
			trumpVOList.Clear();

			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}


		/// <summary>
		/// Adapts the GameObject click delegate used by the button and mask to the parameterless
		/// close.
		/// </summary>
		private void CloseView(GameObject go) {
			this.CloseView();
        }

		/// <summary>
		/// Clears the grid state before the base close, so reopening with another trump never shows
		/// stale items.
		/// </summary>
		public override void CloseView(){
			trumpVOList.Clear();

			foreach(GameObject go in trumpItemList){
				// Destroy takes effect only at the end of the frame. Detaching first removes the
				// item from the grid right away.
				go.transform.parent = null;
				UnityEngine.Object.Destroy(go);
			}
			trumpItemList.Clear();

			base.CloseView();
		}


		public override float GetPanelWidth()
		{
			return tipsbg.width;
		}

		/// <summary>
		/// Adds a 20-unit margin to the background height for the positioning code.
		/// </summary>
		public override float GetPanelHeight()
		{
			return tipsbg.height + 20;
		}
    }
}
