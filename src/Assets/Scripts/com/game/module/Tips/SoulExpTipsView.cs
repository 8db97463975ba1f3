/*
 * Shows a soul's coloured name and swallow experience, with its icon drawn by a SoulItemBase on
 * the window/hole node. openView loads the SysSoul row and must run before OpenView, since
 * HandleAfterOpenView reads it; clicks on the mask or the close button close the view.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Soul;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.consts;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Tips
{
	internal class SoulExpTipsView : BaseView<SoulExpTipsView>
	{
		private GameObject soulItemGo;

		private UILabel txtName;

		private UILabel txtExp;

		private Button btnClose;

		private UISprite tipsbg;

		private PCustomDataType.PSoul pSoul;

		private SysSoul sysSoul;

		public override string url
		{
			get
			{
				return "UI/Tips/SoulTips/SoulExpTipsView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		public override bool IsAdaptive
		{
			get
			{
				return true;
			}
		}

		public override ShowTweenType isShowTween
		{
			get
			{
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

		protected override void Init()
		{
			this.FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject e)
			{
				this.CloseView();
			};
            this.soulItemGo = NGUITools.FindChild(this.gameObject, "window/hole");
            this.txtName = base.FindInChild<UILabel>("window/title");
            this.txtExp = base.FindInChild<UILabel>("window/exp");
            this.btnClose = base.FindInChild<Button>("window/btn_close");
            this.tipsbg = base.FindInChild<UISprite>("window/bg/diban");
			this.btnClose.onClick = delegate(GameObject go)
			{
				this.CloseView();
			};
		}

		protected override void HandleAfterOpenView()
		{
			// The close button appears only under B_ManualRule; otherwise the mask click is the
			// way to close.
			this.btnClose.SetActive(base.popupRule == PopupRule.B_ManualRule);
			this.txtName.text = ColorUtils.GetEquipColor((int)this.sysSoul.color, this.sysSoul.name);
			this.txtExp.text = string.Format(LanguageManager.GetWord("SoulExpTipsView_100"), this.sysSoul.swallow_exp);
            // AddMissingComponent reuses the component from an earlier open, and Init is called
            // each time with the current soul.
            SoulItemBase itemBase = NGUITools.AddMissingComponent<SoulItemBase>(this.soulItemGo);
            itemBase.Init(this.soulItemGo, this.pSoul);
		}

		/// <summary>
		/// Joins formatted attribute lines with a newline only between entries: two entries give A,
		/// newline, B, with none at the end.
		/// </summary>
		private string GetAttrStr(Dictionary<PropertyConst, int> dic)
		{
			string attrText = string.Empty;
			foreach (KeyValuePair<PropertyConst, int> attr in dic)
			{
				if (!string.IsNullOrEmpty(attrText))
				{
					attrText += "\n";
				}
				attrText += VoUtils.RoleAttrFormat1((int)attr.Key, attr.Value.ToString());
			}
			return attrText;
		}

		public void openView(PCustomDataType.PSoul data, PopupRule rule, float clickX = 0f, float clickY = 0f)
		{
			this.pSoul = data;
			// soulId is cast to uint for the table lookup.
			this.sysSoul = BaseDataMgr.instance.GetDataById<SysSoul>((uint)this.pSoul.soulId);
			base.popupRule = rule;
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}

		/// <summary>
		/// Panel size comes from the window/bg/diban sprite.
		/// </summary>
		public override float GetPanelWidth()
		{
			return (float)this.tipsbg.width;
		}

		public override float GetPanelHeight()
		{
			return (float)this.tipsbg.height;
		}
	}
}
