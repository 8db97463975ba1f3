using com.game.module.PVPPK;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PVPPKTests
    {
        [Fact]
        public void PkRoomListFromTheServerFillsThePVPPKView()
        {
            // Shipped: the open rooms 7 of "host" with 3000 fight points and 8 of "ann"; the experience
            // screen's third tab lists the rooms (183).
            GameServer.Server server = Client.Serve(Client.Shipped);
            PVPPKView view = Singleton<PVPPKView>.Instance;
            PVPPKMode mode = Singleton<PVPPKMode>.Instance;
            try
            {
                Client.EnterWorld(server);
                ExperienceTests.Join(183, "ckb_jjkq");
                Client.Frames(() => mode.roomList.Count > 1 && view.IsOpened && view.FindChild("panel/grid").GetComponent<ItemAsynCreater>().itemList.Count == 8);

                Assert.True(view.IsOpened);
                Assert.Equal("host", mode.roomList[0].name);
                var rooms = view.FindChild("panel/grid").GetComponent<ItemAsynCreater>().itemList;
                // The room, then empty slots up to 8, each offering to create a room.
                Assert.Equal(8, rooms.Count);
                Assert.Contains("host", NGUITools.FindInChild<UILabel>(rooms[0], "state_pk/lab_owner").text);
                Assert.Contains("3000", NGUITools.FindInChild<UILabel>(rooms[0], "state_pk/lab_fight").text);
                Assert.Contains("ann", NGUITools.FindInChild<UILabel>(rooms[1], "state_pk/lab_owner").text);
                Assert.False(NGUITools.FindChild(rooms[0], "btn_createRoom").activeSelf);
                Assert.True(NGUITools.FindChild(rooms[2], "btn_createRoom").activeSelf);

                // The first room's challenge (82.4) joins room 7: its slots show "host" and the player (82.2).
                EngineLoop.click(NGUITools.FindChild(rooms[0], "state_pk/btn_challenge"));
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/PKRoom/grid/item(Clone)#1") != null);
                Assert.Equal("80 host", EngineLoop.Find("ViewTree/MiddleLayer/PKRoom/grid/item(Clone)#0/lab_title").GetComponent<UILabel>().text);
                Assert.Equal("80 hero", EngineLoop.Find("ViewTree/MiddleLayer/PKRoom/grid/item(Clone)#1/lab_title").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<PVPPKRoom>.Instance.CloseView();
                view.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheDuelRoomsWindowOpenedAgainBuildsItsBrawlPartOnItsNewObjectWithItsRanking()
        {
            // PVPPKView is destroyed on its close; opened again, its brawl part (luan) is set up anew and,
            // shown with the window, lists the brawl's ranking (82.30: "ace", "hero") and my place (82.31: 2).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string luan = "ViewTree/MiddleLayer/PKView/luan/";
            try
            {
                ExperienceTests.Join(183, "ckb_jjkq");
                Client.TapShown("ViewTree/MiddleLayer/PKView/btn_close");
                ExperienceTests.Join(183, "ckb_jjkq");
                Client.Shown(luan + "btn_start");
                Assert.Equal("[ff7000]ace[-]", Client.Shown(luan + "panel/rankGrid/00/lab_name").GetComponent<UILabel>().text);
                Assert.Equal("[da08f3]hero[-]", EngineLoop.Find(luan + "panel/rankGrid/01/lab_name").GetComponent<UILabel>().text);
                Client.Frames(() => EngineLoop.Find(luan + "MyRankItem/lab_rank").GetComponent<UILabel>().text != "");
                Assert.Equal("[da08f3]2[-]", EngineLoop.Find(luan + "MyRankItem/lab_rank").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<PVPPKView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ACreatedRoomInvitesTakesInAGuestCountsDownSendsHimAwayAndIsLeft()
        {
            // Shipped: an empty slot's btn_createRoom (82.3) opens room 9 with the player (82.2); the invite
            // (82.20) goes to the chat and "guest" comes (82.5, the room asked again); the owner's start
            // (82.9) counts down (82.10); the expel (82.7) leaves the player alone; btn_quit (82.6) goes back
            // to the rooms.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string room = "ViewTree/MiddleLayer/PKRoom/";
            try
            {
                ExperienceTests.Join(183, "ckb_jjkq");
                Client.TapShown("ViewTree/MiddleLayer/PKView/panel/grid/item(Clone)#2/btn_createRoom");
                Assert.Equal("80 hero", Client.Shown(room + "grid/item(Clone)#0/lab_title").GetComponent<UILabel>().text);
                Client.Frames(() => Time.time >= 8f); // the invite's 8 s wait counts from the game's start
                Client.Tap(room + "btn_invite");
                Assert.Equal("80 guest", Client.Shown(room + "grid/item(Clone)#1/lab_title").GetComponent<UILabel>().text);
                Assert.Equal(9u, Singleton<PVPPKMode>.Instance.roomID);
                Client.Tap(room + "btn_start");
                Assert.Matches("^[89]$", Client.Shown(room + "lab_ds").GetComponent<UILabel>().text);
                Client.Tap(room + "grid/item(Clone)#1/btn_expel");
                Client.Frames(() => !EngineLoop.Find(room + "grid/item(Clone)#1/lab_title").activeSelf);
                Assert.False(EngineLoop.Find(room + "lab_ds").activeSelf);
                Client.TapShown(room + "btn_invite");
                Client.Tap(room + "btn_quit");
                Client.Shown("ViewTree/MiddleLayer/PKView/panel/grid/item(Clone)#2/btn_createRoom");
                Assert.False(Singleton<PVPPKRoom>.Instance.IsOpened);
            }
            finally
            {
                Singleton<PVPPKRoom>.Instance.CloseView();
                Singleton<PVPPKView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheFreeForAllsRecordTakesTheChangesThatFollowIt()
        {
            // With the room asked for on entering come the battle report (82.32: 5 players, 1 kill)
            // and its changes (82.33: kills 3, players 4, an unknown kind 9).
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 82.2\nreply 82.2 u32 0 [ ]\nreply 82.32 u8 5 u16 1\n" +
                "reply 82.33 [ u8 1 u8 3 | u8 4 u8 4 | u8 9 u8 7 ]\n");
            PVPPKMode mode = Singleton<PVPPKMode>.Instance;
            try
            {
                Client.Frames(() => mode.battleInfo?.kill == 3);

                Assert.Equal(4, mode.battleInfo.roleNum);
            }
            finally
            {
                mode.battleInfo = null;
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
