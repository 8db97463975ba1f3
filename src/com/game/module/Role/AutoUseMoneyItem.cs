/*
 * Shows a confirm dialog for a list of goods to be used. It displays each stack and the total gold
 * and diamond they give. OpenView(List<PGoods>) stores the list before the base OpenView, and
 * HandleAfterOpenView builds the rows and totals. OK uses every stack in full through
 * GoodsControl.UseGoodsMany, then closes. The stored list is the caller's own list object, and
 * HandleBeforeCloseView clears it, so the caller's list is empty after the dialog closes.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;

namespace Com.Game.Module.Role
{
    class AutoUseMoneyItem : BaseView<AutoUseMoneyItem>
    {
        private UILabel txtTitle;
        private UILabel txtGold;
        private UILabel txtDiam;
        private Button btnClose;
        private Button btnOk;
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject goldGo;
        private GameObject diamGo;
        /// <summary>
        /// Containers built for the current list, recreated on each open.
        /// </summary>
        private List<ItemContainer> icList;


        
        private List<PGoods> items;

        public override string url
        {
            get { return "UI/Bag/AutoUseMoneyItemView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// After the base teardown, the view's references to widgets and data are dropped.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            goldGo = null;
            diamGo = null;
            txtTitle = null;
            txtGold = null;
            txtDiam = null;
            btnClose = null;
            btnOk = null;
            scrollView = null;
            grid = null;
            icList = null;
            items = null;
        }

        protected override void Init()
        {
            goldGo = FindChild("window/gold");
            diamGo = FindChild("window/diam");
            
            txtTitle = FindInChild<UILabel>("window/title");
            txtGold = FindInChild<UILabel>("window/gold/label");
            txtDiam = FindInChild<UILabel>("window/diam/label");

            btnClose = FindInChild<Button>("window/btn_close");
            btnOk = FindInChild<Button>("window/btn_OK");
            scrollView = FindInChild<UIScrollView>("window/scrollView");
            grid = FindInChild<UIGrid>("window/scrollView/grid");

            btnClose.onClick = onCloseClick;
            btnOk.onClick = onOkClick;
        }

        protected override void HandleAfterOpenView()
        {
            // Gold and diamond totals are gathered while the rows are built.
            icList = new List<ItemContainer>();
            SysItemVo vo;
            int gold = 0;
            int diam = 0;
            // Rows are named "1", "2" and so on. A missing row is cloned from row "1", so that row
            // must exist in the prefab.
            for (int i = 1; i <= items.Count; i++)
            {
                GameObject go = grid.FindChild(i.ToString());
                if (go == null)
                {
                    go = NGUITools.AddChild(grid.gameObject, grid.FindChild("1"));
                }
                
                go.transform.parent = grid.transform;
                go.transform.localPosition = Vector3.zero;
                // Each row is shown at 0.7 scale, and the grid positions it later.
                go.transform.localScale = new Vector3(0.7f, 0.7f);
                
                go.SetActive(true);

                
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                icList.Add(ic);

                ic.setGoods(items[i - 1].goodsId, items[i - 1].id, true);
                ic.updateGoodsSprite();
                ic.setItemCount(items[i - 1].count, true, false);
                
                vo = BaseDataMgr.instance.getGoodsVo(items[i - 1].goodsId);
                // Subtype 2 items add to gold and subtype 4 items add to diamond, with value
                // parsed as an int per item. Example: value "100" with count 3 adds 300.
                if (vo.subtype == 2)
                {
                    gold += int.Parse(vo.value) * items[i-1].count;
                }
                else if (vo.subtype == 4)
                {
                    diam += int.Parse(vo.value) * items[i -1].count;
                }
            }
            
            // Scroll position and grid layout are reset after all rows exist, so the new rows are
            // laid out from the start.
            scrollView.ResetPosition();
            grid.Reposition();
            
            txtDiam.text = diam.ToString();
            txtGold.text = gold.ToString();
        }

        protected override void HandleBeforeCloseView()
        {
            // Clear empties the list passed to OpenView, which the caller also holds.
            items.Clear();
        }

        public void OpenView(List<PGoods> items)
        {
            this.items = items;
            OpenView();
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }

        private void onOkClick(GameObject go)
        {
            // Each stack is used with its full count, one request per stack, before the dialog
            // closes.
            for (int i = 0; i < items.Count; i++)
            {
                Singleton<GoodsControl>.Instance.UseGoodsMany(items[i].id, items[i].count);
            }
            CloseView();
        }
    }
}
