using UnityEngine;
using com.game.data;
using com.game.module.test;

namespace com.game.module.BraveDuel
{
	/// <summary>
	/// Shared detail popup for duel items; it starts hidden and each Show rewires the use button
	/// for the item shown.
	/// </summary>
	class BItemTips
	{
		private GameObject gameObject;
		
		private UILabel labV0,labV1, labNum,labDesc,labName;
		private UISprite spIcon;
		
		private Button wc;
		
		public BItemTips (UnityEngine.GameObject obj)
		{
			this.gameObject = obj;
			obj.SetActive (false);
			Button btn = obj.FindInChild <Button>("btn_close");
			btn.onClick = o => {
				obj.SetActive (false);
			};

			labV0 = obj.FindInChild<UILabel>("need/v0");
			labV1 = obj.FindInChild<UILabel>("need/v1");
			labNum = obj.FindInChild<UILabel>("item/num");
			labDesc = obj.FindInChild<UILabel>("desc");
			labName = obj.FindInChild<UILabel>("name");
			spIcon = obj.FindInChild<UISprite>("item/icon");

			wc = obj.FindInChild<Button>("btn_use");
		}

		public void Show (SysBraveDuelItemVo vo,int num)
		{
			labDesc.text = vo.use;
			spIcon.SetItemIcon (vo.icon);
			labNum.text = num + "";
			labName.text = vo.name;
			// With num remaining the price index is length minus num: 5 prices and 3 left shows
			// honor[2], the same price the slot shows.
			if (num <= 0) {
				labV0.text = vo.honor [vo.honor.Length - 1] + "";
				labV1.text = vo.diam [vo.diam.Length - 1] + "";
			} else {
				labV0.text = vo.honor [vo.honor.Length - num] + "";
				labV1.text = vo.diam [vo.diam.Length - num] + "";
			}
			
			// The use button is greyed when nothing remains; the handler is replaced each time so
			// it uses the current item.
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
