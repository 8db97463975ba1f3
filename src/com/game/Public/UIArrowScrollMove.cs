/*
 * Adds left and right arrow buttons that scroll a horizontal item panel by one grid cell per
 * click, animated with SpringPanel. Init must run first. It records the panel's starting x, which
 * is the left limit, and hooks drags so the arrows refresh. Moves are clamped between initialX and
 * -getEndX(), where getEndX is derived from the number of active items and how many cells fit in
 * the view. When autoHideBtn is set, each arrow is hidden once the panel is near the edge it
 * points to.
 */
using UnityEngine;
using Com.Game.Utils;
using System;

namespace com.game.Public
{
    public class UIArrowScrollMove : MonoBehaviour
    {
        Button leftBtn;
        Button rightBtn;
        public UIPanel panel;
        public ItemAsynCreater itemList;
        UIScrollView scrollView;
        /// <summary>
        /// Panel x at Init. Scrolling toward later items lowers x below this value.
        /// </summary>
        float initialX;

        int item_ShowCount;
        public bool autoHideBtn = true;

        public UIArrowScrollMove Init(GameObject panelObj, ItemAsynCreater itemList)
        {
            leftBtn = NGUITools.FindInChild<Button>(this.gameObject, "btn_left");
            rightBtn = NGUITools.FindInChild<Button>(this.gameObject, "btn_right");
            this.panel = panelObj.GetComponent<UIPanel>();
            this.itemList = itemList;
            initialX = panel.transform.localPosition.x;
            scrollView = NGUITools.FindInChild<UIScrollView>(panelObj,null);
            if (scrollView)
            {
                // Subscribed only when a scroll view is found. OnDestroy removes the handler.
                scrollView.onDragProcess += OnScrollViewDragProcess;
            }
            leftBtn.onClick = OnLeftBtnClick;
            rightBtn.onClick = OnRightBtnClick;
            UpdateArrow();
            return this;
        }
        private void OnScrollViewDragProcess(Vector3 delta)
        {
            UpdateArrow();
        }
        public void UpdateArrow()
        {
            if (autoHideBtn)
            {
                if (leftBtn != null)
                {
                    // The left arrow shows once the panel is more than half a cell past its start.
                    // With initialX 0 and cellWidth 100, that means x < -50.
                    leftBtn.SetActive(panel.transform.localPosition.x + itemList.grid.cellWidth/2 < initialX);
                }
                if (rightBtn != null)
                {
                    float endX = getEndX();
                    float curX = panel.transform.localPosition.x - itemList.grid.cellWidth/2;
                    // The right arrow shows while x minus half a cell is still above the far limit
                    // -endX.
                    rightBtn.SetActive((curX > -endX));
                }
            }
        }

        /// <summary>
        /// 自动移动到指定位置
        /// </summary>
        /// <param name="itemCount">第几项移动到最左边</param>
        public void AutoMoveAppointedPosion(int itemCount)
        {
            if (itemCount < 1) { itemCount = 1; }
            // With itemCount 3, cellWidth 100 and initialX 0, centerX is -200, then clamped to the
            // range [-endX, initialX].
            float centerX = initialX - itemList.grid.cellWidth * (itemCount - 1);
            float endX = getEndX();
            if (centerX > initialX)
            {
                centerX = initialX;
            }
            else if (centerX < -endX)
            {
                centerX = -endX;
            }

            // The spring animates to the target, and UpdateArrow runs during the motion so the
            // arrows track the position.
            var spring =SpringPanel.Begin(panel.gameObject, new Vector3(centerX, panel.transform.localPosition.y, 0f), 10f);
            spring.onScrollProcess = delegate { UpdateArrow(); };
        }

        void OnLeftBtnClick(GameObject go)
        {
            // Moves one cell back toward the start, never past initialX.
            float centerX = panel.transform.localPosition.x + itemList.grid.cellWidth;
            if (centerX > initialX)
            {
                centerX = initialX;
            }
			var spring =SpringPanel.Begin(panel.gameObject, new Vector3(centerX, panel.transform.localPosition.y, 0f), 10f);
			spring.onScrollProcess = delegate { UpdateArrow(); };
        }

        void OnRightBtnClick(GameObject go)
        {
            float endX = getEndX();
            float centerX = panel.transform.localPosition.x - itemList.grid.cellWidth;
            if (centerX < -endX)
            {
                centerX = -endX;
            }
			var spring =SpringPanel.Begin(panel.gameObject, new Vector3(centerX, panel.transform.localPosition.y, 0f), 10f);
			spring.onScrollProcess = delegate { UpdateArrow(); };
        }
        private float getEndX()
        {
            if (itemList == null)
            {
                // Without an item list, -endX equals initialX, leaving no scroll range.
                return -initialX;
            }
            // For example, with a view width of 400 and cellWidth 100, showCount is 4. With 10
            // active items and initialX 0, endX is 600, so the lowest x is -600.
            int showCount = (int)Math.Round(panel.GetViewSize().x / itemList.grid.cellWidth);
            item_ShowCount = getItemListIsShowCount();
            return (item_ShowCount - showCount) * (itemList.grid.cellWidth) - initialX;
        }
        void OnDestroy()
        {
            if (scrollView)
            {
                scrollView.onDragProcess -= OnScrollViewDragProcess;
            }
        }

        int getItemListIsShowCount(bool isShow = true)
        {
            // Counts the items whose activeSelf equals isShow, storing the result in the
            // item_ShowCount field as well as returning it.
            item_ShowCount = 0;
            for (int i = 0; i < itemList.itemList.Count; i++) {
                if (itemList.itemList[i].activeSelf == isShow)
                {
                    item_ShowCount += 1;
                }
            }
            return item_ShowCount;
        }
    }
}
