/*
 * Runs the red packet room screen: it hosts five sub-views (ready, waiting, giving, robbing,
 * result) and shows exactly one of them at a time, and it keeps a scrolling list of finished
 * rounds. Callers must open it through OpenView(ViewType), which stores the phase so that
 * HandleAfterOpenView can show the matching sub-view. While it is open, it listens to
 * RedPacketReplayMode events. Parameterised events switch the visible sub-view and pass it the
 * event's tuple. Plain events refresh the player list, the round records, the ingot count, or hand
 * rob-success and ingot-lack notices to the relevant sub-view.
 */
using System;
using System.Collections.Generic;

using com.game;
using com.game.Public.core;
using com.game.utils;
using com.game.module.fight;
using com.game.module.map;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.sound;
using Com.Game.Module.Chat;


using com.net.interfaces;
using com.u3d.bases.display;
using com.game.vo;
using com.game.cmd;
using com.game.Public.Rules;
using com.game.module.test;
using com.game.module.RedPacketReplay;
using Com.Game.Module.Manager;

using PCustomDataType;

using Proto;

using UnityEngine;


namespace Assets.Scripts.com.game.module.RedPacketReplay
{
    class RedPacketReplayRoomView:BaseView<RedPacketReplayRoomView>
    {
        #region Field

        #region UI

        UILabel labelIngotNum;

        UILabel labelTitle;

        UIGrid grids;
        GameObject recordTemplate;

        UIScrollView svRecords;
        /// <summary>
        /// Scroll layout values cached once in Init; itemH and svRecordsY are used by updateRecord
        /// to work out how far to scroll.
        /// </summary>
        float panelH;
        float itemH;
        /// <summary>
        /// Resting local Y of the scroll view, taken before any scrolling, so that later offsets
        /// are measured from this start and not from wherever the list was left.
        /// </summary>
        float svRecordsY;
        #endregion UI

        #endregion Field

        #region Property

        public override string url
        {
            get
            {
                return "UI/RedPacketReplay/RedPacketReplayRoomView.assetbundle";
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
                return 197;
            }
        }
        #endregion Property

        #region Function

        protected override void Init()
        {
            base.Init();

            // The sub-views are singletons that only receive their root objects here, so Init must
            // run before show, Clear or any UpdateInfo call reaches them.
            Singleton<SubReadyView>.Instance.Go = FindChild("ready");
            Singleton<SubWaitingView>.Instance.Go = FindChild("waiting");
            Singleton<SubGivingView>.Instance.Go = FindChild("giving");
            Singleton<SubRobbingView>.Instance.Go = FindChild("robbing");
            Singleton<SubResultView>.Instance.Go = FindChild("result");

            this.FindInChild<Button>("btn_close").onClick = (o) =>
                {
                    CloseView();
                };
            // The template is the grid's first child, so it also serves as the row for record 0;
            // updateRecord clones it for any extra rows.
            recordTemplate = FindChild("records/items/0");
            labelIngotNum = this.FindInChild<UILabel>("ingotNum");

            grids = this.FindInChild<UIGrid>("records/items");
            // The grid's fixed cell height is the step used to scroll one record.
            itemH = grids.cellHeight;
            svRecords = this.FindInChild<UIScrollView>("records");
            panelH = svRecords.panel.height;
            
            svRecordsY = svRecords.transform.localPosition.y;

            this.FindInChild<Button>("btnExchange").onClick=o=>
                {
                    // Passing false disables the ingot-to-diamond button, so from this room only
                    // diamonds can be turned into ingots.
                    Singleton<RedPacketReplayExchangeView>.Instance.Open(false);
                };

            UISprite icon = this.FindInChild<UISprite>("icon");
            icon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            icon.spriteName = 900035u.ToString();

            this.FindInChild<UIWidgetContainer>("rule").onClick = (o) =>
                {
                    RulesView.instance.ShowWindow(panelID);
                };
            this.FindInChild<Button>("btn_liaotian").onClick=o=>
                {
                    Singleton<ChatView>.Instance.OpenTeamChatView();
                };
            labelTitle = this.FindInChild<UILabel>("title");
        }

        

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // vType was set by OpenView(ViewType) just before base.OpenView, so the sub-view
            // opened here is the phase the caller asked for.
            show(vType);

            updateIngot();
        }

        void updateIngot()
        {
            labelIngotNum.text = Singleton<RedPacketReplayMode>.Instance.Ingot.ToString();
        }

        #region Register Update

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();

