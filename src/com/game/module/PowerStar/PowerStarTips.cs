/*
 * Shows a tooltip for either a power star or an order entry. Each open method records the kind,
 * loads its table row and opens the view, and HandleAfterOpenView fills icon, name, info and
 * description from that row. CloseView clears both rows.
 */
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Tips;
using UnityEngine;

namespace com.game.module.PowerStar
{
	public class PowerStarTips : BaseView<PowerStarTips>
	{
		private UISprite img_icon;

		private UILabel lab_name;

		private UILabel lab_info;

		private UILabel lab_desc;

		public SysPowerStarVo starVO;

		public SysPowerOrderVo orderVO;

		private UISprite background;

		/// <summary>
		/// Chooses between starVO and orderVO; any value other than STAR takes the order branch.
		/// </summary>
		private PowerStarTipsType type;

		public override string url
		{
			get
			{
				return "UI/Tips/PowerStarTips/PowerStarTips.assetbundle";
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

		protected override void Init()
		{
			this.img_icon = base.FindInChild<UISprite>("img_icon");
			this.lab_name = base.FindInChild<UILabel>("lab_name");
			this.lab_info = base.FindInChild<UILabel>("lab_info");
			this.lab_desc = base.FindInChild<UILabel>("lab_desc");
			this.background = base.FindInChild<UISprite>("background");
		}

		protected override void HandleAfterOpenView()
		{
			switch (this.type)
			{
			case PowerStarTipsType.STAR:
				// A null lookup leaves the labels as they were after the previous open.
				if (this.starVO != null)
				{
					this.img_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
					// Star icons come from the common atlas, named Ball_ plus the row's res value,
					// e.g. res 3 gives Ball_3.
					this.img_icon.spriteName = "Ball_" + this.starVO.res;
					this.img_icon.SetDimensions(136, 84);
					this.lab_name.text = this.starVO.name;
					this.lab_info.text = this.starVO.info;
					this.lab_desc.text = this.starVO.desc;
				}
				break;
			default:
				if (this.orderVO != null)
				{
					// Order entries always show the same icon and fixed title, with info cleared.
					this.img_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
					this.img_icon.spriteName = "610019";
					this.img_icon.SetDimensions(80, 80);
					this.lab_name.text = LanguageManager.GetWord("PowerStarTips_100");
					this.lab_info.text = string.Empty;
					this.lab_desc.text = this.orderVO.desc;
				}
				break;
			}
		}

		public void openViewByStarID(uint starId, PopupRule rule, float clickX = 0f, float clickY = 0f)
		{
			this.type = PowerStarTipsType.STAR;
			this.starVO = BaseDataMgr.instance.GetDataById<SysPowerStarVo>(starId);
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}

		public void openViewByOrderID(uint orderId, PopupRule rule, float clickX = 0f, float clickY = 0f)
		{
			this.type = PowerStarTipsType.ORDER;
			this.orderVO = BaseDataMgr.instance.GetDataById<SysPowerOrderVo>(orderId);
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}

		/// <summary>
		/// After clearing, reopening with an id that matches no row fills nothing.
		/// </summary>
		public override void CloseView()
		{
			this.starVO = null;
			this.orderVO = null;
			base.CloseView();
		}

		/// <summary>
		/// Size of the background sprite.
		/// </summary>
		public override float GetPanelWidth()
		{
			return (float)this.background.width;
		}

		public override float GetPanelHeight()
		{
			return (float)this.background.height;
		}
	}
}
