/*
 * Medicine window with a left column of MedicineLeftItem rows, one per medicine, and a right grid
 * of MedicineRightItem cells for the selected type's goods. UpdateAll rebuilds the rows when the
 * view opens and when MedicineMode or GoodsMode raise their update codes. Selecting a row sets
 * selectType and refills the right grid through SetAbsorbItemInfo. The absorb button sends the
 * one-key upgrade and opens WaitingView, which MedicineControl closes on reply. If the selected
 * type has no goods, it opens the goods guide instead. Guide helpers sort rows by height and
 * scroll toward a requested type.
 */
using Com.Game.Module.Role;
using com.game.module.test;
using Com.Game.Utils;
using System.Collections.Generic;
using UnityEngine;
using System;
using com.game.cmd;
using com.game.consts;
using com.game.manager;
using com.game.vo;
using com.game.data;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Object = UnityEngine.Object;

namespace com.game.module.Alchemy.Medicine
{
	public class MedicineView : BaseView<MedicineView>
	{
		private List<MedicineLeftItem> medicineList;          // 左侧界面itemlist
        /// <summary>
        /// A value of 0 means no choice yet. UpdateAll then takes the first medicine's type.
        /// </summary>
        private byte selectType;// 选择升级的丹药type

        #region page container vars
        public Button btn_absorb;                // 吸收
        public Button btn_purify;                // 丹药提纯
        public UILabel lab_absorb;
        private UILabel lab_noneTip;
        private UILabel lab_fightValue;
        private GameObject medicineItemLeft;         // 左侧item prefab
        private UIGrid medicineItemGridLeft;
        private UIScrollView medicineItemScrollView;
        List<MedicineItemInfo> medicineItems;    //出现的物品的list
        private GameObject medicineItem;             // 右侧item prefab
        private List<MedicineRightItem> itemList;
        private UIGrid medicineItemGrid;
        #endregion

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

        protected override void Init()
        {
            // The practice window is destroyed on close, so the rows of an earlier opening go.
            medicineList = null;
            itemList = null;
            //左侧
            medicineItemLeft = FindChild("left/content/grid/icon1");
            medicineItemLeft.SetActive(false);
            medicineItemScrollView = FindInChild<UIScrollView>("left/content");
            medicineItemGridLeft = FindInChild<UIGrid>("left/content/grid");
            // Each grid reposition also resets the scroll view's position.
            medicineItemGridLeft.onReposition +=medicineItemScrollView.ResetPosition;
            btn_absorb       = FindInChild<Button>("right/btn_absorb");
            lab_absorb       = FindInChild<UILabel>("right/btn_absorb/label");
            btn_purify       = FindInChild<Button>("right/btn_purify");
            lab_noneTip      = FindInChild<UILabel>("right/noneTip");
            lab_fightValue   = FindInChild<UILabel>("right/txt1");

            btn_absorb.onClick = AbsorbOnClick;
            btn_purify.onClick = OnPurify;
            // The purify button is shown only when GameConfig reports that function as open.
            btn_purify.SetActive(GameConfig.isFuncOpen(243));
            //右侧
            medicineItem = NGUITools.FindChild(gameObject, "right/content/grid/item1");
            medicineItem.SetActive(false);

            UIScrollView rscrollView = FindInChild<UIScrollView>("right/content");
            medicineItemGrid = FindInChild<UIGrid>("right/content/grid");
            medicineItemGrid.onReposition += rscrollView.ResetPosition;
        }

        void OnPurify(GameObject go) 
        {
            // The purify window opens for the currently selected type.
            Singleton<com.game.module.MedicinePurify.MedicinePurifyView>.Instance.OpenView(selectType);
        }

		public override void RegisterUpdateHandler()
		{
			Singleton<MedicineMode>.Instance.dataUpdated += UpdateMedicineInfoHander;
			Singleton<GoodsMode>.Instance.dataUpdated += UpdateMedicineInfoHander;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<MedicineMode>.Instance.dataUpdated -= UpdateMedicineInfoHander;
			Singleton<GoodsMode>.Instance.dataUpdated -= UpdateMedicineInfoHander;
		}

		private void UpdateMedicineInfoHander(object sender, int code)
		{
			// Only UPDATE_GOODS from GoodsMode, and the list or upgrade codes from MedicineMode,
			// trigger a refresh. Each of these triggers the full UpdateAll.
			if (sender == Singleton<GoodsMode>.Instance)
			{
				if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
				{
					UpdateAll();
				}
			}
			else if (sender == Singleton<MedicineMode>.Instance)
			{
				if (code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE_LIST)
				{
					UpdateAll();
				}
				if (code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE)
				{
					UpdateAll();
				}
			}
		}


