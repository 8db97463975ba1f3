/*
 * Shows a bag item's tips beside the tips of the item worn in the same slot of a chosen set.
 * OpenView records both inputs; HandleAfterOpenView builds the panels, docking the bag one under
 * "left" and the worn one under "right". The bag panel is the shared singleton tips view and the
 * worn panel a private instance, so teardown differs.
 */
using UnityEngine;
using Com.Game.Module.Tips;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.consts;
using PGoods = PCustomDataType.PGoods;

class EquiptTipsCompareView : BaseView<EquiptTipsCompareView> 
{
	private EquiptTipsView bagEquipTips;
	private EquiptTipsView roleEquipTips;

	private PGoods bagGoodsSource;
	private PGoods bagGoods;
	private PGoods roleGoods;

	private byte curSet;
	public EquiptTipsCompareView()
	{

	}

	public override string url
	{
		get { return "UI/Tips/EquipmentTips/EquiptTipsCompareView.assetbundle"; }
	}
	public override ViewLayer layerType
	{
		get { return ViewLayer.TopUILabyer; }
	}

	public override bool isDestroy
	{
		get { return true; }
	}

	protected override void Init()
	{
		bagEquipTips = Singleton<EquiptTipsView>.Instance;
		roleEquipTips = new EquiptTipsView();
	}

	public void OpenView(PGoods _bagGoods,byte set)
	{
		bagGoodsSource = _bagGoods;
		// Read in HandleAfterOpenView to choose which set's slot is compared.
		curSet = set;
		base.OpenView();

	}

	protected override void HandleAfterOpenView()
	{
		// The slot comes from the bag item's equipment data; something must be worn there, as
		// roleGoods is dereferenced next.
		roleGoods = Singleton<RoleMode>.Instance.getEquipByPos((uint)VoUtils.GetEquiptVo(bagGoodsSource).pos,curSet);
		// Copying lets the bag item's attributes be applied without altering the worn item.
		bagGoods = roleGoods.DeepCopy();
		GoodsConst.CopyEquipAttr(bagGoods, bagGoodsSource);
		// Callbacks are set before opening so each panel is reparented and centred once open.
		bagEquipTips.openCallBack = ()=>{
			bagEquipTips.gameObject.transform.parent = FindChild("left").transform;
			bagEquipTips.gameObject.transform.localPosition = Vector3.zero;
		};

		roleEquipTips.openCallBack = ()=>{
			roleEquipTips.gameObject.transform.parent = FindChild("right").transform;
			roleEquipTips.gameObject.transform.localPosition = Vector3.zero;
		};
		roleEquipTips.OpenViewByVo(roleGoods, EquiptTipsState.BagShowCompare, PopupRule.A_AutoRule);
		bagEquipTips.OpenViewByVo(bagGoods, EquiptTipsState.BagShowCompare, PopupRule.A_AutoRule);  
	}

	protected override void HandleBeforeCloseView()
	{
		ClearAll();
	}

	public override void Clear()
	{
		ClearAll();
		base.Clear();
	}

	private void ClearAll()
	{
		if (roleEquipTips != null)
		{
			if (roleEquipTips.IsOpened)
			{
				roleEquipTips.BaseCloseView();
			}
			// Created in Init, so destroyed here; the singleton below is only closed.
			roleEquipTips.Clear();
			roleEquipTips.Destroy();
			roleEquipTips.DestoryHelp();
			roleEquipTips = null;
		}

		if (bagEquipTips != null)
		{
			if (bagEquipTips.IsOpened)
			{
				bagEquipTips.BaseCloseView();
			} 
			bagEquipTips = null;
		}

		bagGoodsSource = null;
		bagGoods = null;
		roleGoods = null;
	}

	public void SetToLayerViewport()
	{
		NGUITools.SetLayer(gameObject,LayerMask.NameToLayer("Viewport"));
	}

}
