/*
 * Pops up the detail panel for one fetter record, adding one FetterItemView per linked trump.
 * OpenView(vo) stores the record before opening, because Init reads fetterVo to build the items.
 */
using com.game.module.test;
using Com.Game.Module.Trump;
using com.game.module.Trump;
using com.game.data;

namespace com.game.module.Trump
{
	public class FetterView : BaseView<FetterView> 
	{
		public override string url 
		{
			get {
				return "UI/Trump/FetterView.assetbundle";
			}
		}

		public override bool isDestroy 
		{
			get {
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

		SysTrumpFetter fetterVo;
		ItemAsynCreater itemList;

		protected override void Init ()
		{
			FindInChild<Button>("btn_close").onClick = e => CloseView();
			itemList = FindChild("panel/grid").AddMissingComponent<ItemAsynCreater>();
			itemList.itemTemplete = FindChild("panel/grid/item");
			
			for (int i = 0; i < fetterVo.fetter_trump.Length; i++) 
			{
				// Each item gets the shared record plus its index into fetter_trump, evolution and
				// fetter_add.
				var item = itemList.Add<FetterItemView>();
				item.SetInfo(fetterVo,i);
			}
			
			itemList.Reposition();
		}

		public void OpenView(SysTrumpFetter vo)
		{
			fetterVo = vo;
			OpenView();
		}

	}
}
