/*
 * Shows the player's flower log as a paged, scrollable list with four tabs, plus the player's own
 * flower count. Opening the view shows a waiting overlay. A tab switch resets the scroll, clears
 * FlowerMode's cached log and asks FlowerControl for page 1 of that tab's type. Each page that
 * arrives raises update code 11, after which UpdateFlowerItem redraws the rows from FlowerMode's
 * accumulated list and the overlay closes. Dragging near the bottom of the list asks for the next
 * page, which FlowerMode appends to the same list.
 */
using System;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.manager;
using PCustomDataType;
using com.game.utils;
using com.game.data;
using Com.Game.Module.Role;
using Com.Game.Module.TopList;
using Assets.Scripts.com.game.module.VIP;
using Assets.Scripts.com.game.module.KingWar;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    public class FlowerLogView: BaseView<FlowerLogView>
    {
        private UIGrid grid;
        private List<FlowerLogItem> listFlowerItem = new List<FlowerLogItem>();
        private UILabel flowerNum;
        private UIScrollView flowerScrollview;
        /// <summary>
        /// The clip offset and scroll position are captured once in Init and restored on every tab
        /// switch, which puts the list back at its top.
        /// </summary>
        private Vector2 Initpos = Vector2.zero;
        private Vector3 InitScrollPos = Vector3.zero;
        private UIPanel scrollPanel;
        private GameObject noneOgj;
        private Vector2 pos = Vector2.zero;
        private Vector3 ScrollPos = Vector3.zero;
        private int targetCount = 0;  //当前列表数量
        
        public override string url
        {
            get { return "UI/Flower/FlowerLogView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.NormalView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            FindInChild<UIWidgetContainer>("top/rank_ml").onClick = delegate
            {
                Singleton<TopListView>.Instance.OpenView(5, false);
            };
            FindInChild<UIWidgetContainer>("top/rank_week").onClick = delegate
            {
                Singleton<TopListView>.Instance.OpenWeekRank();
            };
            flowerNum = FindInChild<UILabel>("top/my_num");
            // The first grid child serves as the row template; it is hidden so it never shows as a
            // row itself, and it is hidden again after each redraw.
            FlowerLogItem.templateGo = FindChild("list/grid/0");
            FlowerLogItem.templateGo.SetActive(false);
            listFlowerItem.Clear();
            grid = FindInChild<UIGrid>("list/grid");
            flowerScrollview = FindInChild<UIScrollView>("list");
            scrollPanel = flowerScrollview.GetComponent<UIPanel>();
            // Paging is checked only when a drag ends, not while scrolling.
            flowerScrollview.onDragFinished = new UIScrollView.OnDragFinished(CheckRequest);
            Initpos = scrollPanel.clipOffset;
            InitScrollPos = flowerScrollview.gameObject.transform.position;
            noneOgj = FindChild("none");
            // Hooks tabs tab/1 to tab/4; each tab's object name is later parsed as the log type.
            for (int i = 1; i < 5; i++)
            {
                UIToggle tp = FindInChild<UIToggle>("tab/" + i);
                tp.onStateChange = (UIToggle.OnStateChange)Delegate.Combine(tp.onStateChange, new UIToggle.OnStateChange(FlowerTabChange));
            }
        }

        protected override void HandleAfterOpenView()
        {
            updateFlowerNum();
            WaitingView.Instance.OpenView();
            // Pins the view's local y at -10 after opening.
            Vector3 temporaryscreenVal = gameObject.transform.localPosition;
            temporaryscreenVal.y = -10;
            gameObject.transform.localPosition = temporaryscreenVal;
        }
        //检测是否需要请求协议
        private void CheckRequest()
        {
            if(targetCount ==0)
            {
                return;
            }

            // Rows are treated as 70 units tall with four visible. With 10 rows the threshold is
            // -50 - 70*6 + 30 = -440, so a drag that leaves the clip offset at -440 or lower
            // requests the next page, but only while page is below totalPage.
            if (scrollPanel.clipOffset.y <= -50 - 70 * (targetCount - 4) + 30
                && FlowerMode.Instance.page < FlowerMode.Instance.totalPage)//翻页
            {
                // The page counter is incremented before the call, so the request carries the new
                // page number, and it stays advanced from that moment.
                FlowerControl.Instance.request11(FlowerMode.Instance.logType, ++FlowerMode.Instance.page);
            }
        }

        public void UpdateFlowerItem()
        {
            // Rows are pooled: the pool grows to fit the list and never shrinks, and surplus rows
            // are hidden and given null. For example, 6 pooled rows and 4 entries leaves rows 4
            // and 5 hidden.
            int itemCount = listFlowerItem.Count;
            List<PFlowerLog> listlog = FlowerMode.Instance.GetFlowerLogList();
            targetCount = listlog.Count;

            for (int i = 0; i < targetCount - itemCount; i++)
            {
                FlowerLogItem item = new FlowerLogItem();
                item.gameObject.transform.parent = grid.transform;
                item.gameObject.transform.localScale = Vector3.one;
                item.gameObject.transform.localPosition = Vector3.zero;
                listFlowerItem.Add(item);
            }

            for (int i = 0; i < listFlowerItem.Count; i++)
            {
                if (i < targetCount)
                {
                    listFlowerItem[i].gameObject.SetActive(true);
                    listFlowerItem[i].SetItemInfo(listlog[i]);
                }
                else
                {
                    listFlowerItem[i].gameObject.SetActive(false);
                    listFlowerItem[i].SetItemInfo(null);
                }
            }
            // The "none" placeholder appears only when the list is empty.
            noneOgj.SetActive(targetCount == 0);
            FlowerLogItem.templateGo.SetActive(false);
            grid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            FlowerMode.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            FlowerMode.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }
        public override void DataUpdated(System.Object sender, int code)
        {
            // Code 11 means a log page was stored; the waiting overlay opened in
            // HandleAfterOpenView is closed here.
            if (code == FlowerMode.Instance.UPDATE_CODE_11)
            {
                UpdateFlowerItem();
                WaitingView.Instance.CloseView();
            }
            else if (code == FlowerMode.Instance.UPDATE_CODE_2)
            {
                updateFlowerNum();
            }
        }

        private void FlowerTabChange(bool state)
        {
            // Toggle callbacks fire on both check and uncheck; only the newly checked tab acts.
            if (state == true)
            {
                //滚动条的位移
                scrollPanel.clipOffset = Initpos;
               flowerScrollview.transform.position = new Vector3(InitScrollPos.x, InitScrollPos.y, flowerScrollview.transform.position.z);
                flowerScrollview.ResetPosition();//滚动条置顶
                // The cache is cleared and the page reset before the request, so the first reply
                // starts a fresh list for the new tab instead of appending to the old tab's list.
                FlowerMode.Instance.ClearDictFlowerLog();//清除数据
                FlowerMode.Instance.page = 1;//页数置顶
                string name1 = UIToggle.current.name;
                FlowerMode.Instance.logType = byte.Parse(name1);
                // Tab names 1, 2 and 3 map to their own flower types; any other name, here tab 4,
                // requests FlowerType.four.
                switch (int.Parse(name1))
                {
                    case 1:
                        FlowerControl.Instance.request11((byte)FlowerType.one, 1);
                        break;
                    case 2:
                        FlowerControl.Instance.request11((byte)FlowerType.two, 1);
                        break;
                    case 3:
                        FlowerControl.Instance.request11((byte)FlowerType.three, 1);
                        break;
                    default:
                        FlowerControl.Instance.request11((byte)FlowerType.four, 1);
                        break;
                }
            }
        }

        private void updateFlowerNum()
        {
            // Shows the count held in FlowerMode.MyFlowerCount.
            flowerNum.text = FlowerMode.Instance.MyFlowerCount.ToString();
        }
    }
}
