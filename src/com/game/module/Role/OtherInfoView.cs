/*
 * Shows another player's profile. OpenView requests the player's data, and UpdatePlayerInfo opens
 * the view once that data is in place. While open, the view hosts OtherEquipList and
 * OtherPropertyView as child views, hides the team-copy model, and on close restores it and clears
 * RoleMode.otherAttr. Three buttons show tip panels only while they are held down. The flower and
 * love tips compare the player's charm or intimacy against threshold tables, and the reborn tip
 * summarizes the player's equipment reborn levels. Every tip reads otherAttr[0] or otherList, so
 * the player data must be loaded before the tips are pressed.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Chat;

namespace Com.Game.Module.Role
{
	internal class OtherInfoView : BaseView<OtherInfoView>
	{
		public UIToggle ckb_shuxing = null;
		public UIToggle ckb_wing = null;
		public Button btn_close;
		/// <summary>
		/// Never changed in the shown code.
		/// </summary>
		int currentId = 0;

        private Button btn_flower;
        private GameObject flowerTips;
        private UILabel txtFlowerAttrList;
        private UILabel txtFlowerAttrTotal;
        private UILabel txtFlowerCharm;

        private Button btn_love;
        private GameObject loveTips;
        private UILabel txtLoverName;
        private UILabel txtLoveAttrTotal;
        private UILabel txtIntimate;
        private UILabel txtLoveAttrList;

        private Button btn_reborn;
        private GameObject rebornTips;
        private UILabel txtRebornProName;
        private UILabel txtRebornAttrTotal;
        private UILabel txtRebornAttrList;

		/// <summary>
		/// Id passed to the last OpenView request for another player; OpenView skips storing it
		/// when the id is the local player's own.
		/// </summary>
		private ulong playerId;
		
		public OtherInfoView ()
		{}
		
		public override string url
		{
			get{return "UI/Role/RoleView.assetbundle";}
		}
		
		public override ViewLayer layerType
		{
			get{ return ViewLayer.MiddleLayer;}
		}
		
		public override ViewType viewType {
			get{ return ViewType.NormalView;}
		}

		public override bool IsFullUI {
			get { return false; }
		}

		public override bool isDestroy {
			get{ return true; }
		}

		/// <summary>
		/// Besides its own teardown, clears both child view singletons so they do not outlive the
		/// host they were attached to.
		/// </summary>
		public override void Destroy ()
		{
			base.Destroy ();
			Singleton<OtherPropertyView>.Instance.Clear ();
			Singleton<OtherEquipList>.Instance.Clear ();
		}
		
		/// <summary>
		/// Caches the three tip panels and their labels and hides each one until its button is
		/// pressed. Then it links the "Property" child to OtherPropertyView and hides the tabs and
		/// sections this view does not use.
		/// </summary>
		protected override void Init ()
		{
            btn_reborn = FindInChild<Button>("Property/reborn");
            rebornTips = FindChild("Property/rebornTips");
            txtRebornAttrList = FindInChild<UILabel>("Property/rebornTips/txt/attrList");
            txtRebornAttrTotal = FindInChild<UILabel>("Property/rebornTips/txt/totalAttr");
            txtRebornAttrTotal.color = ColorConst.YELLOW_COLOR;
            txtRebornProName = FindInChild<UILabel>("Property/rebornTips/txt/curCharm");
            rebornTips.SetActive(false);

            btn_flower = FindInChild<Button>("Property/flower");
            flowerTips = FindChild("Property/flowerTips");
            txtFlowerAttrList = FindInChild<UILabel>("Property/flowerTips/txt/attrList");
            txtFlowerAttrTotal = FindInChild<UILabel>("Property/flowerTips/txt/totalAttr");
            txtFlowerCharm = FindInChild<UILabel>("Property/flowerTips/txt/curCharm");
            flowerTips.SetActive(false);

            btn_love = FindInChild<Button>("Property/love");
            loveTips = FindChild("Property/loveTips");
            txtLoverName = FindInChild<UILabel>("Property/loveTips/txt/loverName");
            txtLoveAttrTotal = FindInChild<UILabel>("Property/loveTips/txt/totalAttr");
            txtIntimate = FindInChild<UILabel>("Property/loveTips/txt/loveValue");
            txtLoveAttrList = FindInChild<UILabel>("Property/loveTips/txt/attrList");
            loveTips.SetActive(false);

			  btn_close = FindInChild<Button> ("btn_close");
				btn_close.clickDelegate += CloseView;
				ckb_shuxing = FindInChild<UIToggle> ("left/ckb_shuxing");
				ckb_wing = FindInChild<UIToggle> ("left/ckb_wing");
				Singleton<OtherPropertyView>.Instance.gameObject =FindChild("Property");
				ckb_shuxing.value = true;
				ckb_wing.SetActive(false);
				FindChild("left/ckb_sprite").SetActive(false);
				FindChild("left/ckb_soul").SetActive(false);
				FindChild("left/ckb_fame").SetActive(false);
				FindChild("GuardSpriteView").SetActive (false);
				FindChild("Wing").SetActive (false);
				FindChild("Soul").SetActive (false);
				FindChild("Fame").SetActive (false);
		}

		public void OpenView (ulong playerId)
		{
			// Asking for the local player's own id opens the normal role view instead of sending a
			// request.
			if (MeVo.instance.Id == playerId) {
				Singleton<RoleView>.Instance.OpenProView();
				return;
			}
			this.playerId = playerId;
			// Only requests data here; the view itself is opened later by UpdatePlayerInfo when it
			// is not yet open.
			Singleton<RoleControl>.Instance.RequestOtherInfo (playerId);
		}


		protected override void HandleAfterOpenView ()
		{
			// Children open after this view, because OtherEquipList reparents itself under this
			// view's transform when it opens.
			Singleton<OtherEquipList>.Instance.OpenView ();
			Singleton<OtherPropertyView>.Instance.OpenView ();
			Singleton<TeamCopyMatchView>.Instance.ShowModel(false, 0);
            btn_flower.SetActive(true);
            // onPress handlers receive true on press and false on release, so each tip is visible
            // only while its button is held.
            btn_flower.onPress = onFlowerPress;
            btn_reborn.onPress = onRebornPress;
            btn_love.onPress = onLovePress;
            // With no lover name the love button is drawn at 0.2 alpha, and it still responds to
            // presses.
            btn_love.GetComponent<UISprite>().alpha = string.IsNullOrEmpty(Singleton<RoleMode>.Instance.otherAttr[0].loveName) ? 0.2f : 1;
		}

        private void onFlowerPress(GameObject go, bool state)
        {
            flowerTips.SetActive(state);
            if (state)
            {
                showFlowerTips(Singleton<RoleMode>.Instance.otherAttr[0].charm);
            }
        }

        private void onLovePress(GameObject go, bool state)
        {
            loveTips.SetActive(state);
            if (state)
            {
                // Moves the tip onto the TopUI layer before filling it so it draws above the other
                // panels.
                NGUITools.SetLayer(loveTips, LayerMask.NameToLayer("TopUI"));
                updateLoveTips();
            }
        }

        private void updateLoveTips()
        {
            // Without a lover, intimacy stays 0 and the name line uses the localized "no lover"
            // text.
            bool hasLover = !string.IsNullOrEmpty(Singleton<RoleMode>.Instance.otherAttr[0].loveName);
            string txtName = LanguageManager.GetWord("OtherInfoView_100");
            uint curIntimate = 0;
            if (hasLover)
            {
                txtName = ColorUtils.GetColorText("[da08f3]",Singleton<RoleMode>.Instance.otherAttr[0].loveName) + LanguageManager.GetWord("OtherInfoView_200");
                curIntimate = Singleton<RoleMode>.Instance.otherAttr[0].loveIntimate;
            }
            txtLoverName.text = txtName;
            
            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysIntimateTargetVo>();
            SysIntimateTargetVo curIntimateVo = null;
            string attrText = string.Empty;
            // Each threshold row is green with its bonus when reached and grey with the required
            // intimacy otherwise. curIntimateVo keeps the last reached row in enumeration order,
            // e.g. with rows 50, 100, 200 and intimacy 120, the totals come from the 100 row.
            foreach (SysIntimateTargetVo intimateVo in dic.Values)
            {
                int[] intimateAttr = StringUtils.GetStringToInt(intimateVo.att);
                if (curIntimate >= intimateVo.intimate)
                {
                    curIntimateVo = intimateVo;
					attrText += ColorUtils.GetColorText("[279800]",string.Format(LanguageManager.GetWord("OtherInfoView_300"), VoUtils.GetRoleAttr(intimateAttr[0]), intimateAttr[1]));
                }
                else
                {
                    attrText += ColorUtils.GetColorText("[7c7c7c]", string.Format(LanguageManager.GetWord("OtherInfoView_400"), VoUtils.GetRoleAttr(intimateAttr[0]), intimateAttr[1], intimateVo.intimate));
                }
            }
            txtLoveAttrList.text = attrText;
			txtIntimate.text = string.Format(LanguageManager.GetWord("OtherInfoView_500"),ColorUtils.GetColorText("[279800]",curIntimate.ToString()));
            string attrTotalStr;
            // No reached row means no total bonus, shown with a fixed localized line; otherwise
            // the reached row's att_sum pair (attribute id, value) is shown.
            if (curIntimateVo == null)
            {
                attrTotalStr = ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("OtherInfoView_600"));
            }
            else
            {
                int[] intimateAttr = StringUtils.GetStringToInt(curIntimateVo.att_sum);
                attrTotalStr = string.Format(ColorUtils.GetColorText("[FED600]", LanguageManager.GetWord("OtherInfoView_700")), VoUtils.GetRoleAttr(intimateAttr[0]), intimateAttr[1]);
            }
            txtLoveAttrTotal.text = attrTotalStr;
        }

        private void showFlowerTips(ulong curCharm)
        {
            NGUITools.SetLayer(flowerTips, LayerMask.NameToLayer("TopUI"));
            Dictionary<uint, object> dic = BaseDataMgr.instance.GetDicByType<SysFlowerTargetVo>();
            SysFlowerTargetVo curCharmVo = null;
            string attrList = string.Empty;
            // Same rule as the love tips, compared against charm: curCharmVo ends as the last
            // reached row in enumeration order, and rows are green when reached and grey with
            // their charm requirement otherwise.
            foreach (SysFlowerTargetVo flowerVo in dic.Values)
            {
                if (curCharm >= (ulong)flowerVo.charm)
                {
                    curCharmVo = flowerVo;
                }
                int[] flowerAttr = StringUtils.GetStringToInt(flowerVo.att);
                if (curCharm >= (ulong)flowerVo.charm)
                {
					attrList += string.Format("[279800]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_100"),VoUtils.GetRoleAttr(flowerAttr[0]), flowerAttr[1]));
                }
                else
                {
                    attrList += string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_200"),VoUtils.GetRoleAttr(flowerAttr[0]), flowerAttr[1], flowerVo.charm));
                }
            }
            txtFlowerAttrList.text = attrList;
			txtFlowerCharm.text = LanguageManager.GetWord("OtherEquipList_300") + string.Format("[279800]{0}[-]",curCharm);
            string attrTotalStr;
            if (curCharmVo == null)
            {
                attrTotalStr = string.Format("[FED600]{0}[-]", LanguageManager.GetWord("OtherEquipList_400"));
            }
            else
            {
                int[] flowerAttr = StringUtils.GetStringToInt(curCharmVo.att_sum);
                attrTotalStr = string.Format("[FED600]{0}[-]", string.Format(LanguageManager.GetWord("OtherEquipList_500"),VoUtils.GetRoleAttr(flowerAttr[0]), flowerAttr[1]));
            }
            txtFlowerAttrTotal.text = attrTotalStr;
        }

		/// <summary>
		/// Children close first, then the team-copy model is shown again. Chat is closed only when
		/// the team-copy match view and chat are both open, and otherAttr is cleared last.
		/// </summary>
		protected override void HandleBeforeCloseView ()
		{
			Singleton<OtherEquipList>.Instance.CloseView ();
			Singleton<OtherPropertyView>.Instance.CloseView ();
			Singleton<TeamCopyMatchView>.Instance.ShowModel(true, 2);

			if(Singleton<TeamCopyMatchView>.Instance.IsOpened && Singleton<ChatView>.Instance.IsOpened){
				Singleton<ChatView>.Instance.CloseView();
			}
			Singleton<RoleMode>.Instance.otherAttr.Clear ();
		}

		public override void CloseView ()
		{
			base.CloseView ();
		}
		
		public override void RegisterUpdateHandler ()
		{}
		
		public override void CancelUpdateHandler ()
		{}
		
		private void UpdateEquipHandler(object sender, int code)
		{
			if(code == Singleton<RoleMode>.Instance.UPDATE_OTHER_EQUIP)
			{
				UpdateEquipInfo ();
			}
		}
		
		private void UpdatePlayerInfoHandler(object sender, int code)
		{
			if(code == Singleton<RoleMode>.Instance.UPDATE_OTHER_INFO)
			{
				UpdatePlayerInfo();
			}
		}
		
		private void UpdateEquipInfo ()
		{
			Singleton<OtherEquipList>.Instance.updatePanel ();
			
		}

		/// <summary>
		/// Opens the view when the requested data arrives while it is closed, then refreshes the
		/// property child.
		/// </summary>
		private void UpdatePlayerInfo ()
		{
			if (!IsOpened) {
				OpenView ();
			}
			
			Singleton<OtherPropertyView>.Instance.updatePanel ();
		}
		#region 转生
		private void onRebornPress(GameObject go, bool state)
		{
			rebornTips.SetActive(state);
			if (state)
			{
				showRebornTips();
			}
		}
		
		/// <summary>
		/// Shows the current reborn bonus and up to ten next steps, based on the reborn levels
		/// returned for the player's goods.
		/// </summary>
		private void showRebornTips()
		{
			NGUITools.SetLayer(rebornTips, LayerMask.NameToLayer("TopUI"));
			List<SysEquipTransTarget> listSysEquipTransTarget = BaseDataMgr.instance.GetDataListByType<SysEquipTransTarget>();

			
					
			string nextStr=string.Empty;
			uint nextLv = 0;
			int  allCount=0;
			bool isWhite = false;
			string texWhiteEnter = string.Empty;
			List<uint> listRebornlv = Singleton<game.module.Alchemy.Reborn.RebornMode>.Instance.getRebornAllLIst(Singleton<RoleMode>.Instance.otherList);
			// A current bonus exists only when exactly 8 levels come back; the lowest worn level
			// after sorting decides which table rows count. Otherwise nextLv stays 0 and the
			// fallback text is shown.
			if(listRebornlv.Count == 8)
			{
				//寻找已穿戴最下级
				listRebornlv.Sort();
				nextLv = listRebornlv[0];

				foreach(SysEquipTransTarget flowerVo in listSysEquipTransTarget)
				{
					
					if(flowerVo.id <= nextLv)
					{
						//显示本级
						texWhiteEnter=(isWhite ? "\n" : "    ");
						
						nextStr += string.Format("[279800]{0}[-]", 
						                         VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)flowerVo.att[0], flowerVo.att[1], false,true,false,"：")
						                         ,flowerVo.id)+texWhiteEnter;
						isWhite=!isWhite;
					}
				}
			}
			
			// Counts levels above nextLv, e.g. levels 3,3,4,4,4,5,5,6 give nextLv 3 and allCount
			// 6.
			foreach(uint i  in listRebornlv)
			{
				if(i > nextLv)
				{
					allCount ++;
				}
			}
			
			txtRebornProName.text= (nextStr == string.Empty)? "无加成" : nextStr;
			
			//下一转属性
			nextStr=string.Empty;
			bool lastInt   = false;
			int numberCent = 10;
			// Lists rows above nextLv in grey, stopping after ten. Only the first row carries the
			// "(allCount/8)" progress, e.g. "(6/8)" in the example above.
			foreach(SysEquipTransTarget flowerVo in listSysEquipTransTarget)
			{
				
				if (nextLv < flowerVo.id )
				{
					nextStr += string.Format("[7c7c7c]{0}[-]", string.Format(LanguageManager.GetWord("RoleView_1900"),
					                                                         VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)flowerVo.att[0], flowerVo.att[1], false,true,false,"：+")
					                                                         ,flowerVo.id, (lastInt) ? string.Empty : " (" + allCount + "/8)")) +"\n";
					numberCent --;
					lastInt = true;
					if(numberCent <= 0)
						break;
				}
				
			}
			
			txtRebornAttrList.text= nextStr;
		}
		#endregion
	}
}