            // Both handlers must be removed again in CancelUpdateHandler; otherwise the closed
            // view keeps reacting to mode events.
            Singleton<RedPacketReplayMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RedPacketReplayMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<RedPacketReplayMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RedPacketReplayMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        #endregion Register Update
        
        #region http事件
        /// <summary>
        /// Clears every sub-view along with this view, because they hold references into this
        /// view's hierarchy.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            Singleton<SubReadyView>.Instance.Clear();
            Singleton<SubWaitingView>.Instance.Clear();
            Singleton<SubGivingView>.Instance.Clear();
            Singleton<SubRobbingView>.Instance.Clear();
            Singleton<SubResultView>.Instance.Clear();
        }

        /// <summary>
        /// 关闭界面重新加载
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();

            // Tells the server the player is leaving only when the mode still has a room leader
            // recorded; after QuitSuccess that leader is 0 and no exit is sent.
            if (Singleton<RedPacketReplayMode>.Instance.IsInRoom())
            {
                Singleton<RedPacketReplayControl>.Instance.Exit();
            }

            // Closing the room always returns to the room entry screen.
            Singleton<RedPacketReplayEnterView>.Instance.OpenView();
        }

        #endregion http事件

        #region Update

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Events from any other mode share these handlers and are ignored.
            if (sender == Singleton<RedPacketReplayMode>.Instance)
            {
                if (code == RedPacketReplayMode.UPDATE_PLAYER_STATE)
                {
                    Singleton<SubReadyView>.Instance.UpdatePlayerState(param as global::com.game.Public.core.Tuple<ulong, byte>);
                }
                else if (code == RedPacketReplayMode.UPDATE_GIVING_RED_PACKET)
                {
                    // Each parameterised event first switches the visible phase and then fills it,
                    // so that data always lands in the sub-view being shown.
                    show(ViewType.Giving);

                    Singleton<SubGivingView>.Instance.UpdateInfo(param as global::com.game.Public.core.Tuple<UInt16, byte, UInt32>);
                }
                else if (code == RedPacketReplayMode.UPDATE_WAITING_INFO)
                {

                    show(ViewType.Waiting);
                    Singleton<SubWaitingView>.Instance.UpdateInfo(param as global::com.game.Public.core.Tuple<UInt16, ulong , string,uint>);
                }
                else if (code == RedPacketReplayMode.UPDATE_RED_PACKET_INFO)
                {
                    show(ViewType.Robbing);
                    Singleton<SubRobbingView>.Instance.UpdateInfo(param as global::com.game.Public.core.Tuple<ulong, string, byte, string>);
                }
                else if (code == RedPacketReplayMode.UPDATE_ROUND_RESULT_INFO)
                {
                    show(ViewType.Result);

                    Singleton<SubResultView>.Instance.UpdateInfo(param as global::com.game.Public.core.Tuple<UInt32,byte, List<PChainPlayer>>);
                }
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            if (sender == Singleton<RedPacketReplayMode>.Instance)
            {
                
                // Besides the player slots, the title is rebuilt from the current room id.
                if (code == RedPacketReplayMode.UPDATE_ROOM_PLAYERS)
                {
                    Singleton<SubReadyView>.Instance.UpdatePlayers(Singleton<RedPacketReplayMode>.Instance.ListRoomPlayer);

                    labelTitle.text = string.Format(LanguageManager.GetWord("RedPacketReplayRoomView_100"), Singleton<RedPacketReplayMode>.Instance.RoomId);
                }
                else if (code == RedPacketReplayMode.UPDATE_RECORD)
                {
                    updateRecord(Singleton<RedPacketReplayMode>.Instance.ListRecord);
                }
                else if (code == RedPacketReplayMode.UPDATE_INGOT)
                { 
                    updateIngot();
                }
                else if (code == RedPacketReplayMode.UPDATE_ROB_SUCCESS)
                {
                    Singleton<SubRobbingView>.Instance.RobSuccess();
                }
                else if (code == RedPacketReplayMode.UPDATE_INGOT_LACK)
                {
                    Singleton<SubGivingView>.Instance.IngotLack();
                }
            }
        }

        /// <summary>
        /// Syncs the grid to the record list by reusing existing rows, cloning the template for new
        /// ones and hiding surplus rows, so rows are never destroyed. For example, 3 records
        /// against 5 children fills rows 0–2 and hides rows 3 and 4.
        /// </summary>
        void updateRecord(List<global::com.game.Public.core.Tuple<ushort, string, uint, List<PChainPlayer>,ulong>> records)
        {
            int listCountCache=records.Count;
            int childCountCache =grids.transform.childCount;
            // Looping to the larger count covers both growing and shrinking the list in one pass.
            int max = Math.Max(listCountCache, childCountCache);
            for (int i = 0; i < max; i++)
            {
                if (i >= listCountCache)
                {
                    grids.transform.GetChild(i).gameObject.SetActive(false);
                    continue;
                }
                else if(i>=childCountCache)
                {
                    // The clone may copy a template that was hidden earlier; setRecordInfo
                    // reactivates it.
                    GameObject go = NGUITools.AddChild(grids.gameObject, recordTemplate);

                    setRecordInfo(go,records[i]);
                }
                else
                {
                    setRecordInfo(grids.transform.GetChild(i).gameObject,records[i]);
                }
            }
            
            // Reposition must follow the row changes so that newly added or reactivated rows get
            // their grid positions.
            grids.Reposition();

            // With two or fewer records the list is left where it is and no scroll is applied.
            if (records.Count <= 2)
            {
                return;
            }

            // The offset is the target position minus the current one, so repeated calls do not
            // pile up. The target is (count − 2) rows below the resting Y. For example, with itemH
            // 100 and 4 records at the resting position, the offset is 200; a later call with 5
            // records moves only a further 100.
            Vector2 offset = new Vector2(0,(records.Count-2)*itemH-svRecords.transform.localPosition.y+svRecordsY);

            svRecords.MoveRelative(offset);
        }

        /// <summary>
        /// Tuple fields are used as: item1 round, item2 sender name, item3 total amount, item4
        /// players who grabbed, item5 id of the best grabber.
        /// </summary>
        void setRecordInfo(GameObject go,global::com.game.Public.core.Tuple<ushort, string, uint, List<PChainPlayer>,ulong> tuple)
        {
            //将本层设为可见
            go.SetActive(true);
            NGUITools.FindInChild<UILabel>(go, "round").text = string.Format(LanguageManager.GetWord("RedPacketReplayRoomView_200"), tuple.item1);

            // The header line takes the sender name and the coloured total; each player line below
            // it takes a name and an amount.
            string infoText = string.Format(ColorUtils.GetColorText("[8f602f]",LanguageManager.GetWord("RedPacketReplayRoomView_300")),
                                         tuple.item2,
                                         ColorUtils.GetColorText("[4e321e]", tuple.item3.ToString()))
                                        + "\n";

            foreach (var item in tuple.item4)
            {
                // Only the player whose id equals the record's best id gets the extra localized
                // marker added to their line.
                string best= item.id == tuple.item5 ? LanguageManager.GetWord("RedPacketReplayRoomView_400") : string.Empty;

                infoText += string.Format(ColorUtils.GetColorText("[8f602f]", "{0}：{1}"+best),
                                     item.name,
                                     ColorUtils.GetColorText("[4e321e]", item.grabSilver.ToString()))+"\n";
            }

            NGUITools.FindInChild<UILabel>(go, "info").text = infoText;
        }

        #endregion Update

        #region OpenView

        /// <summary>
        /// The plain OpenView only logs an error, because the view cannot decide which phase to
        /// show without a ViewType.
        /// </summary>
        public override void OpenView()
        {
            UnityEngine.Debug.LogError("请调用OpenView(ViewType.xxx)");
        }

        /// <summary>
        /// The type must be stored before base.OpenView, because the open sequence ends in
        /// HandleAfterOpenView, which reads vType.
        /// </summary>
        public void OpenView(ViewType type)
        {
            vType = type;

            base.OpenView();
        }

        ViewType vType;
        public enum ViewType
        {
            Ready,
            Waiting,
            Giving,
            Robbing,
            Result
        }
        #endregion OpenView

        #region Function

        /// <summary>
        /// Each sub-view gets Open(true) or Open(false), so exactly one is visible and the others
        /// are hidden.
        /// </summary>
        void show(ViewType type)
        {
            Singleton<SubReadyView>.Instance.Open(type == ViewType.Ready);
            Singleton<SubWaitingView>.Instance.Open(type == ViewType.Waiting);
            Singleton<SubGivingView>.Instance.Open(type == ViewType.Giving);
            Singleton<SubRobbingView>.Instance.Open(type == ViewType.Robbing);
            Singleton<SubResultView>.Instance.Open(type == ViewType.Result);
        }

        #endregion Function

        #endregion Function
    }
}
