/*
 * Shows a popup for one trump in an assist context, with its name, fight value, level, talent
 * skill, type icon and head item, plus equip and remove buttons. openViewByTrumpVo stores the
 * trump and opens the view, and HandleAfterOpenView fills the widgets from it. Either action
 * button calls the caller's callBack once and then closes the view. The callback is cleared on
 * close, so it does not carry over to a later opening. Closing also empties trumpVOList and
 * destroys every object in trumpItemList.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Tips;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Manager;
using Com.Game.Module.Trump;
using com.game.Public.UICommon;

namespace Assets.Scripts.com.game.module.Tips
{
	class TrumpAssistTipsView : BaseView<TrumpAssistTipsView>
	{
		public override string url {
			get {
                return "UI/Tips/TrumpTips/TrumpAssistTipsView.assetbundle";
			}
		}

		public override bool IsAdaptive {
			get {
				return true;
			}
		}
		
		public override ViewLayer layerType {
			get {
				return ViewLayer.TopUILabyer;
			}
		}
		
		public TrumpVo trumpVo;
        public List<TrumpVo> trumpVOList = new List<TrumpVo>();
        public List<GameObject> trumpItemList = new List<GameObject>();

        private UILabel txtTitle;
		private UILabel txtName;		//灵宝名
		private UILabel txtSkillName;
		private UILabel txtSkillDesc;	//灵宝天赋描述
		private UILabel txtFightPoint;	//战力
		private UILabel txtLv;			//等级
		private UISprite spTrumpType;	//灵宝类型
		private GameObject headGo;		//head
		private Button btnClose;		//关闭按钮
        private Button btn_remove;      //按钮
        private Button btn_equip;       //按钮
        private UIGrid btnGrid;
		private UISprite tipsbg;			//背景图
        private GameObject trumpGO;       //灵宝组item
        private GameObject trumpItemTemp; //灵宝item
        private UIGrid trumpGrid;         //灵宝列表

        /// <summary>
        /// Set by the caller for the current opening. Equip and remove both call it with no
        /// arguments, so the caller decides which action it stands for.
        /// </summary>
        public EventDelegate.Callback callBack { get; set; }

		protected override void Init () {
			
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
			// Uses the GameObject overload below, which matches the button delegate and forwards
			// to the parameterless CloseView.
			btnClose.onClick = CloseView;

            btnGrid = FindInChild<UIGrid>("window/btnGrid");
            btn_equip = FindInChild<Button>("window/btnGrid/btn_equip");
            btn_equip.onClick = OnEquipBtnClick;
            btn_remove = FindInChild<Button>("window/btnGrid/btn_remove");
            btn_remove.onClick = OnRemoveBtnClick;
		}

		private void OnRemoveBtnClick(GameObject go)
		{
            // The callback runs before closing, while trumpVo still refers to the trump being
            // shown.
            if (callBack != null)
                callBack();
			CloseView ();
		}

		private void OnEquipBtnClick(GameObject go)
		{
            if (callBack != null)
                callBack();
			CloseView ();
		}

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Cleared after the base close steps, so a callback registered for one opening never
            // fires for another.
            callBack = null;
        }

		protected override void HandleAfterOpenView ()
        {
            txtName.text = global::Com.Game.Module.Trump.TrumpLogic.GetPetName(trumpVo.pTrump.quality, trumpVo.Name);
			txtFightPoint.text = StringUtils.formatFight(trumpVo.fight);
			txtLv.text = trumpVo.pTrump.level.ToString();
            SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(trumpVo.talentSkill);
            txtSkillName.text = LanguageManager.GetWord("TrumpTipsView_100");
            txtSkillDesc.text = skillVo.name + "：\n" + skillVo.desc;
			txtTitle.text = LanguageManager.GetWord("TrumpTipsView_300");
            spTrumpType.spriteName = UIUtils.GetAttTypeImageName(trumpVo.SysTrump.type);
            // The test i <= 0 is false for every i from 1 to 7, so all seven star objects end up
            // hidden.
            for (int i = 1; i <= 7; i++)
            {
                FindChild("window/top/stars/" + i.ToString()).SetActive(i <= 0);
            }
			// The head slot is drawn as a trump item by id, and then its border sprite is swapped
			// for the quality color.
			Singleton<ItemManager>.Instance.InitItem(headGo, trumpVo.trumpId, ItemType.Trump);
            NGUITools.FindInChild<UISprite>(headGo, "pzk").spriteName = Com.Game.Module.Trump.TrumpLogic.GetTrumpColorBorder(trumpVo.pTrump.quality);
            // Equip shows when the trump can assist, and remove shows when it already assists;
            // Reposition afterwards lets the grid lay out the buttons in their new state.
            btn_equip.SetActive(trumpVo.canAssist());
            btn_remove.SetActive(trumpVo.isAssist());
            btnGrid.Reposition();
		}

        public void openViewByTrumpVo(TrumpVo trumpVo)
        {
            this.trumpVo = trumpVo;
            OpenView();
        }


        private void CloseView(GameObject go)
        {
			CloseView();
        }

        public override void CloseView(){
            trumpVOList.Clear();
            foreach (GameObject item in trumpItemList)
            {
                // Unparenting first takes the item out of the hierarchy at once, because Destroy
                // only removes it at the end of the frame.
                item.transform.parent = null;
                UnityEngine.Object.Destroy(item);
            }
            trumpItemList.Clear();
            // The lists are emptied before the base close runs.
            base.CloseView();
        }
	}
}
