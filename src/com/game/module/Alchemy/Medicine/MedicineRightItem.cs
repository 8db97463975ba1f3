/*
 * Shows one owned medicine goods entry in the right grid. Init finds the exp and name labels and
 * attaches an ItemContainer to the icon with tips turned off. SetItemInfo writes the experience
 * text, name, goods icon and merged count from a MedicineItemInfo built by
 * MedicineView.GetMedicineItems.
 */
using UnityEngine;
using com.game.Public.Message;
using com.game.consts;
using com.net;
using Proto;
using com.game.module.test;
using Com.Game.Module.Role;
using Object = UnityEngine.Object;
using Com.Game.Module.Manager;

namespace com.game.module.Alchemy.Medicine
{
	public class MedicineRightItem
	{
		GameObject 	medicineItemGameObejct;
		UILabel 	expLabel,
					nameLabel;
		ItemContainer icon;

		MedicineItemInfo itemData;

		public GameObject gameObejct
		{
			get
			{
				return medicineItemGameObejct;
			}
		}

		public void Init(GameObject itemObject)
		{
			medicineItemGameObejct = itemObject;
			initView();
		}

		void initView()
		{
			expLabel 	= medicineItemGameObejct.transform.FindChild("exp").GetComponent<UILabel>();
			nameLabel 	= medicineItemGameObejct.transform.FindChild("name").GetComponent<UILabel>();
			icon 		= medicineItemGameObejct.transform.FindChild("icon").gameObject.AddMissingComponent<ItemContainer>().initContainer();
			icon.setTipsActive(false);
		}

		public void SetItemInfo(MedicineItemInfo info)
		{
			itemData = info;
			// exp is the per-item experience from the goods data's other field, followed by a
			// localized suffix.
			expLabel.text = itemData.exp + LanguageManager.GetWord("MedicineRightItem_100");
			nameLabel.text = itemData.name;
			icon.setGoods(itemData.goodsId, 0, true);
			// The count is the total across every bag stack of this goods id, as merged in
			// GetMedicineItems.
			icon.setItemCount((uint)itemData.count, true, false);
            icon.updateGoodsSprite();
		}

        public void Dispose() 
        {
            itemData = null;
        }
	}
}
