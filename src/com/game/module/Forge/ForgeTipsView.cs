/*
 * Pop-up that previews the rewards for the smelting total currently shown in ForgeView. Init wires
 * the close button and fills the reward grid once from ForgeView's SmeltValue, so the content
 * matches the total at the moment the pop-up opens.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;

namespace com.game.module.Forge
{
	public class ForgeTipsView : BaseView<ForgeTipsView> {		

	    public override string url 
	    {
			get { return "UI/Forge/ForgeTipsView.assetbundle"; }
	    }

	    public override bool isDestroy
		{
			get { return true; }
	    }

	    public override ViewLayer layerType
		{
			get { return ViewLayer.TopUILabyer; }
	    }
		
		GameObject reward;

		protected override void Init() {

			FindInChild<Button>("background/btn_close").onClick = delegate(GameObject o) {				
				CloseView();
			};

			reward = FindChild("reward");
            GetRewardItem();
        }
		
		//界面销毁
		public override void CloseView () {			
			base.CloseView ();			
		}

		// 刷新界面
        private void GetRewardItem()
        {
            List<SysSmeltVo> listSmeltData = BaseDataMgr.instance.GetDataListByType<SysSmeltVo>();
            SysSmeltVo vo = null;
            for (int i = 0; i < listSmeltData.Count; i++)
            {
                // The first table row in list order whose id is at least the current total is
                // chosen. For example, with ids 100, 200 and 300, a total of 150 picks the row
                // with id 200, and a total of 350 falls through to the last row.
                if (Singleton<ForgeView>.Instance.SmeltValue <= listSmeltData[i].id)
                {
                    vo = listSmeltData[i];
                    break;
                }
            }
            if (vo == null)
            {
                vo = listSmeltData[listSmeltData.Count - 1];
            }

            // Only the first element of each reward entry is kept, and repeated ids are dropped so
            // each item appears once.
            List<uint> ids = new List<uint>();
            for (int i = 0; i < vo.reward.Length; i++)
            {
                if (!ids.Contains(vo.reward[i][0]))
                {
                    ids.Add(vo.reward[i][0]);
                }
            }
            // There are ten fixed slots, btn_item1 to btn_item10; ids past the tenth are not
            // shown, and unused slots are hidden.
            for (int i = 0; i < 10; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(reward, "btn_item" + (i + 1))).initContainer();
                if (i < ids.Count)
                {
                    item.setGoods(ids[i], 0, true);
                    item.updateGoodsSprite();
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
	}
}