        #region public 

        // 设置左侧选中项
        public void setSelectedType(byte selectType)
        {
            this.selectType = selectType;
        }
        #endregion

        #region private

        private void AddItemLeft() 
        {
            MedicineLeftItem item = new MedicineLeftItem();
            // Each row is a clone of the hidden template under the left grid, and its click goes
            // to LeftItemOnClick.
            GameObject itemObject = NGUITools.AddChild(medicineItemGridLeft.gameObject, medicineItemLeft.gameObject);
            Button btn = itemObject.GetComponent<Button>();
            btn.onClick = LeftItemOnClick;
            item.Init(itemObject);
            medicineList.Add(item);
        }

        private void UpdateAll()
        {
            UpdateFightPoint();
            var infos = Singleton<MedicineMode>.Instance.medicineInfos;
            // Rows are created on first refresh, one per medicine, and afterwards only added.
            // SetMedicineInfo(null) hides surplus rows. infos must be non-null, so the list reply
            // must already have arrived.
            if (medicineList == null)
            {
                medicineList = new List<MedicineLeftItem>(infos.Count);
                for (byte i = 0; i < infos.Count; i++)
                {
                    AddItemLeft();
                }
            }
            var len = medicineList.Count;
            if (len < infos.Count)
            {
                // Only the shortfall is added: 3 rows and 5 medicines add 2.
                for (byte i = 0; i < infos.Count - len; i ++)
                {
                    AddItemLeft();
                }
            }
            int j = 0;
            foreach (var item in medicineList)
            { 
                item.SetMedicineInfo(j < infos.Count ? infos[j] : null);
                j ++;
            }
            if (infos.Count > 0)
            {
                if (selectType == 0) 
                {
                    selectType = infos[0].type;
                }
                SetLeftSelectItem();
            }
            medicineItemGridLeft.Reposition();
            // A pending updateCallback runs after this refresh and is then cleared, so it fires
            // for one refresh only.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        private void UpdateOne()
        {
            UpdateFightPoint();
            // Compares the saved oldMedicine with the current entry of the same type and floats
            // the bonus difference on its row. A bonus of 40 at the old level and 55 at the new
            // shows "+15".
            var medicine = Singleton<MedicineMode>.Instance.oldMedicine;
            var medicinenew = Singleton<MedicineMode>.Instance.GetMedicineByType(medicine.type);
            byte type = medicine.type;

            int oldValue = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(medicine.lvl, type, MedicineMode.MEDICINE_INDEX_ATTRID);

            int addAttr = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(medicine.lvl, type, MedicineMode.MEDICINE_INDEX_ATTRVALUE);
            int addAttr2 = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(medicinenew.lvl, type, MedicineMode.MEDICINE_INDEX_ATTRVALUE);
            MedicineLeftItem tempItem = null;
            int j = 0;
            for(; j < medicineList.Count; j ++)
            {
                // Index j is reused for medicineInfos. This relies on UpdateAll filling row j from
                // infos[j], so rows and infos share order.
                if (medicineList[j].GetType() == type)
                {
                    tempItem = medicineList[j];
                    break;
                }
            }

            if (tempItem != null)
            {
                tempItem.SetMedicineInfo(Singleton<MedicineMode>.Instance.medicineInfos[j]);
                if (addAttr2 - addAttr > 0)
                {
                    tempItem.showAttrAdd("+" + (addAttr2 - addAttr));
                }
            }
            SetAbsorbItemInfo();
        }

        // 更新战力值
        private void UpdateFightPoint()
        {
            lab_fightValue.text = LanguageManager.GetWord("MedicineView_100") + Singleton<MedicineMode>.Instance.totalFightValue;
        }


        // 吸收
        public void AbsorbOnClick(GameObject go)
        {
            // The click does nothing until a type is selected. With no goods of that type, the
            // guide window opens instead of sending a request.
            if (selectType > 0)
            {
                if (medicineItems.Count == 0)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)GoodsMode.GoodsType.Medicine);
                    return;
                }
                UpgradeMedicine();
            }
        }

        public void UpgradeMedicine()
        {
            Singleton<MedicineControl>.Instance.medicineOnekeyUpgrade();
            // The waiting view opens with the absorb button passed to it. MedicineControl closes
            // it when either upgrade reply arrives.
            Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btn_absorb });
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateAll();
        }

        // 设置左侧选项
        private void SetLeftSelectItem()
        {
            foreach (var item in medicineList)
            { 
                item.SetItemSelect(selectType);
            }
            SetAbsorbItemInfo();
        }

        /// <summary>
        /// Finds the row whose object was clicked. If none matches, selectType stays as it was.
        /// </summary>
        private void LeftItemOnClick(GameObject go)
        {
            foreach (var item in medicineList)
            {
                if (item.leftItemGameObejct == go)
                {
                    selectType = item.GetType();
                    break;
                }
            }
            SetLeftSelectItem();
        }

        private void SetAbsorbItemInfo()
        {
            GameObject itemObject;
            // medicineItems is rebuilt here and later read by AbsorbOnClick, so the click test
            // uses the goods of the last displayed selection.
            var medicines = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine, selectType);
            //右下  已经拥有的丹药
            medicineItems = GetMedicineItems(medicines);

            // The button text switches between absorb and buy depending on whether the selected
            // type has goods.
            if (medicineItems.Count > 0)
            {
                NGUITools.SetActive(lab_noneTip, false);
                lab_absorb.text = LanguageManager.GetWord("MedicineView_700"); //吸收
            }
            else
            {
                NGUITools.SetActive(lab_noneTip, true);
                lab_absorb.text = LanguageManager.GetWord("MedicineView_800"); //购买
            }
            int len = medicineItems.Count;
            if (itemList == null) {
                itemList = new List<MedicineRightItem>();
            }
            // Cells are pooled. All are hidden, the first len are refilled and shown, and new
            // clones are made only beyond the current pool size.
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].gameObejct.SetActive(false);
            }
            for (int i = 0; i < len; i++)
            {
                if (i >= itemList.Count)
                {
                    itemObject = NGUITools.AddChild(medicineItemGrid.gameObject, medicineItem.gameObject);
                    MedicineRightItem item = new MedicineRightItem();
                    item.Init(itemObject);
                    itemList.Add(item);
                }
                itemList[i].SetItemInfo(medicineItems[i]);
                itemList[i].gameObejct.SetActive(true);
            }
            medicineItemGrid.Reposition();
        }
        #endregion

        #region For Guide Use
        public Button CheckGuideButton(byte type)
        {
            // SetViewPos also moves the scroll view before the row is looked up.
            var items = SetViewPos(type);
            for (int i = 0; i < items.Count; i ++)
            {
                if (items[i].GetType() == type)
                {
                    return items[i].btnObj;
                }
            }
            return null;
        }

        private List<MedicineLeftItem> SetViewPos(byte type)
        {
            //先取得 丹药类型的index
            //再排序
            if (medicineList.Count <= 4)
            {
                return medicineList;
            }
            List<MedicineLeftItem> sortedList = new List<MedicineLeftItem>();
            for (int i = 0; i < medicineList.Count; i++)
            { 
                sortedList.Add(medicineList[i]);
            }
            sortedList.Sort(CompareByPosYFunc);
            int index = 0;
            for (int i = 0; i < sortedList.Count; i++)
            {
                if (sortedList[i].GetType() == type)
                {
                    index = i;
                    break;
                }
            }
            // A type at sorted index 4 or later moves the list to a fixed offset. Earlier ones
            // move it back to zero.
            if (index >= 4)
            {
                medicineItemScrollView.MoveAbsolute(new Vector3(0,1.36f,0));
            }
            else
            {
                medicineItemScrollView.MoveAbsolute(new Vector3(0,0,0));
            }
            return sortedList;
        }

        // 排序  丹药
        public int CompareByPosYFunc(MedicineLeftItem left, MedicineLeftItem right)
        {
            // A higher world y sorts first, which gives top-to-bottom order.
            if (left.leftItemGameObejct.transform.position.y > right.leftItemGameObejct.transform.position.y)
                return -1;
            else if (left.leftItemGameObejct.transform.position.y < right.leftItemGameObejct.transform.position.y)
                return 1;
            return 0;
        }
        #endregion
        /// <summary>
        /// Merges bag stacks by goods id, so two stacks of one id with counts 3 and 4 become a
        /// single entry with count 7. Name and per-item experience come from the goods data.
        /// </summary>
        public List<MedicineItemInfo> GetMedicineItems(List<PGoods> goodsList)
        {
            var goodList = new List<MedicineItemInfo>();
            foreach (var item in goodsList)
            {
                bool isExits = false;
                foreach (var goods in goodList)
                {
                    if (goods.goodsId == item.goodsId)
                    {
                        goods.count += item.count;
                        isExits = true;
                        break;
                    }
                }
                if (isExits == false)
                {
                    var vo = BaseDataMgr.instance.getGoodsVo(item.goodsId);
                    MedicineItemInfo info = new MedicineItemInfo();
                    info.count = item.count;
                    info.goodsId = item.goodsId;
                    info.name = vo.name;
                    info.exp = vo.other;
                    goodList.Add(info);
                }
            }
            return goodList;
        }
	}
}
