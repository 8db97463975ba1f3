/*
 * Shows a detail popup for one duel item and lets the player use it. Show fills the labels from
 * the item's config and remaining count, and the use button calls BraveDuelMode.UseItem with the
 * item id and then hides the popup. One instance is shared by every item row, so each Show rebinds
 * the use button to the item shown last.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;

namespace com.game.module.BraveDuel
{
	class BItemTips
	{
		private GameObject gameObject;
		
		private UILabel labV0,labV1, labNum,labDesc,labName;
		private UISprite spIcon;
		
		private Button wc;
		
		public BItemTips (UnityEngine.GameObject tipsObject)
		{
			this.gameObject = tipsObject;
			tipsObject.SetActive (false);
			Button btn = tipsObject.FindInChild <Button>("btn_close");
			btn.onClick = o => {
				tipsObject.SetActive (false);
			};

			labV0 = tipsObject.FindInChild<UILabel>("need/v0");
			labV1 = tipsObject.FindInChild<UILabel>("need/v1");
			labNum = tipsObject.FindInChild<UILabel>("item/num");
			labDesc = tipsObject.FindInChild<UILabel>("desc");
			labName = tipsObject.FindInChild<UILabel>("name");
			spIcon = tipsObject.FindInChild<UISprite>("item/icon");

			wc = tipsObject.FindInChild<Button>("btn_use");
		}

		public void Show (SysBraveDuelItemVo vo,int num)
		{
			labDesc.text = vo.use;
			spIcon.SetItemIcon (vo.icon);
			labNum.text = num + "";
			labName.text = vo.name;
			// Prices are read from the end of the arrays by remaining count, which matches the
			// price on the item row. With 3 entries and num 2, index 1 is shown; with none left,
			// the last price is shown and the use button is disabled.
			if (num <= 0) {
				labV0.text = vo.honor [vo.honor.Length - 1] + "";
				labV1.text = vo.diam [vo.diam.Length - 1] + "";
			} else {
				labV0.text = vo.honor [vo.honor.Length - num] + "";
				labV1.text = vo.diam [vo.diam.Length - num] + "";
			}
			
			wc.isEnabled = num > 0;
			wc.onClick = o => {
				OnClick ((byte)vo.id);
			};
			gameObject.SetActive (true);
		}

		private void OnClick (byte id)
		{
			Singleton<BraveDuelMode>.Instance.UseItem (id, true);
			gameObject.SetActive (false);
		}



	}
}
