/*
 * Lists every fetter record in a grid, one FetterShowItem per record. Init loads the records, and
 * each time the view opens HandleAfterOpenView refills the pool items by index and repositions the
 * grid.
 */
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Trump;
using com.game.module.Trump.Fetter;
using com.game.manager;
using com.game.data;

namespace com.game.module.Trump
{
	public class FetterShowView : BaseView<FetterShowView>
	{
		public override ViewLayer layerType
		{
			get 
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override bool isDestroy 
		{
			get {
				return false;
			}
		}

		public override int panelID {
			get {
				return 190;
			}
		}

		ItemAsynCreater fetterList; 
		List<SysTrumpFetter> voList;
	
		protected override void Init ()
		{
			// Read here in Init, not on each open.
			voList = BaseDataMgr.instance.GetDataListByType<SysTrumpFetter>();
			fetterList = FindChild("panel/grid").AddMissingComponent<ItemAsynCreater>();
			fetterList.itemTemplete = FindChild("panel/grid/item");

		}

		protected override void HandleAfterOpenView ()
		{
			InitGrid();
		}


		private void InitGrid()
		{
			// Item i always shows voList[i], so row order follows the data list.
			for (int i = 0; i < voList.Count; i++) 
			{
				var treeVO = voList[i];
				var item = fetterList.GetPoolItem<FetterShowItem>(i);
				item.SetInfo(treeVO);
			}

			fetterList.Reposition();
		}
	}
}
