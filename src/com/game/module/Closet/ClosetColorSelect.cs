/*
 * Lists dyeable wardrobe options in a scrolling grid, with one ClosetColorSelectItem for each
 * entry of the list given to openView. updateGrid reuses children named gridItem0, gridItem1 and
 * so on, clones the gridItem0 template for any missing index, and hides the children past the list
 * length. The close button restores ClosetView's dye mode before closing.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Closet
{
    public class ClosetColorSelect : BaseView<ClosetColorSelect>
    {
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject itemTempate;
        private List<SysWardrobeVo> list;
        public ClosetColorSelect()
        {
            
        }
        public override string url
        {
            get { return "UI/Closet/ClosetColorSelect.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override Boolean isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            scrollView = FindInChild<UIScrollView>("panel/panel");
            grid = FindInChild<UIGrid>("panel/panel/grid");
            itemTempate = FindChild("panel/panel/grid/gridItem0");
            FindInChild<Button>("panel/btn_close").onClick = delegate(GameObject e)
            {
                Singleton<ClosetView>.Instance.setDyeModeVisible(true);
                CloseView();
            };
        }

        /// <summary>
        /// The list must be stored before OpenView, because HandleAfterOpenView reads it through
        /// updateGrid.
        /// </summary>
        public void openView(List<SysWardrobeVo> list)
        {
            this.list = list;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            updateGrid();
        }

        /// <summary>
        /// For example, a list of 3 with 5 existing children fills and shows gridItem0 to gridItem2
        /// and hides gridItem3 and gridItem4; an empty list hides all of them, the template
        /// included.
        /// </summary>
        private void updateGrid()
        {
            Int32 len = list.Count;
            for (Int32 i = 0; i < len; i++)
            {
                GameObject go = FindChild("panel/panel/grid/gridItem" + i);
                if (go == null)
                {
                    // New rows are cloned from the template under the template's parent and named
                    // by index, so the next refresh finds them by name.
                    go = NGUITools.AddChild(itemTempate.transform.parent.gameObject, itemTempate);
                    go.name = "gridItem" + i;
                }
                // AddMissingComponent keeps one item component per row, and Init runs again with
                // the current entry on every refresh.
                NGUITools.AddMissingComponent<ClosetColorSelectItem>(go).Init(list[i]);
                go.SetActive(true);
            }

            GameObject parent =  itemTempate.transform.parent.gameObject;
            for (int i = len; i < parent.transform.childCount; i++)
            {
                GameObject go = NGUITools.FindChild(parent,"gridItem"+i);
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
           
        }

      
   
    }
}
