/*
 * Shows another player's equipment: eleven slot containers, a spinnable 3D character model, and
 * the name, level, VIP, fight power and experience labels. All data is read from the RoleMode
 * singleton: otherAttr[0] for the character, otherList for the goods, and otherEquipPos for
 * per-slot strengthening. Init builds the slot list and resets it to an empty look.
 * HandleAfterOpenView attaches the view under OtherInfoView and calls updatePanel, which fills the
 * slots and creates the model once per open. HandleBeforeCloseView disposes the model and empties
 * the slot list, so slots exist again only after Init runs GetLeftItemList.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.utils;
using com.game.vo;
using com.game.manager;
using com.game.module.test;
using com.game.module.Tips;
using com.game.Public.UICommon;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;
using PCustomDataType;
using com.game.module.RoleReborn;

namespace Com.Game.Module.Role
{
	/// <summary>
	/// Child view hosted inside OtherInfoView, which opens and closes it alongside
	/// OtherPropertyView.
	/// </summary>
	internal class OtherEquipList : BaseView<OtherEquipList>
	{
		public RoleDisplay roleModel;
		private SpinWithMouse modelSpin;
		private GameObject roleBackground;
		private UILabel lab_rname;
		private UILabel zhanLi;
		private UILabel lab_jy;
		private UISlider sld_jy;
		/// <summary>
		/// Slot containers in the order of the children "Background/left/1" to "11", so list index
		/// equals child name minus one.
		/// </summary>
		private List<ItemContainer> equipList = new List<ItemContainer>();
		private UILabel labVip;
		private Button btn_vip;
		
		public OtherEquipList ()
		{
			
		}
		
		public override string url {
			get {
				return "UI/Role/EquipList.assetbundle";
			}
		}

		public override ViewLayer layerType {
			get{ return ViewLayer.NoneLayer;}
		}

		public override ViewType viewType {
			get{return ViewType.NormalView;}
		}
		
		public override bool isDestroy {
			get { return true; }
		}

		protected override void Init ()
		{
			// The slot list is recreated here so each Init starts from an empty list before
			// GetLeftItemList fills it.
			equipList = new List<ItemContainer> ();
			zhanLi = FindInChild<UILabel> ("Background/zl");			
		    lab_rname=FindInChild<UILabel>("Background/rname");
            roleBackground = FindChild("rolebackground");
            sld_jy = FindInChild<UISlider>("Background/sld_jy");
			lab_jy=FindInChild<UILabel>("Background/sld_jy/label");
			btn_vip=FindInChild<Button>("Background/btn_vip");
            labVip = FindInChild<UILabel>("Background/btn_vip/label");
			modelSpin =NGUITools.FindInChild<SpinWithMouse>(roleBackground,"rolebackgroundl");
			// Slots are built and reset before any data is shown; updatePanel only overwrites
			// slots that have goods.
			GetLeftItemList ();
			// In TW_CHECK function mode the VIP button is hidden, and its label is still written
			// later by ShowText.
			if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK){
				btn_vip.SetActive(false);
			}
		}

		protected override void HandleAfterOpenView ()
		{
			// Reparenting requires the OtherInfoView instance to exist, which holds because
			// OtherInfoView opens this view from its own HandleAfterOpenView.
			transform.parent = Singleton<OtherInfoView>.Instance.transform;
            // Places the panel at (-155, 32) inside the parent and keeps the existing z so the
            // draw order along depth is unchanged.
            transform.localPosition=new Vector3(-155f, 32f, transform.localPosition.z);
            gameObject.GetComponent<UIPanel>().depth = 30000;
			transform.localScale=Vector3.one;
			updatePanel ();			
		}

		protected override void HandleBeforeCloseView ()
		{
			if (roleModel != null)
			{
				// The model is disposed on every close so the next updatePanel builds a fresh one
				// for whichever player is shown then.
				roleModel.Dispose ();
				roleModel = null;
			}
			equipList.Clear ();
			currentSelectedItem = null;
		}

		public void updatePanel ()
		{
			// Does nothing while closed or before player data exists; all steps below read
			// otherAttr[0], so that list must hold at least one entry.
			if (IsOpened == false) return;
			if(Singleton<RoleMode>.Instance.otherAttr == null) return;
			// Passing null turns off every slot highlight left over from an earlier selection.
			SetSelectItem (null);
			ShowText ();
			UpdateEquipInfo ();
			roleBackground.SetActive (true);
			// The model is created only when none exists, so refreshes while open keep the current
			// model and its rotation.
			if (roleModel == null)
			{
				roleModel = new RoleDisplay ();
                PRoleAttr roleAttr=Singleton<RoleMode>.Instance.otherAttr[0];
				// The model loads asynchronously; LoadRoleCallBack finishes the setup once the
				// object is ready.
				roleModel.CreateRole (roleAttr.job, roleAttr.weapon, (byte)roleAttr.weaponStar, roleAttr.fashion, (byte)roleAttr.fashionStar ,roleAttr.wing,roleAttr.wingAwakeLevel,LoadRoleCallBack,1);
			}


		}
		

		public override void RegisterUpdateHandler ()
		{
		}

		public override void CancelUpdateHandler ()
		{
		}

		private void UpdateInfoHander (object sender, int code)
		{

		}

        public void ShowText()
        {
			labVip.text=Singleton<RoleMode>.Instance.otherAttr [0].vip.ToString();
            zhanLi.text = Singleton<RoleMode>.Instance.otherAttr[0].attr.fightPoint.ToString();
            lab_rname.text = Singleton<com.game.module.RoleReborn.RoleRebornMode>.Instance.GetRebornAndLv((int)Singleton<RoleMode>.Instance.otherAttr[0].level) + " " + Singleton<RoleMode>.Instance.otherAttr[0].name;
			// Float division makes the slider a 0-to-1 fraction, e.g. exp 250 and expFull 1000
			// give 0.25, and the label below shows "250/1000".
			sld_jy.value =(float) Singleton<RoleMode>.Instance.otherAttr [0].exp/(float)Singleton<RoleMode>.Instance.otherAttr [0].expFull;
			lab_jy.text = Singleton<RoleMode>.Instance.otherAttr [0].exp + "/"+Singleton<RoleMode>.Instance.otherAttr [0].expFull;
        }

		public void LoadRoleCallBack (GameObject go)
		{
			// The spin control turns the first child of the model root, not the root itself.
			modelSpin.target = (Transform)roleModel.GoBase.transform.GetChild (0);
			modelSpin.speed = 3f;
			SetModelPosition ();
		}
		
		public void SetModelPosition ()
		{
			if (roleModel != null && roleModel.GoBase != null)
			{
				roleModel.GoBase.transform.parent = roleBackground.transform;
				NGUITools.SetActive (roleModel.GoBase, true);
				// Offsets the model inside the background and turns it half a circle about the
				// vertical axis.
				roleModel.GoBase.transform.localPosition = new Vector3 (-5, -104, 0);	
				roleModel.GoBase.transform.localRotation = Quaternion.AngleAxis (180, Vector3.up);
				roleModel.GoCloth.GetComponent<ActionMgr> ().CheckIsShowCityState (100, 1, true,0);
				// Turning off the cloth collider keeps the model from taking clicks inside this
				// panel.
				roleModel.GoCloth.GetComponent<BoxCollider> ().enabled = false;
			}
		}

		public override void CloseView ()
		{
			base.CloseView ();
		}

		/// <summary>
		/// Resets each slot to an empty, disabled look, labels it with its position name by
		/// zero-based index, and hides the "jiantou" sprite when present.
		/// </summary>
		private void InitDefalutEquipItem ()
		{
			int i = 0;
			foreach (ItemContainer itemT in equipList) 
			{
				Singleton<ItemManager>.Instance.InitItem (itemT,Singleton<ItemManager>.Instance.EMPTY_ICON,ItemType.Equip);
				itemT.FindInChild<UILabel> ("pos").text = GoodsConst.GetEquipIndexName (i);
				UILabel stren = itemT.FindInChild<UILabel> ("stren");
				stren.text = string.Empty;
				itemT.FindInChild<UISprite>("icon").alpha = 0;
				itemT.FindInChild<UISprite>("pzk").alpha = 0;
				itemT.isEnabled = false;
				itemT.background.color=Color.white;
				itemT.setTipsActive(false);
				itemT.setGoods(0, 0, true);
				i++;
				UISprite jiantou = NGUITools.FindInChild<UISprite>(itemT.gameObject, "jiantou");
				if (jiantou != null) {
					NGUITools.SetActive (jiantou, false);
				}
			}
		}

		private void GetLeftItemList ()
		{
			equipList.Clear ();
			// Loop runs for 1 through 11 inclusive, giving eleven slots matched to child names "1"
			// to "11".
			for (int i = 1; i <= 11; ++i) {
				ItemContainer item = FindChild("Background/left/" + i).AddMissingComponent<ItemContainer> ().initContainer();
				// Every slot shares onEquipClicked, which finds the clicked slot from the
				// GameObject it receives.
				item.onClick = onEquipClicked;
				item.highLight = FindInChild<UISprite>("Background/left/" + i + "/hightlight");
				equipList.Add(item);
			}
			InitDefalutEquipItem();
		}
		public ItemContainer GetFirstEquip ()
		{
			if (equipList != null && equipList.Count > 0) {
				return equipList [0];
			} else {
				return null;
			}
		}

		/// <summary>
		/// pos is one-based, so pos 11 returns equipList[10]; a pos larger than the slot count
		/// returns null.
		/// </summary>
		public ItemContainer GetEquipByPos(int pos)
		{
			if(equipList.Count < pos)
				return null;

			return equipList [pos - 1];
		}

		public ItemContainer currentSelectedItem;

		/// <summary>
		/// Medal goods open the medal tips and return early without highlighting; other goods open
		/// equipment tips, and only type 1 equipment gets the highlight.
		/// </summary>
		private void onEquipClicked (GameObject go)
		{
			currentSelectedItem = go.GetComponent<ItemContainer> ();
            if (GoodsConst.IsMedal(currentSelectedItem.GoodsId))
            {
                Singleton<MedalTips>.Instance.openViewByID(currentSelectedItem.GoodsId, default(PopupRule), go.transform.position.x, go.transform.position.y, true);
				return;
            }

			handleEquipClicked (currentSelectedItem);
			ItemContainer container = go.GetComponent<ItemContainer>();
			if (container.EquipVo.type == 1)	//普通装备
			{
                SetSelectItem(currentSelectedItem);
			}
		}

		public void SetSelectItem (ItemContainer selectItem)
		{
			foreach (ItemContainer item in equipList) 
			{
				if (item == selectItem)
				{
					NGUITools.SetActive(item.highLight, true);
				}
				else
				{
					NGUITools.SetActive(item.highLight, false);
				}
			}
		}

		/// <summary>
		/// Takes the first goods entry whose goodsId matches the slot; if none matches, no tips
		/// open. The slot record found by pos may be null and is passed on as is.
		/// </summary>
		private void handleEquipClicked (ItemContainer item)
		{		
			PGoods pg=null;
			for(int i=0;i<Singleton<RoleMode>.Instance.otherList.Count;i++){
				if(Singleton<RoleMode>.Instance.otherList[i].goodsId==item.GoodsId){
					pg=Singleton<RoleMode>.Instance.otherList[i];
					break;
				}
			}
			if(pg!=null){
				PEquipPos equipPos=Singleton<RoleMode>.Instance.otherEquipPos.Find(p=> p.pos == pg.pos);
				Singleton<EquiptTipsView>.Instance.OpenViewByVo(pg,EquiptTipsState.NoBtns,PopupRule.A_AutoRule, (item.gameObject), Singleton<RoleMode>.Instance.otherAttr[0].id, false,equipPos);
			}
		}

		/// <summary>
		/// Adds the fightPoint of each good's first equip record, counting only goods whose equip
		/// config position is below 10.
		/// </summary>
		public double getEquipmentsTotalPower ()
		{
			double totalFightValue = 0;
			List<PGoods> equips = Singleton<RoleMode>.Instance.otherList;
			foreach (var eqp in equips) {
				if (BaseDataMgr.instance.getEquipVo (eqp.goodsId).pos < 10)
					totalFightValue += eqp.equip[0].fightPoint;
			}
			return totalFightValue;
		}


		/// <summary>
		/// Each good goes to the slot given by EquipVoPos2Index of its config position. Goods
		/// without config are skipped, and slots not written here keep the empty look from Init.
		/// </summary>
		private void UpdateEquipInfo ()
		{
			List<PGoods> equipments = Singleton<RoleMode>.Instance.otherList;
			List<PEquipPos> equipPos = Singleton<RoleMode>.Instance.otherEquipPos;
			foreach (PGoods pGood in equipments) {
				SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo> (pGood.goodsId);
				if (vo == null)
					continue;
				PEquipPos pos = equipPos.Find(p=> p.pos == pGood.pos);
				ItemContainer eqi = equipList [GoodsConst.EquipVoPos2Index (vo.pos)];
				eqi.setTipsActive(false);
				eqi.setGoods (pGood.goodsId, pGood.id, true);
                eqi.setEquipEffect(pos);
				eqi.FindInChild<UILabel> ("pos").text = string.Empty;
				Singleton<ItemManager>.Instance.InitItem(eqi,pGood.goodsId,ItemType.Equip);
				UILabel stren = eqi.FindInChild<UILabel> ("stren");
				// Shows "+N" only for a positive strengthening level, e.g. stren 5 gives "+5"; no
				// slot record or level 0 leaves the label blank.
				stren.text = (pos != null && pos.stren > 0) ? "+" + pos.stren : string.Empty;
				eqi.FindInChild<UISprite>("icon").alpha = 1;
                eqi.FindInChild<UISprite>("pzk").alpha = 1;
				eqi.FindInChild<UISprite>("icon").MakePixelPerfect();
                eqi.FindInChild<UISprite>("pzk").MakePixelPerfect();
				eqi.isEnabled = true;
				eqi.setMaskColor(Color.white);
				eqi.FindInChild<UISprite> (ItemContainer.IC_COLOR_BORDER).spriteName = UIUtils.getItemFrameNameByColor (vo.color);
			}
			// The medal slot is the index mapped from position 99. It is filled only when that
			// index is valid and in range and the player has a nonzero medal id.
			int i = GoodsConst.EquipVoPos2Index(99);
			if (equipList.Count > i && i != -1 && Singleton<RoleMode>.Instance.otherAttr[0].medal > 0)
			{
				ItemContainer itemc = equipList[i];
				itemc.FindInChild<UISprite>("icon").alpha = 1;
                itemc.FindInChild<UISprite>("pzk").alpha = 1;
				itemc.setTipsActive(false);
				itemc.setGoods(Singleton<RoleMode>.Instance.otherAttr[0].medal, 0, true);
				itemc.updateGoodsSprite();
				itemc.FindInChild<UILabel>("pos").text = string.Empty;
				itemc.isEnabled = true;
			}
		}
		
	}
}
