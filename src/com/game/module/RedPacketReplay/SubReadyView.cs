/*
 * Fills the ready room of the red packet replay, which has up to five player slots. The room
 * leader gets a start button. Every other player gets a ready/cancel toggle and a countdown, which
 * the base class runs only because init assigns countDown for non-leaders. UpdatePlayers rebuilds
 * every slot from the room list. UpdatePlayerState then finds a slot by the player id stored as
 * its GameObject name. Both paths set rType for the local player and either stop the countdown
 * through oprSuccess or refresh the text.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.core;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.RedPacketReplay
{
    internal class SubReadyView : SubRedPacketReplayBaseView<SubReadyView>
    {
        private GameObject playerTemplate;
        private UIGrid grids;
        private const byte PLAYERS_MAX = 5;

        private Button btnReady;
        private UILabel labelNum;

        private ReadyType rType;

        public enum ReadyType
        {
            NotReady,
            Ready
        }

        protected override void init()
        {
            base.init();

            // The first grid child is both the first slot and the template cloned for the rest.
            playerTemplate = NGUITools.FindChild(Go, "players/items/0");
            grids = NGUITools.FindInChild<UIGrid>(Go, "players/items");
            btnReady = NGUITools.FindInChild<Button>(Go, "btnReady");
            btnReady.onClick = onBtnReady;
            labelNum = NGUITools.FindInChild<UILabel>(Go, "num");
            labelNum.text = string.Empty;

            // The leader has no countdown, so the base class starts no timer for the leader when
            // the view is shown.
            if (!Singleton<RedPacketReplayMode>.Instance.IsRoomLeader())
            {
                countDown = redPacketReplayReadyCountDown;
            }
        }

        private void onBtnReady(GameObject go)
        {
            if (Singleton<RedPacketReplayMode>.Instance.IsRoomLeader())
            {
                Singleton<RedPacketReplayControl>.Instance.Begin();
            }
            else
            {
                // Toggles against the current state: a ready player sends Cancel, anyone else
                // sends Ready.
                Singleton<RedPacketReplayControl>.Instance.Ready(rType == ReadyType.Ready ? RedPacketReplayControl.OprReady.Cancel : RedPacketReplayControl.OprReady.Ready);
            }
        }

        protected override void handleAfterShow()
        {
            base.handleAfterShow();

            Singleton<SubReadyView>.Instance.UpdatePlayers(Singleton<RedPacketReplayMode>.Instance.ListRoomPlayer);
        }

        protected override void setCdText(bool read = false)
        {
            if (Singleton<RedPacketReplayMode>.Instance.IsRoomLeader())
            {
                // The leader never sees countdown text, and the button always shows the start
                // label, whatever read says.
                bzs.text = string.Empty;
                btnReady.label.text = LanguageManager.GetWord("SubReadyView_100");
                return;
            }

            base.setCdText(read);

            if (read)
            {
                bzs.text = LanguageManager.GetWord("SubReadyView_200");
                btnReady.label.text = LanguageManager.GetWord("SubReadyView_300");
            }
            else
            {
                btnReady.label.text = LanguageManager.GetWord("SubReadyView_400");

                // The timer is registered under the callback's method name, so this tells a
                // running countdown from one that has finished or been cancelled.
                if (countDown != null && vp_Timer.Contains(countDown.Method.Name))
                {
                    bzs.text = string.Format(LanguageManager.GetWord("SubReadyView_500"), cdNum.ToString());
                }
                else
                {
                    bzs.text = LanguageManager.GetWord("SubReadyView_600");
                }
            }
        }

        private void redPacketReplayReadyCountDown()
        {
            cd();
        }

        internal void UpdatePlayers(List<PChainPlayer> players)
        {
            // A null list is treated as an empty room, so every slot becomes an invite slot.
            players = players ?? new List<PChainPlayer>();

            var playerCount = players.Count;
            // childCount is read once, so the loop clones the template for each index from that
            // count up to PLAYERS_MAX. For example, with one child, slots 1 to 4 are added and
            // slot 0 is reused.
            var childCount = grids.transform.childCount;

            for (var i = 0; i < PLAYERS_MAX; i++)
            {
                if (i >= childCount)
                {
                    var go = NGUITools.AddChild(grids.gameObject, playerTemplate);
                }

                // Slots past the player count get null, which turns them into invite slots.
                setInfo(grids.transform.GetChild(i).gameObject, players.Count > i ? players[i] : null);
            }

            var meVo = players.Find(o => o.id == MeVo.instance.Id);

            if (meVo != null)
            {
                // The server state maps straight onto the enum: 0 is NotReady and 1 is Ready.
                rType = (ReadyType)meVo.state;

                if (rType == ReadyType.Ready)
                {
                    oprSuccess();
                }
                else
                {
                    setCdText();
                }
            }

            // The count shown is the list length, not the number of filled slots, so a list longer
            // than PLAYERS_MAX still shows its full length.
            labelNum.text = string.Format(LanguageManager.GetWord("SubReadyView_700"), players.Count, PLAYERS_MAX);
        }

        private void setInfo(GameObject go, PChainPlayer vo)
        {
            go.SetActive(true);

            var btnInvite = NGUITools.FindInChild<Button>(go, "btnInvite");
            var info = NGUITools.FindChild(go, "info");

            if (vo == null)
            {
                btnInvite.SetActive(true);
                btnInvite.onClick = o => Singleton<RedPacketReplayControl>.Instance.Invite(Singleton<RedPacketReplayMode>.Instance.RoomId);
                info.SetActive(false);

                // Empty slots are all named "0" so that UpdatePlayerState's id lookup cannot match
                // them.
                go.name = "0";
            }
            else
            {
                // The player id becomes the slot name; UpdatePlayerState finds the slot through
                // it, and the kick handler reads it back.
                go.name = vo.id.ToString();
                btnInvite.SetActive(false);
                info.SetActive(true);
                var btnKick = NGUITools.FindInChild<Button>(go, "info/btnKick");
                // The id is parsed from the name when the button is clicked, so a slot reused for
                // another player kicks whoever holds it then.
                btnKick.onClick = o => Singleton<RedPacketReplayControl>.Instance.Kick(ulong.Parse(go.name));

                var icon = NGUITools.FindInChild<UISprite>(go, "info/icon");
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(vo.job);
                var labelName = NGUITools.FindInChild<UILabel>(go, "info/name");
                labelName.text = vo.name;
                var labelState = NGUITools.FindInChild<UILabel>(go, "info/state");

                // Only the leader sees kick buttons, and never on the leader's own row.
                btnKick.SetActive(!Singleton<RedPacketReplayMode>.Instance.IsRoomLeader(vo.id) && Singleton<RedPacketReplayMode>.Instance.IsRoomLeader());
                // The state label's offset is 25 instead of 0 whenever the kick button is shown on
                // that row.
                Tools.SetLocalPos(labelState.transform, float.MaxValue, !Singleton<RedPacketReplayMode>.Instance.IsRoomLeader(vo.id) && Singleton<RedPacketReplayMode>.Instance.IsRoomLeader() ? 25 : 0, float.MaxValue);
                labelState.text = Singleton<RedPacketReplayMode>.Instance.IsRoomLeader(vo.id) ? LanguageManager.GetWord("SubReadyView_800") : (vo.state == 1 ? LanguageManager.GetWord("SubReadyView_900") : LanguageManager.GetWord("SubReadyView_1000"));
            }
        }

        internal void UpdatePlayerState(Tuple<ulong, byte> tuple)
        {
            // Players whose slot is not found, for example before UpdatePlayers has run, are
            // ignored.
            var playerGo = grids.FindChild(tuple.item1.ToString());

            if (playerGo != null)
            {
                var labelState = NGUITools.FindInChild<UILabel>(playerGo, "info/state");
                labelState.text = tuple.item2 == 1 ? LanguageManager.GetWord("SubReadyView_1100") : LanguageManager.GetWord("SubReadyView_1200");

                if (tuple.item1 == MeVo.instance.Id)
                {
                    rType = (ReadyType)tuple.item2;

                    if (rType == ReadyType.Ready)
                    {
                        oprSuccess();
                    }
                    else
                    {
                        setCdText();
                    }
                }
            }
        }
    }
}
