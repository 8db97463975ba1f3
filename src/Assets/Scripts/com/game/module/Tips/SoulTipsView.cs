/*
 * Shows a popup describing one soul: its colored name, fight value, attribute bonuses at the
 * current and next level, and experience toward the next level. A caller passes soul data to
 * openView, which looks up the matching config row and opens the view. HandleAfterOpenView then
 * fills every label from those two fields. Init only caches widgets and wires closing to the
 * background mask and the close button, which is shown only under the manual popup rule.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.module.Tips;
using com.game.utils;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Soul;

namespace Assets.Scripts.com.game.module.Tips{
class SoulTipsView : BaseView<SoulTipsView>{

		public override string url {
			get {
				return "UI/Tips/SoulTips/SoulTipsView.assetbundle";
			}
		}

		public override ViewLayer layerType {
			get {
				return ViewLayer.TopUILabyer;
			}
		}

		public override bool IsAdaptive {
			get {
				return true;
			}
		}
		
		public override ShowTweenType isShowTween {
			get {
				return ShowTweenType.ALPHA;
			}
		}
		
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

        private GameObject soulItemGo;			//技能外观图标
		private UILabel txtName;		//技能名
		private UILabel txtFightPoint;	//战力
		private UILabel txtAttr1;		//当前技能加成属性
		private UILabel txtAttr2;		//下一级技能加成属性
		private UILabel txtExp;			//升级属性
		private Button btnClose;		//关闭按钮
		private UISprite tipsbg;			//背景图
        private PCustomDataType.PSoul pSoul;       //元神数据结构
        private SysSoul sysSoul;         //元神配置表数据

		protected override void Init () {
			FindInChild<UIWidgetContainer>("mask").onClick = (GameObject e)=>{
				CloseView();
			};
            soulItemGo = NGUITools.FindChild(gameObject, "window/hole");
			txtName = FindInChild<UILabel>("window/title");
			txtFightPoint = FindInChild<UILabel>("window/fight");
			txtAttr1 = FindInChild<UILabel>("window/cur/desc");
			txtAttr2 = FindInChild<UILabel>("window/next/desc");
			txtExp = FindInChild<UILabel>("window/exp");
        	btnClose = FindInChild<Button>("window/btn_close");
            tipsbg = FindInChild<UISprite>("window/bg/diban");
            btnClose.onClick = (GameObject go) =>
            {
                CloseView();
            };
		}

		protected override void HandleAfterOpenView () {
			// Under any rule other than B_ManualRule the button is hidden, and a click on the mask
			// still closes the view.
			btnClose.SetActive(popupRule == PopupRule.B_ManualRule);
            txtName.text = ColorUtils.GetEquipColor((int)sysSoul.color, sysSoul.name);
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            int pre = 0;
            // Fills dic with the current level's attributes and sets pre, which GetAttrStr uses to
            // choose percent or plain formatting; the same dic also feeds the fight value on the
            // next line.
            SoulMode.Instance.GetSoulAttrDic(sysSoul, pSoul.lvl, ref dic, ref pre);
            txtFightPoint.text = LanguageManager.GetWord("SoulTipsView_100") + GoodsConst.CalcFightPoint(dic, VoUtils.getAttType((int)MeVo.instance.job), MeVo.instance.Level).ToString();
            txtAttr1.text = GetAttrStr(dic, pre);
            // The dictionary is reused for the next level, so it is emptied first to keep
            // current-level entries out of the second text.
            dic.Clear();
            // Next-level bonuses appear only while the grow row is long enough. With a Length of
            // 10 the test is 9 > lvl + 1, so levels 0 to 7 show the next level, and level 8 and
            // above show the SoulTipsView_200 text instead.
            if (sysSoul.grow[0][0].Length - 1 > pSoul.lvl + 1)
            {
                int pre2 = 0;
                SoulMode.Instance.GetSoulAttrDic(sysSoul, pSoul.lvl + 1, ref dic, ref pre2);
                txtAttr2.text = GetAttrStr(dic, pre2);
            }
            else {
                txtAttr2.text = LanguageManager.GetWord("SoulTipsView_200");
            }
            // Experience needed is looked up by the soul's color and current level, and the label
            // shows the experience held against it.
            SysSoulExp exp = BaseDataMgr.instance.GetSoulExpVo(sysSoul.color, pSoul.lvl);

            txtExp.text = string.Format(LanguageManager.GetWord("SoulTipsView_300"), pSoul.exp, exp.exp);
            // AddMissingComponent reuses the icon component on a later opening instead of adding a
            // second one.
            SoulItemBase soulItem = NGUITools.AddMissingComponent<SoulItemBase>(soulItemGo);
            soulItem.Init(soulItemGo, pSoul);
        }

        /// <summary>
        /// Joins one formatted line per attribute, with a newline between entries and none at the
        /// end; an empty dictionary gives an empty string.
        /// </summary>
        string GetAttrStr(Dictionary<PropertyConst, int> dic, int pre)
        {
            string attrText = string.Empty;
            foreach (KeyValuePair<PropertyConst, int> kvp in dic)
            {
                if (!string.IsNullOrEmpty(attrText))
                    attrText += "\n";
                string value = string.Empty;
                // When pre is 1 or 2 the value is divided by 100 and shown as a percent, so 1250
                // becomes "12.5%" and 300 becomes "3%"; other pre values print the integer as is.
                if (pre == 1 || pre == 2)
                {
                    value = (kvp.Value / 100f).ToString("0.##") + "%";
                }
                else
                {
                    value = kvp.Value.ToString();
                }
                attrText += VoUtils.RoleAttrFormat1((int)kvp.Key, value);
            }
            return attrText;
        }
        /// <summary>
        /// Stores the soul and its config row before OpenView so the data is in place when the view
        /// fills itself; the click position is passed on for placing the popup.
        /// </summary>
        public void openView(PCustomDataType.PSoul data, PopupRule rule,float clickX = 0,float clickY = 0)
        {
            pSoul = data;
            sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>(pSoul.soulId);
            this.popupRule = rule;
            SetClickWorldPos(clickX,clickY);
            OpenView();
        }

		/// <summary>
		/// Panel size is taken from the background sprite, so the popup's reported width and height
		/// follow that sprite.
		/// </summary>
		public override float GetPanelWidth() {
			return ((UIWidget)tipsbg).width;
		}
		
		public override float GetPanelHeight() {
			return ((UIWidget)tipsbg).height;
		}
	}
};
