/*
 * Smelting window: goods that can be smelted fill a source grid, and clicking one moves it into a
 * fixed row of target slots while a running smelt total is shown. TargetItem wraps each slot and
 * forwards its clicks to removeItem and OnUnloadOne, which return goods to the source grid and
 * lower the total. listItemsSource and smeltValue are the state those handlers keep in step with
 * the item counts. The ckb_pl toggle switches between one unit per slot and a whole stack in the
 * first slot. onMerge sends the slots through ForgeControl, and the UPDATE_MERGE reply clears the
 * slots and reloads the goods.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.module.test;
using com.game.Public.Rules;
using Com.Game.Module.Role;

namespace com.game.module.Forge
{
    class ForgeView : BaseView<ForgeView>
    {
        /// <summary>
        /// Pairs a target slot's ItemContainer with its remove button; the setters hook the
        /// widgets' clicks to the callbacks, so onClick and onUnloadOne must be set before any
        /// click arrives.
        /// </summary>
        class TargetItem
        {
            public System.Action<TargetItem> onClick;
            public System.Action<TargetItem> onUnloadOne;

            private ItemContainer _item;
            private Button _rm;

            public ItemContainer item
            {
                get { return _item; }
                set
                {
                    _item = value;
                    _item.onClick = delegate(GameObject o)
                    {
                        onClick(this);
                    };
                }
            }
            public Button rm
            {
                get { return _rm; }
                set
                {
                    _rm = value;
                    _rm.onClick = delegate(GameObject o)
                    {
                        onUnloadOne(this);
                    };                    
                }
            }
            /// <summary>
            /// Empties the slot and hides its remove button; it does not touch the source grid or
            /// the smelt total, so callers adjust those themselves.
            /// </summary>
            public void Clear()
            {
                item.Clear();
                _rm.SetActive(false);
            }
        }

        public override string url
        {
            get { return "UI/Forge/ForgeView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 244; }
        }

        private UIGrid grid;
        // 全部熔炼
        private UIToggle ckb_pl;
        private UILabel smelt;
        private GameObject showReward;

        /// <summary>
        /// Sum of smelting_value over every unit placed in the target slots; ForgeTipsView reads it
        /// through SmeltValue to choose its reward row.
        /// </summary>
        private ulong smeltValue = 0;
        // 可以被熔炼的物品列表
        private List<ItemContainer> listItemsSource = new List<ItemContainer>();
        /// <summary>
        /// One entry per child of the items node, in child order; batch mode places its stack in
        /// slot 0 because the slots are emptied first.
        /// </summary>
        private List<TargetItem> listItemsTarget = new List<TargetItem>();


        protected override void Init()
        {
            base.Init();
            smelt = FindInChild<UILabel>("smelt");
            showReward = FindChild("smelt/showReward");
            showReward.SetActive(false);
            FindInChild<UIWidgetContainer>("smelt").onClick = ShowItemInfo;

            FindInChild<Button>("btnClose").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            

            grid = FindInChild<UIGrid>("sv/grid");
			UIScrollView sv = FindInChild<UIScrollView> ("sv");
			sv.ResetPosition ();
            FindInChild<Button>("btnOneKey").onClick =  onOneKey;
            FindInChild<Button>("btnMerge").onClick = onMerge;
            FindInChild<Button>("btnUnload").onClick = onUnload;
            
            
			Transform items = FindInChild<Transform> ("items");
			// The window is destroyed on close, so the slots of an earlier opening go.
			listItemsTarget.Clear();
			// A click on the slot's container calls removeItem and returns the whole slot, while
			// its rm button calls OnUnloadOne and returns a single unit.
			foreach (Transform t in items) {
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(t.gameObject).initContainer();
				container.setTipsActive (false);

                TargetItem ti = new TargetItem();
                ti.onClick = removeItem;
				ti.item = container;
				ti.rm =  NGUITools.FindInChild<Button> (t.gameObject, "rm");
				ti.rm.SetActive (false);
                ti.onUnloadOne = OnUnloadOne;
                listItemsTarget.Add(ti);
			}

			FindInChild<UIWidgetContainer> ("rule").onClick = delegate(GameObject o) {
                RulesView.instance.ShowWindow(panelID, null);
			};

			ckb_pl = FindInChild<UIToggle> ("ckb_pl");
            // Toggling the mode empties all slots, so placements made under one mode never carry
            // into the other.
            ckb_pl.onStateChange = OnCkbChange;
        }
        
        // 显示炼化总值得
        private void ShowItemInfo(GameObject obj)
        {
            if (smeltValue == 0)
            {
                return;
            }
            Singleton<ForgeTipsView>.Instance.OpenView();
        }

        /// <summary>
        /// 卸下单个
        /// </summary>
        /// <param name="ti"></param>
        private void OnUnloadOne(TargetItem ti)
        {
            ItemContainer ic = ti.item;
            uint perValue = BaseDataMgr.instance.GetDataById<SysItemVo>(ic.GoodsId).smelting_value;
            // The last unit is returned through removeItem, so the slot is cleared and the source
            // highlight is handled there.
            if(ic.itemCount() == 1)
            {
                removeItem(ti);
                return;
            }
            // 回收一个，回收站增加一个
            foreach (ItemContainer sourceIc in listItemsSource)
            {
                // Containers are matched by Id, the goods instance id given to setGoods. One unit
                // moves back: a source of 3 and a slot of 2 become 4 and 1, and the total drops by
                // one smelting_value.
                if (ic.Id == sourceIc.Id)
                {
                    ulong count = sourceIc.itemCount();
                    sourceIc.setItemCount(++count, false, true);
                    count = ic.itemCount();
                    ic.setItemCount(--count, false, false);
                    ti.rm.SetActive(count != 0);

                    smeltValue -= perValue;
                    UpdateSmeltValue();
                    break;
                }
            }
        }

        /// <summary>
        /// radio选项切换，清除放置区所有道具到回收区
        /// </summary>
        /// <param name="state"></param>
        private void OnCkbChange(bool state)
        {
            onUnload(null);
        }

        private void removeItem(TargetItem ti)
        {
            ItemContainer ic = ti.item;
            // Id 0 marks an empty slot, so clicking it does nothing.
            if (ic.Id == 0)
            {
                return;
            }
            // 回收，回收站增加几个，放置站清空，回收站清除高亮
            foreach (ItemContainer c in listItemsSource)
            {
                if (ic.Id == c.Id)
                {
                    // The slot's whole count goes back to the source. Once the source again holds
                    // its full stock from GoodsInfo.count, its highlight is turned off; for
                    // example, with a stock of 5, a source of 2 plus a slot of 3 gives 5.
                    ulong count = c.itemCount() + ic.itemCount();
                    c.setItemCount(count, false, false);
                    if (count == c.GoodsInfo.count)
                    {
                        c.SetHighLightState(false);
                    }

                    // This is computed from the slot count before ti.Clear runs; a smelting_value
                    // of 10 with 3 units lowers the total by 30.
                    ulong value = (ulong)(c.ItemVo == null ? 0 : c.ItemVo.smelting_value * ti.item.itemCount());
                    smeltValue -= value;
                    UpdateSmeltValue();
                    ti.Clear();
                    break;
                }
            }
        }
        // 一键熔炼
        private void onOneKey(GameObject go)
        {
			// In batch mode the slots are emptied first, so a single stack replaces whatever was
			// placed.
			if (ckb_pl.value) {
				onUnload (null);
			}
            // Each pass fills one slot from the first source that has stock left. In single mode
            // that source repeats until it is empty, so sources A with 2 and B with 3 and four
            // slots give A, A, B, B. In batch mode the first click moves a whole stack and the
            // loop stops.
            for (int i = 0; i < listItemsTarget.Count; i++)
            {
                for (int j = 0; j < listItemsSource.Count; j++)
                {
                    if (listItemsSource[j].itemCount() == 0)
                    {
                        continue;
                    }
                    onItemClick(listItemsSource[j].gameObject);
                    if (ckb_pl.value)
                    {
                        return;
                    }
                    break;
                }
            }
        }

        private void UpdateSmeltValue()
        {
            // A zero total shows plain text and hides the reward hint; otherwise the number is
            // shown underlined to mark it as clickable for the tips window.
            if (smeltValue == 0)
            {
                smelt.text = smeltValue.ToString();
                showReward.SetActive(false);
            }
            else
            {
                smelt.text = "[u]" + smeltValue + "[-]";
                showReward.SetActive(true);
            }
        }

        private void ClearSmeltValue()
        {
            smeltValue = 0;
            smelt.text = smeltValue.ToString();
            showReward.SetActive(false);
        }

        private void onMerge(GameObject go)
        {
			// Batch mode sends only slot 0's goods id and its whole count, cast to ushort for
			// command 31; an empty slot sends nothing.
			if (ckb_pl.value) {
				ItemContainer ic = listItemsTarget [0].item;
				if (ic.Id <= 0 || ic.itemCount () <= 0) { return; }
				Singleton<ForgeControl>.Instance.Forge (ic.Id, (ushort)ic.itemCount ());
			} else {
                List<PCustomDataType.PKeyValue> materialList = new List<PCustomDataType.PKeyValue> ();
				foreach (TargetItem ti in listItemsTarget) {
					if (ti.item.GoodsInfo != null) {
                        PCustomDataType.PKeyValue pk = new PCustomDataType.PKeyValue();		
						pk.key = ti.item.Id;
						// Each filled slot is sent as one unit of its goods id, which matches the
						// single-unit placement of this mode.
						pk.val = 1;
						materialList.Add (pk);
					}
				}
				if (materialList.Count == 0) {
					return;
				}
				Singleton<ForgeControl>.Instance.Forge(materialList);
			}
        }

        private void onUnload(GameObject go)   
        {
            // The source grid is rebuilt from GoodsMode before the slots are emptied, so units are
            // not handed back one by one as in removeItem.
            updateList();
            clearItemsTarget();
        }

        private void clearItemsTarget()
        {
            ClearSmeltValue();
            foreach (TargetItem c in listItemsTarget)
            {
                c.Clear();
            }
        }

		protected override void HandleAfterOpenView () {
			base.HandleAfterOpenView ();
			updateList ();
		}

		public override void RegisterUpdateHandler ()
		{
			base.RegisterUpdateHandler ();			
			Singleton<ForgeMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler ()
		{
			base.CancelUpdateHandler ();
			Singleton<ForgeMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated (object sender, int code)
		{
			base.DataUpdated (sender, code);
			// Only ForgeMode's UPDATE_MERGE, which is raised on a successful smelting reply,
			// empties the slots and reloads the goods.
			if (sender == Singleton<ForgeMode>.Instance && code == ForgeMode.UPDATE_MERGE) {
                clearItemsTarget();
                updateList ();
			}
		}

		private void updateList() {
            // setInfo rebuilds listItemsSource from scratch, so only cells that hold goods end up
            // in it.
            listItemsSource.Clear();
            List<PCustomDataType.PGoods> forgeGoods = Singleton<GoodsMode>.Instance.GetCanForgeList();
			int childCount = grid.transform.childCount;
			int forgeCount = forgeGoods.Count;

			int cellMax = System.Math.Max (childCount, forgeCount);
			cellMax = System.Math.Max (16, cellMax); //至少有16个格子。

			GameObject goCell = grid.gameObject.FindChild ("0");

			// Cells are reused by index. For example, 20 existing cells and 5 goods fill cells 0
			// to 4, clear cells 5 to 15 and hide cells 16 to 19; cells past the existing children
			// are cloned from cell "0".
			for (int i = 0; i < cellMax; ++i) {
				if (i >= childCount) { //add new cell
					GameObject cell = grid.gameObject.AddChild (goCell);
					cell.transform.localScale = goCell.transform.localScale;
					setInfo (cell, forgeGoods[i]);
				} else if (i >= forgeCount) {
					if (i >= 16) { //只显示16格.
						grid.transform.GetChild(i).gameObject.SetActive(false);
					} else { //clear date
						setInfo(grid.transform.GetChild (i).gameObject, null);
					}
				} else { //update data
                    setInfo(grid.transform.GetChild(i).gameObject, forgeGoods[i]);
				}
			}
			grid.Reposition ();
		}

		private void setInfo(GameObject go, PCustomDataType.PGoods pGoods) {
            go.SetActive(true);
            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
			if (pGoods == null) {
				container.Clear ();
				container.SetHighLightState(false);
				container.onPress = null;
			}
			else {
                listItemsSource.Add(container);

                container.isShowTipsForLongPress = true;
                container.SetHighLightState(false);
                container.setGoods(pGoods.goodsId, pGoods.id, true);
                container.updateGoodsSprite();
                container.onClick = onItemClick;
			}
		}

        public ulong SmeltValue
        {
            get { return smeltValue; }
        }

        private void onItemClick(GameObject go)  
        {
			// In batch mode any earlier placement is undone before a new stack is moved.
			if (ckb_pl.value) {
				onUnload (null);
			}
            ItemContainer spareContainer = go.GetComponent<ItemContainer>();
            if (spareContainer.itemCount() <= 0)
            {
                return;
            }
            foreach (TargetItem ti in listItemsTarget)
            {
                ItemContainer targetContainer = ti.item;
                // GoodsId 0 marks the first free slot; if every slot is full nothing moves, but
                // the total label is still refreshed.
                if(targetContainer.GoodsId == 0)
                {
                    targetContainer.setGoods(spareContainer.GoodsId, spareContainer.Id, true);
                    targetContainer.updateGoodsSprite();
                    targetContainer.labelNumber.text = string.Empty;
                    spareContainer.SetHighLightState(true);
                    ulong allItemCount = spareContainer.itemCount();
                    uint perValue = (uint)(targetContainer.ItemVo == null ? 0 : targetContainer.ItemVo.smelting_value);
                    // Batch mode moves the whole stack and sets the total outright, so 4 units at
                    // a smelting_value of 25 give 100; single mode moves one unit and adds 25.
                    if (ckb_pl.value)
                    {
                        targetContainer.setItemCount(allItemCount, true, false);
                        spareContainer.setItemCount(0, false, false);
                        smeltValue = perValue * allItemCount;
                    }
                    else
                    {
                        targetContainer.setItemCount(1, true, false);
                        spareContainer.setItemCount(--allItemCount, false, false);
                        smeltValue += perValue;
                    }
					ti.rm.SetActive (targetContainer.itemCount() != 0);
                    break;
                }
            }

            UpdateSmeltValue();
        }
    }
}
