/*
 * Drives one row of the left medicine list. Init finds the NGUI children under the row object by
 * path and hides the upgrade hint, the floating bonus label and the selection mark.
 * SetMedicineInfo fills the name, level against player level, attribute bonus, experience bar and
 * icon, or hides the row when given null. The hint lights when the bag holds goods of the row's
 * type and the medicine is below the player level. showAttrAdd floats a bonus text upward for one
 * second.
 */
using com.game.module.test;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.manager;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Alchemy.Medicine
{
	public class MedicineLeftItem
	{
		public GameObject leftItemGameObejct;
		UISprite Icon;
		UILabel labName,
				labAttr,
				labAttrAdd;
		UISprite selectIcon;
        GameObject hhhd;
        public Button btnObj;// For Guide Use

        private UIProgressBar expProgressBar;
        private UILabel lblProgressValue;

		/// <summary>
		/// Set by SetMedicineInfo and cleared by Dispose. GetType reads its type directly, so
		/// GetType needs a non-null value.
		/// </summary>
		private PMedicine medicineInfo;

		public void Init(GameObject itemObject)
		{
			leftItemGameObejct = itemObject;
			initView();
		}

		void initView()
		{
            btnObj = leftItemGameObejct.GetComponent<Button>();
			Icon = leftItemGameObejct.transform.FindChild("icon").GetComponent<UISprite>();
            hhhd = leftItemGameObejct.transform.FindChild("hhhd").gameObject;
            hhhd.SetActive(false);
			labName 	 = leftItemGameObejct.transform.FindChild("lable_name").GetComponent<UILabel>();
			labAttr 	 = leftItemGameObejct.transform.FindChild("lable_attr").GetComponent<UILabel>();
			labAttrAdd   = leftItemGameObejct.transform.FindChild("lable_attr_add").GetComponent<UILabel>();
			NGUITools.SetActive(labAttrAdd, false);
			selectIcon   = leftItemGameObejct.transform.FindChild("SelectedBackground").GetComponent<UISprite>();
			NGUITools.SetActive(selectIcon, false);

            lblProgressValue = leftItemGameObejct.transform.FindChild("progress/Label").GetComponent<UILabel>();
            expProgressBar = leftItemGameObejct.transform.FindChild("progress").GetComponent<UIProgressBar>();

			UIAtlas	atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			Icon.atlas = atlas;
		}

		public void SetMedicineInfo(PMedicine info)
		{
			medicineInfo = info;
			if (info == null)
			{
				leftItemGameObejct.SetActive(false);
				return;
			}
			leftItemGameObejct.SetActive(true);
			// The level is shown against the player level, which MedicineMode also uses as the
			// cap. A level-12 medicine on a level-30 player reads "Lv. 12/30".
			labName.text =  BaseDataMgr.instance.GetDataById<com.game.data.SysMedicineVo>(info.type).name + 
							string.Format("    Lv. {0}/{1}", info.lvl, MeVo.instance.Level);

            int attr1 = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(info.lvl, info.type, MedicineMode.MEDICINE_INDEX_ATTRID);
            ulong value = VoUtils.GetAttrValueById(com.game.vo.MeVo.instance, attr1);
            // The label uses the bonus at index 1 of this level's growth-table value for the type.
            int addAttr = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(info.lvl, info.type,MedicineMode.MEDICINE_INDEX_ATTRVALUE);

            labAttr.text = string.Format("{0} +{1}", LanguageManager.GetWord("MedicineView.MedicineAttr" + info.type), addAttr);
            int exp = Singleton<MedicineMode>.Instance.GetMedicineExp(info.lvl);
            // Zero experience gives an empty bar directly. Otherwise the bar is exp divided by the
            // level requirement, so 30 of 120 gives 0.25.
            expProgressBar.value = info.exp == 0 ? 0 : 1.0f * info.exp / exp;
            lblProgressValue.text = string.Format("{0}/{1}", info.exp, exp);
			Icon.spriteName = BaseDataMgr.instance.getMedicineVoList(medicineInfo.type).icon.ToString();
			UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			if (atlas != null)
			{
				Icon.atlas = atlas;
				// When the atlas has no sprite of that name, the icon falls back to the sprite
				// "100000".
				if (atlas == null || atlas.GetSprite(Icon.spriteName) == null)
				{
					Icon.spriteName = "100000";
				}
				Icon.MakePixelPerfect();
			}
            //检查是否可升级
            var medicines = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine, info.type);
            var items = Singleton<MedicineView>.Instance.GetMedicineItems(medicines);
            // The hint needs both conditions that CheckUpgradeMedicine tests first: at least one
            // matching goods entry, and a level below the player level.
            if (items.Count > 0 && medicineInfo.lvl < MeVo.instance.Level)
            {
                hhhd.SetActive(true);
            }
            else 
            {
                hhhd.SetActive(false);
            }
		}

		public void showAttrAdd(string addText)
		{
			// When the tween ends, the label hides and the tween rewinds, so the next bonus starts
			// from the beginning again.
			TweenPosition tp = labAttrAdd.gameObject.AddMissingComponent<TweenPosition>();
			EventDelegate.Add(tp.OnEnd, () =>
			                  {
				NGUITools.SetActive(labAttrAdd, false);
				tp.ResetToBeginning();
			}
			);

			// Refresh Label Position
			float labelPosX = labAttr.transform.localPosition.x + labAttr.width + 10;
			float labelPosY = labAttr.transform.localPosition.y;
			tp.from = new Vector3(labelPosX, labelPosY);

			tp.to = new Vector3(labelPosX, labelPosY + 40);
			tp.duration = 1;
			tp.method = UITweener.Method.EaseIn;
			labAttrAdd.transform.localPosition = tp.from;
			labAttrAdd.text = addText;
			tp.PlayForward();
			NGUITools.SetActive(labAttrAdd, true);
		}

		public byte GetType()
		{
			return medicineInfo.type;
		}

		public void SetItemSelect(byte type)
		{
			// The mark shows only when this row holds info whose type matches. Hidden rows, whose
			// info is null, never show it.
			NGUITools.SetActive(selectIcon, medicineInfo != null && type == medicineInfo.type);
		}

		public void Dispose()
		{
			medicineInfo = null;
		}

	}
}
