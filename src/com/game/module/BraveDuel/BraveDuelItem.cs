/*
 * Binds one item row of the duel view to its config. SetUseNum turns a used count into a remaining
 * count and the next price, and a click opens the shared tips popup with that remaining count.
 */
using UnityEngine;
using com.game.data;

namespace com.game.module.BraveDuel
{
	class BraveDuelItem
	{

		private UILabel labV0,labV1, labNum;
		private UISprite spIcon;
		
		private Button wc;

		private SysBraveDuelItemVo vo;
		
		private BItemTips tips;
		private int itemNum;

		public BraveDuelItem (GameObject itemObject,SysBraveDuelItemVo vo,BItemTips tips)
		{
			this.vo = vo;
			this.tips = tips;

			labV0 = itemObject.FindInChild<UILabel>("v0");
			labV1 = itemObject.FindInChild<UILabel>("v1");
			labNum = itemObject.FindInChild<UILabel>("num");
			spIcon = itemObject.FindInChild<UISprite>("icon");
			spIcon.SetItemIcon (vo.icon);
			wc = itemObject.GetComponent<Button>();
			wc.onClick = o => {
				OnClick((byte)vo.id);
			};

		}

		public void SetUseNum (uint usedCount)
		{

			// Remaining count is price entries minus uses. For example, 3 entries and 1 use give
			// 2, and price index 1 is shown below.
			itemNum = (int)(this.vo.honor.Length - usedCount);
			labNum.text = itemNum + "";
			if (usedCount >= this.vo.honor.Length) {
				labV0.text = this.vo.honor [this.vo.honor.Length - 1] + "";
				labV1.text = this.vo.diam [this.vo.diam.Length - 1] + "";
			} else {
				labV0.text = this.vo.honor [usedCount] + "";
				labV1.text = this.vo.diam [usedCount] + "";
			}
		}
		
		private void OnClick (byte id)
		{
			tips.Show (vo,itemNum);
		}



	}
}
