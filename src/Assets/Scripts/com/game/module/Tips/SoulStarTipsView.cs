/*
 * Shows a soul-star item's icon, name, star count, base attribute scaled by smelt level and carve
 * rate, and smelt attributes, plus an action button whose label and visibility depend on the
 * SoulStarView window type and on where the tooltip was opened from. Callers set the origin with
 * SetItemView and the target with SetItemInfo or SetItemId before openViewByGoods. itemUseBtn
 * forwards to SoulStarView according to the origin and then closes.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module;
using Com.Game.Module.Soul;
using com.net;
using com.game.module.SoulStar;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Tips
{
	public class SoulStarTipsView : BaseView<SoulStarTipsView>
	{
		private ItemContainer goodsIcon;

		private UISprite tipsbg;

		private PCustomDataType.PGoods p;

		private UILabel itemName;

		private UILabel baseAttr;

		private UILabel attachAttr;

		private UILabel btn_lable;

		private List<UISprite> stars;

		public Button used;

		private Button btn_close;

		/// <summary>
		/// Bag item passed on when the origin is bag.
		/// </summary>
		private ItemContainer itemInfo;

		/// <summary>
		/// Origin of the tooltip; picks the button action, its label and the fixed panel position.
		/// </summary>
		private SoulStartOpenFrom next;

		/// <summary>
		/// Soul id passed on when the origin is sudoku.
		/// </summary>
		private uint soulId;

		protected override void Init()
		{
			tipsbg = FindInChild<UISprite>("spr_background");
			baseAttr = FindInChild<UILabel>("baseAttr/lab_value");
			attachAttr = FindInChild<UILabel>("attachAttr/lab_value");
			btn_lable = FindInChild<UILabel>("btn_used/label");
			used = FindInChild<Button>("btn_used");
            UnityEngine.GameObject itemgo = FindChild("item");

            this.goodsIcon = NGUITools.AddMissingComponent<ItemContainer>(itemgo);
            this.goodsIcon.initContainer();

			itemName = FindInChild<UILabel>("lab_name");
			stars = new List<UISprite>();

			// Eight star sprites, star1 to star8, kept at indices 0 to 7.
			for (int i = 1; i <= 8; i++) {
				stars.Add(FindInChild<UISprite>("refineStar/star" + i));
			}

			used.onClick = itemUseBtn;

			btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate (GameObject e) {
				this.CloseView();
			};
		}

		public override string url
		{
			get {
				return "UI/Tips/SoulStarTips/SoulStarTipsView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get {
				return ViewLayer.TopUILabyer;
			}
		}

		public override bool IsAdaptive
		{
			get {
				return true;
			}
		}

		public override ShowTweenType isShowTween
		{ 
			get {  
				return ShowTweenType.SCALE;
			}
		}

		protected override void HandleAfterOpenView()
		{
			Singleton<SoulStarMode>.Instance.DataUpdateWithParam(6);
			SysItemVo sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);

			goodsIcon.setGoods(p.goodsId);
			goodsIcon.GoodsInfo = p;
			goodsIcon.updateGoodsSprite();

			goodsIcon.clearSoulStar();
			// Only the first starSoul entry drives the effect, smelt level and carve rate, so
			// p.starSoul needs at least one entry.
			goodsIcon.setSoulEffect(p.starSoul[0].carveColor);
			int smeltLvl = p.starSoul[0].smeltLvl;

			itemName.text = Singleton<SoulStarMode>.Instance.GetSoulName(p);
			attachAttr.text = Singleton<SoulStarMode>.Instance.getSmeltPropDesc(p, "[ffffff]", "[7c7c7c]");
			int[] basicAttr = StringUtils.GetArrayStringToInt(sysItem.attr);
			// Base value times smelt level times carve rate, rounded: 50 x 3 x 1.2 = 180.
			baseAttr.text = string.Format("{0}：{1}", VoUtils.GetRoleAttr(basicAttr[0]), Mathf.RoundToInt(basicAttr[1] * smeltLvl * Singleton<SoulStarMode>.Instance.getCarveRate(p.starSoul[0].carveColor)));

			// value holds the star count: 3 shows stars 0 to 2 and hides the rest.
			for (int i = 0; i < 8; i++) {
				NGUITools.SetActive(stars [i], int.Parse(sysItem.value) > i);
			}
			// Hidden by default; a soulStar window opened from neither bag nor sudoku keeps it
			// hidden.
			used.SetActive(false);

			if(Singleton<SoulStarView>.Instance.winType == WindowType.soulStarRefine){
				used.SetActive(true);
				btn_lable.text = LanguageManager.GetWord("SoulStarTipsView_300");
			}

			// These branches need the soulStar window type, so they never override the refine
			// label set above.
			if (next == SoulStartOpenFrom.bag && Singleton<SoulStarView>.Instance.winType == WindowType.soulStar) {
				used.SetActive(true);
				btn_lable.text = LanguageManager.GetWord("SoulStarTipsView_400");
			} else if(next == SoulStartOpenFrom.sudoku && Singleton<SoulStarView>.Instance.winType == WindowType.soulStar){
				used.SetActive(true);
				btn_lable.text = LanguageManager.GetWord("SoulStarTipsView_500");
			}
		}

		public void openViewByGoods(PCustomDataType.PGoods p, float clickX = 0f, float clickY = 0f)
		{
			this.p = p;
			this.SetClickWorldPos(clickX, clickY);
			this.OpenView();
		}


		public override float GetPanelWidth()
		{
			return (float)this.tipsbg.width;
		}

		public override float GetPanelHeight()
		{
			return (float)this.tipsbg.height;
		}

		public void SetItemInfo(ItemContainer itemInfo){
			this.itemInfo = itemInfo;
		}

		public void SetItemView(SoulStartOpenFrom next){
			this.next = next;
		}

		public void SetItemId(uint soulId){
			this.soulId = soulId;
		}

		/// <summary>
		/// Dispatches by origin, then closes in every case.
		/// </summary>
		public void itemUseBtn(GameObject go){
			if (next == SoulStartOpenFrom.bag) {
				Singleton<SoulStarView>.Instance.onItemClick (itemInfo);
			} else if(next == SoulStartOpenFrom.sudoku) {
				Singleton<SoulStarView>.Instance.onSoulClick(soulId);
			}
			this.CloseView();
		}

		/// <summary>
		/// Sets a fixed local position for each origin: (100, 46) for sudoku, (50, 20) otherwise.
		/// </summary>
		public override void SelfAdaptive(){
			if(next == SoulStartOpenFrom.sudoku){
				transform.localPosition = new UnityEngine.Vector3(100f, 46f, 0);
			}else{
				transform.localPosition = new UnityEngine.Vector3(50f, 20f, 0);
			}
		}
	}
}
