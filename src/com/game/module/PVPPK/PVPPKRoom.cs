/*
 * Shows a two-seat PvP room, keeps its seats, buttons and start countdown in step with PVPPKMode,
 * and sends player actions to PVPPKControl. PVPPKMode raises update codes that either rebuild the
 * seats or start or stop the countdown. UpdateInfo rebuilds both seats from the room's player list
 * and decides which buttons appear. PVPPKPlayCountDown reschedules itself once a second through
 * vp_Timer until the stored start time is reached. Closing the view cancels the countdown and
 * releases each seat's role model.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.cmd;
using com.net;
using Proto;
using com.game.data;
using UnityEngine;
using Com.Game;
using Com.Game.Utils;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
namespace com.game.module.PVPPK
{
    public class PVPPKRoom : BaseView<PVPPKRoom>
    {
        /// <summary>
        /// Pool of seat items. Only the first two pooled items are used as seats.
        /// </summary>
        private ItemAsynCreater grid;
        private Button btn_close;

        private UILabel lab_title;
        private Button btn_quit;
        private Button btn_start;
        private Button btn_invite;

        private UILabel lab_ds;

        public override string url { get { return "UI/PVPPK/PKRoom.assetbundle"; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override ViewType viewType { get { return ViewType.CityView; } }


        protected override void Init()
        {
            grid = this.FindChild("grid").AddComponent<ItemAsynCreater>();
            grid.itemTemplete = NGUITools.FindChild(grid.gameObject, "item");

            btn_close = this.FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(GameObject e)
            {
                CloseView();
            };

            lab_title = this.FindInChild<UILabel>("lab_title");
            btn_quit = this.FindInChild<Button>("btn_quit");
            btn_start = this.FindInChild<Button>("btn_start");
            btn_invite = this.FindInChild<Button>("btn_invite");

            lab_ds = this.FindInChild<UILabel>("lab_ds");
            // The countdown label stays hidden until a countdown actually runs.
            NGUITools.SetActive(lab_ds, false);

            btn_quit.onClick = OnQuitRoom;
            btn_start.onClick = OnStart;
            btn_invite.onClick = OnInvite;
        }

        /// <summary>
        /// Reopening the view while PKStartTime is still ahead picks the countdown back up from the
        /// remaining time.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateInfo();

            if (Time.time <= Singleton<PVPPKMode>.Instance.PKStartTime)
            {
                PVPPKPlayCountDown();
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PVPPKMode>.Instance.dataUpdatedWithParam += this._dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PVPPKMode>.Instance.dataUpdatedWithParam -= this._dataUpdatedWithParam;
        }

        /// <summary>
        /// Code 2000 redraws the room, 3000 starts the countdown display and 4000 cancels it. Any
        /// other code is ignored.
        /// </summary>
        private void _dataUpdatedWithParam(object sender, int code, object param)
        {

            switch (code)
            {
                case 2000:
                    UpdateInfo();
                    break;
                case 3000:
                    PVPPKPlayCountDown();
                    break;
                case 4000:
                    CancelCountDown();
                    break;
            }

        }

        private void UpdateInfo()
        {
            lab_title.text = string.Format(LanguageManager.GetWord("PVPPKRoom_100"), Singleton<PVPPKMode>.Instance.roomID);

            List<PCustomDataType.PPkPlayer> listPlayer = Singleton<PVPPKMode>.Instance.myRoomInfo;

            //记录数量变化，当房间人数减少时，清倒计时，避免房间不满2都还能开始
            if (listPlayer.Count < 2)
            {
                CancelCountDown();
            }

            // Hides every pooled item first, so only the two seats filled below end up visible.
            grid.SetItemListActive(false);
            // There are always two seats. A seat with no matching player shows its empty state
            // through SetNone.
            for (int i = 0; i < 2; i++)
            {
                PVPPKRoomPlayerView player = grid.GetPoolItem<PVPPKRoomPlayerView>(i);
                if (listPlayer.Count > i)
                {
                    player.SetInfo(listPlayer[i]);
                }
                else
                {
                    player.SetNone();
                }
            }
            grid.Reposition();


            // The invite button shows only while the room has fewer than two players.
            btn_invite.SetActive(listPlayer.Count < 2);

            //开始按钮，只有房主才可以
            if (Singleton<PVPPKMode>.Instance.RoomOwnerID == MeVo.instance.Id)
            {
                // This reads the invite button's active state, so it must come after the invite
                // button is set. The owner sees start only when invite is hidden, which means the
                // room is full.
                btn_start.SetActive(true && !btn_invite.gameObject.activeInHierarchy);
            }
            else
            {
                btn_start.SetActive(false);
            }
        }

        /// <summary>
        /// Each call redraws one tick and schedules the next call one second later. The chain ends
        /// when the remaining time reaches zero or goes negative.
        /// </summary>
        private void PVPPKPlayCountDown()
        {
            if (gameObject == null || lab_ds == null)
                return;

            // Truncates toward zero. For example, PKStartTime 105.7 and Time.time 100.2 give 5.5,
            // which becomes 5.
            int secondsLeft = (int)(Singleton<PVPPKMode>.Instance.PKStartTime - Time.time);
            // A start time of 0 means no countdown is set, so the label is hidden.
            if (secondsLeft < 0 || Singleton<PVPPKMode>.Instance.PKStartTime == 0)
            {
                NGUITools.SetActive(lab_ds, false);
                return;
            }

            NGUITools.SetActive(lab_ds, true);
            TweenScale tween = lab_ds.GetComponent<TweenScale>();
            tween.ResetToBeginning();
            tween.PlayForward();
            lab_ds.text = secondsLeft.ToString();
            // At zero, "0" stays on screen for one more second and is then hidden by the delayed
            // callback.
            if (secondsLeft > 0)
            {
                vp_Timer.In(1, PVPPKPlayCountDown);
            }
            else
            {
                vp_Timer.In(1, delegate()
                {
                    if (lab_ds != null)
                    {
                        NGUITools.SetActive(lab_ds, false);
                    }
                });
            }

        }
        private void OnQuitRoom(GameObject go)
        {
            Singleton<PVPPKControl>.Instance.ReqQuitRoom();
        }

        private void OnStart(GameObject go)
        {
            Singleton<PVPPKControl>.Instance.ReqPKStart();
        }

        private void OnInvite(GameObject go)
        {
            Singleton<PVPPKControl>.Instance.ReqInvite();
        }

        /// <summary>
        /// Used when the room drops below two players, on code 4000, and before closing.
        /// </summary>
        private void CancelCountDown()
        {
            NGUITools.SetActive(lab_ds, false);
            vp_Timer.CancelAll("PVPPKPlayCountDown");
        }

        /// <summary>
        /// Each pooled seat holds a role model that must be released here.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            CancelCountDown();

            foreach (GameObject o in grid.itemList)
            {
                o.GetComponent<PVPPKRoomPlayerView>().Dispose();
            }
        }
    }

}
