/*
 * Shows a scrolling log of visits, likes and love declarations inside a panel supplied by the
 * caller. OpenView(UIPanel) stores that panel before the base OpenView runs, because Init
 * reparents the view under it. Opening hides the view behind a waiting screen and asks LoveControl
 * for the log. When LoveMode raises code 20, the waiting screen closes and the first 20 rows
 * appear. Dragging near the end adds 20 more rows, reusing, creating or hiding grid children as
 * needed, and closing resets the row counter.
 */
using System;
using com.game.module.test;
using com.game.data;
using com.game.utils;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.com.game.module.Love
{
    class PersonalZoneRecordView : BaseView<PersonalZoneRecordView>
    {
        private UIPanel parent;
        private UIScrollView svItems;
        private UIGrid gridItems;
        private GameObject template;
        private GameObject noLog;

        private float svMsgY;
        private float itemH;

        /// <summary>
        /// Number of rows added by each call to updateNextMsg; indexLog grows by this amount.
        /// </summary>
        private const byte LINE_PER_PAGE = 20;

        /// <summary>
        /// Rows requested so far, 0 before the first page; it is reset on close so a reopened view
        /// starts from the first page.
        /// </summary>
        private int indexLog = 0;

        public override string url
        {
            get
            {
                return "UI/Love/PersonalZoneRecordView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void  Init()
        {
            // The view is taken out of ViewManager and placed under the parent panel, so parent
            // must already be set through OpenView(UIPanel) when Init runs.
            ViewManager.UnRegister(this);
    	    this.gameObject.transform.parent = parent.transform;
            this.gameObject.transform.localEulerAngles = Vector3.zero;
            this.gameObject.transform.localPosition = Vector3.zero;
            this.gameObject.transform.localScale = Vector3.one;

            UIPanel[] rightPanels = this.gameObject.GetComponentsInChildren<UIPanel>();
            foreach (UIPanel panel in rightPanels)
            {
                // Offsetting each child panel by the parent's depth keeps them drawn above it,
                // e.g. a child at depth 2 under a parent at depth 10 becomes 12.
                panel.depth += parent.depth;
            }

            svItems = this.FindInChild<UIScrollView>("items");
            svItems.onDragProcess = onDragProcess;

            gridItems = this.FindInChild<UIGrid>("items/items");
            template = this.FindChild("items/items/record");

            // The scroll view's starting y and the row height are what onDragProcess uses to
            // measure how far the list has scrolled.
            svMsgY = svItems.gameObject.transform.localPosition.y;
            itemH = gridItems.cellHeight;

            noLog = this.FindChild("noLog");
            noLog.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            // Kept hidden until DataUpdated receives the log.
            gameObject.SetActive(false);
            Singleton<LoveControl>.Instance.GetZoneLog();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            indexLog = 0;
        }


        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<LoveMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<LoveMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<LoveMode>.Instance)
            {
                // Only code 20 from LoveMode is handled here; it closes the waiting screen, shows
                // the view and renders the first page.
                if (code == 20)
                {
                    Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
                    gameObject.SetActive(true);
                    updateNextMsg();
                }
            }
        }

        internal void OpenView(UIPanel panel)
        {
            parent = panel;
            OpenView();
        }

        private void onDragProcess(Vector3 delta)
        {
            // Loads more when nothing is loaded yet or when the scroll view has moved 15 rows'
            // worth below the loaded count; with svMsgY 0, itemH 100 and indexLog 20, this happens
            // once y reaches 500.
            if (indexLog == 0 || svMsgY + (indexLog - 15) * itemH <= svItems.transform.localPosition.y)
            {
                updateNextMsg();
            }
        }

        private void updateNextMsg()
        {
            indexLog += LINE_PER_PAGE;
            // Capped by the log length, so with 45 entries the third call shows 45 rows, not 60.
            int count = Math.Min(indexLog, Singleton<LoveMode>.Instance.listZoneLog.Count);
            noLog.SetActive(count <= 0);
            int cntGO = gridItems.transform.childCount;

            // Runs over the larger of needed rows and existing children, so surplus children are
            // hidden and missing ones are created from the template.
            for (int i = 0, iMax = Math.Max(count, cntGO); i < iMax; i++)
            {
                if (i + 1 > count)                //已经初始化的对象多于列表数，隐藏
                {
                    gridItems.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if (i + 1 > cntGO)           //游戏列表数大于现有对象
                {
                    GameObject go = gridItems.gameObject.AddChild(template);
                    setInfo(go, i);
                    go.name = i.ToString();
                }
                else                            //用现有对象更新
                {
                    setInfo(gridItems.transform.GetChild(i).gameObject, i);
                }
            }
            gridItems.Reposition();
        }

        private void setInfo(GameObject go, int index)
        {
            go.SetActive(true);
            go.name = index.ToString();
            PCustomDataType.PZoneLog pmsg = Singleton<LoveMode>.Instance.listZoneLog[index];
            // The handler reads the entry index from the parent row's name, set just above, so a
            // reused row opens the role of the entry it currently shows.
            go.FindInChild<UIWidgetContainer>("content").onClick = delegate(GameObject o)
            {
                Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(Singleton<LoveMode>.Instance.listZoneLog[int.Parse(o.transform.parent.name)].roleId);
            };

            go.FindInChild<UILabel>("time").text = ColorUtils.GetColorText("[8f602f]", TimeUtil.GetTimeYyyymmdd(pmsg.time));
            go.FindInChild<UILabel>("content").text = ColorUtils.GetColorText("[1094e9]", pmsg.name)
                                                        + ColorUtils.GetColorText("[8f602f]", getDesc(pmsg.type));
        }

        /// <summary>
        /// Types outside the three handled cases give an empty description.
        /// </summary>
        private string getDesc(byte type)
        {
            LoveMode.ZoneLogType logType = (LoveMode.ZoneLogType)type;
            string descType = string.Empty;
            switch (logType)
            {
                case LoveMode.ZoneLogType.Visit:
                    descType = LanguageManager.GetWord("PersonalZoneRecordView_100");
                    break;
                case LoveMode.ZoneLogType.Like:
                    descType = LanguageManager.GetWord("PersonalZoneRecordView_200");
                    break;
                case LoveMode.ZoneLogType.SayLove:
                    descType = LanguageManager.GetWord("PersonalZoneRecordView_300");
                    break;
            }
            return descType;
        }
    }
}
