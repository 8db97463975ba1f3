// 进入抢红包的 跳转界面
namespace com.game.module.RedPacketReplay
{
    using com.game.module.test;
    using Com.Game.Module.Manager;
    using com.game.Public.Rules;
    using PCustomDataType;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Lobby for the red-packet game. It lists rooms in a horizontally scrolled grid and shows the
    /// ingot balance. Its join, create and exchange buttons go through RedPacketReplayControl or
    /// the exchange view, and its rules link opens RulesView.
    /// </summary>
    class RedPacketReplayEnterView : BaseView<RedPacketReplayEnterView>
    {
        private UIGrid grids;
        private UILabel labelIngot;
        private GameObject roomTemplate;
        private UIScrollView svRooms;
        private UIPanel panelRooms;
        private List<PChainRoom> listRooms;
        private float panelX;

        public override string url
        {
            get
            {
                return "UI/RedPacketReplay/RedPacketReplayEnterView.assetbundle";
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
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 196;
            }
        }

        protected override void Init()
        {
            base.Init();
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };
            grids = FindInChild<UIGrid>("rooms/grids");
            svRooms = FindInChild<UIScrollView>("rooms");
            panelRooms = FindInChild<UIPanel>("rooms");
            // Starting x of the rooms panel. Both scroll buttons measure offsets from it, and
            // scrollLeft never moves past it.
            panelX = panelRooms.transform.localPosition.x;
            // Resets the scroll view each time the grid lays out its rows.
            grids.onReposition = svRooms.ResetPosition;
            // Child 0 of the grid is both the template cloned for extra rows and the first row
            // that updateRooms reuses.
            roomTemplate = FindChild("rooms/grids/0");
            labelIngot = FindInChild<UILabel>("ingotNum");
            FindInChild<Button>("btnFastJoin").onClick = delegate(GameObject o)
            {
                Singleton<RedPacketReplayControl>.Instance.Join(RedPacketReplayControl.JoinType.Fast, 0);
            };
            FindInChild<Button>("btnCreate").onClick = delegate(GameObject o)
            {
                Singleton<RedPacketReplayControl>.Instance.Join(RedPacketReplayControl.JoinType.Create, 0);
            };
            FindInChild<Button>("btnExchange").onClick = delegate(GameObject o)
            {
                Singleton<RedPacketReplayExchangeView>.Instance.Open(true);
            };
            UISprite ingot = FindInChild<UISprite>("iconIngot");
            ingot.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            ingot.spriteName = 900035u.ToString();
            FindInChild<Button>("btnLeft").onClick = scrollLeft;
            FindInChild<Button>("btnRight").onClick = scrollRight;
            FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject o)
            {
                RulesView.instance.ShowWindow(panelID, null);
            };
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // The whole view stays hidden until the room list arrives. GetRoomInfo sends the
            // request, Fun_91_3 stores the list in the mode, and DataUpdated with code 1 shows the
            // view again.
            gameObject.SetActive(false);
            Singleton<RedPacketReplayControl>.Instance.GetRoomInfo();
            updateIngot();
        }

        private void updateIngot()
        {
            labelIngot.text = Singleton<RedPacketReplayMode>.Instance.Ingot.ToString();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<RedPacketReplayMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<RedPacketReplayMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only events from the mode are handled. Code 1 shows the view and redraws the rooms, code
        /// 9 refreshes the ingot label, and other codes are ignored here.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if(sender == (object)Singleton<RedPacketReplayMode>.Instance)
            {
                if(code == 1)
                {
                    gameObject.SetActive(true);
                    updateRooms(Singleton<RedPacketReplayMode>.Instance.ListRoom);
                }
                else if (code == 9)
                {
                    updateIngot();
                }
            }
        }

        /// <summary>
        /// Rows are reused by index. With 3 existing children and 5 rooms, rows 0–2 are refilled
        /// and two clones are added. With 3 children and 1 room, row 0 is refilled and rows 1–2 are
        /// hidden. A null list hides every row.
        /// </summary>
        private void updateRooms(List<PChainRoom> rooms)
        {
            rooms = rooms ?? new List<PChainRoom>();
            listRooms = rooms;
            int newCount = rooms.Count;
            int oldCount = grids.transform.childCount;
            int maxCount = Math.Max(newCount, oldCount);
            for (int i = 0; i < maxCount; i++)
            {
                if (i >= newCount) // 多出来的 要隐藏
                {
                    grids.transform.GetChild(i).gameObject.SetActive(false);
                }
                else if (i >= oldCount) // 不够的 要加
                {
                    GameObject room = NGUITools.AddChild(grids.gameObject, roomTemplate);
                    setRoomInfo(room, rooms[i]);
                }
                else
                {
                    setRoomInfo(grids.transform.GetChild(i).gameObject, rooms[i]);
                }
            }
            grids.Reposition();
        }

        private void setRoomInfo(GameObject room, PChainRoom vo)
        {
            room.SetActive(true);
            // The row is named after the room id so that onEnter can read it back from the
            // button's parent.
            room.name = vo.id.ToString();
            NGUITools.FindInChild<Button>(room, "btn").onClick = onEnter;
            NGUITools.FindInChild<UILabel>(room, "count").text = string.Format(LanguageManager.GetWord("RedPacketReplayEnterView_100"), vo.num, vo.maxNum);
            NGUITools.FindInChild<UILabel>(room, "num").text = string.Format(LanguageManager.GetWord("RedPacketReplayEnterView_200"), vo.id);
        }

        private void onEnter(GameObject go)
        {
            // Parses the clicked button's parent name, which setRoomInfo set, as the room id.
            Singleton<RedPacketReplayControl>.Instance.Join(RedPacketReplayControl.JoinType.Normal, ushort.Parse(go.transform.parent.name));
        }

        private void scrollLeft(GameObject go)
        {
            // svRooms and panelRooms are the same "rooms" object. The current cell index is the
            // panel's distance from panelX in cells, rounded, and the target is one cell back,
            // clamped at panelX. For example, with panelX 0, cellWidth 200 and panel x -400, the
            // index is 2 and the target is -200. At index 0 the target of 200 is clamped to 0.
            float x = -(getIndex(Math.Abs(svRooms.transform.localPosition.x) - Math.Abs(panelX)) - 1) * grids.cellWidth + panelX;
            if (x > panelX)
            {
                x = panelX;
            }
            SpringPanel.Begin(panelRooms.gameObject, new Vector3(x, panelRooms.transform.localPosition.y, 0), 10);
        }

        private int getIndex(float x)
        {
            return (int)Math.Round(Math.Abs(x / grids.cellWidth));
        }

        private void scrollRight(GameObject go)
        {
            // Targets one cell forward, clamped at -maxX. For example, 5 rooms, cellWidth 200 and
            // panelX 0 give maxX 400. From panel x -400 (index 2), the target of -600 is clamped
            // to -400.
            float maxX = (listRooms.Count - 3) * grids.cellWidth - panelX;
            float x = -(getIndex(Math.Abs(svRooms.transform.localPosition.x) - Math.Abs(panelX)) + 1) * grids.cellWidth + panelX;
            if (x < -maxX)
            {
                x = -maxX;
            }
            SpringPanel.Begin(panelRooms.gameObject, new Vector3(x, panelRooms.transform.localPosition.y, 0), 10);
        }
    }
}
