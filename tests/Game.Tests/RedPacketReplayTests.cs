/*
 * Exercises the red packet replay rooms against the shipped script: listing and joining rooms from
 * the hall, a leader's round, inviting and kicking, readying in another's room, and the
 * diamond-to-ingot exchange. The mode and views are reached by type name through Reach. Join opens
 * the hall from the experience screen's third tab and enters a room by its row, waiting for the
 * ready button. Leave closes every view these tests can leave open, from the top dialogs down to
 * the experience screen, and each test calls it in finally before stopping its server.
 */
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shares the AppNet collection, so these tests run one after another.
    /// </summary>
    [Collection("AppNet")]
    public class RedPacketReplayTests
    {
        [Fact]
        public void RedPacketReplayHallShowsTheRoomsTheServerListsAndJoinsOne()
        {
            // Shipped: 150 ingots on entering; rooms 12 (3 of 5 players) and 14 (1 of 5); joining 12
            // puts "hero" in it. The experience screen's third tab lists the hall (196).
            GameServer.Server server = Client.Serve(Client.Shipped);
            const string room = "ViewTree/MiddleLayer/RedPacketReplayRoomView";
            const string view = "ViewTree/MiddleLayer/RedPacketReplayEnterView";
            try
            {
                Client.EnterWorld(server);
                ExperienceTests.Join(196, "ckb_jjkq");
                // The hall stays hidden until the room list comes.
                Client.Frames(() => EngineLoop.Find(view) != null && EngineLoop.Find(view).activeSelf);

                // Reads the mode's ListRoom by reflection. Row 0 is room 12, with 3 players.
                var rooms = (System.Collections.Generic.List<PCustomDataType.PChainRoom>)Reach.Get(Reach.Instance("com.game.module.RedPacketReplay.RedPacketReplayMode"), "ListRoom");
                Assert.Equal(3, rooms[0].num);
                Assert.True(EngineLoop.Find(view + "/rooms/grids/12").activeSelf);
                Assert.True(EngineLoop.Find(view + "/rooms/grids/14").activeSelf);
                // One row per listed room, named by room id, so two rooms give exactly two
                // children.
                Assert.Equal(2, EngineLoop.Find(view + "/rooms/grids").transform.childCount);

                EngineLoop.click(EngineLoop.Find(view + "/rooms/grids/12/btn"));
                Client.Frames(() => EngineLoop.Find(room) != null);
                // RoomId is a ushort and Reach.Get returns it boxed, so the expected value is
                // cast; a boxed int 12 would not be equal.
                Assert.Equal((ushort)12, Reach.Get(Reach.Instance("com.game.module.RedPacketReplay.RedPacketReplayMode"), "RoomId"));
                // Entering the room destroys the hall.
                Assert.Null(EngineLoop.Find(view));
                Assert.Equal("150", EngineLoop.Find(room + "/ingotNum").GetComponent<UILabel>().text);
            }
            finally
            {
                Reach.View("Assets.Scripts.com.game.module.RedPacketReplay.RedPacketReplayRoomView").CloseView();
                Reach.View("com.game.module.RedPacketReplay.RedPacketReplayEnterView").CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        /// <summary>
        /// Root of the room view, with a trailing slash so child paths can be appended to it.
        /// </summary>
        const string Room = "ViewTree/MiddleLayer/RedPacketReplayRoomView/";

        /// <summary>Opens the hall from the experience screen's third tab and joins the room by its row.</summary>
        static void Join(string room)
        {
            ExperienceTests.Join(196, "ckb_jjkq");
            // The room's row is named by its id, so Join("12") taps room 12's button.
            Client.TapShown("ViewTree/MiddleLayer/RedPacketReplayEnterView/rooms/grids/" + room + "/btn");
            // Waits for the ready button, so callers may tap into the room at once.
            Client.Shown(Room + "ready/btnReady");
        }

        static void Leave()
        {
            Reach.View("com.game.module.RedPacketReplay.RedPacketReplayEndView").CloseView();
            Reach.View("com.game.module.RedPacketReplay.RedPacketReplayExchangeView").CloseView();
            Reach.View("Assets.Scripts.com.game.module.RedPacketReplay.RedPacketReplayRoomView").CloseView();
            Reach.View("com.game.module.RedPacketReplay.RedPacketReplayEnterView").CloseView();
            Singleton<ExperienceView>.Instance.CloseView();
        }

        /// <summary>
        /// Unlike Text in the other duel and red packet tests, this takes the full path.
        /// </summary>
        static string Text(string path) => EngineLoop.Find(path).GetComponent<UILabel>().text;

        [Fact]
        public void TheLeaderStartsARoundGivesGrabsAndSeesTheGamesEnd()
        {
            // Shipped: the leader's start (91.16) has him give 2 packets of 100 (91.7); giving (91.8) shows his
            // packet (91.9, 91.10); his grab (91.11) gets 60 of the 100 (91.13), 110 ingots, and the end (91.14).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Join("12");
                Client.Tap(Room + "ready/btnReady");
                Client.TapShown(Room + "giving/redpacket/btnGive");
                Assert.Equal("2", Text(Room + "giving/redpacket/num"));
                Assert.Equal("100", Text(Room + "giving/redpacket/ingot"));
                Client.TapShown(Room + "robbing/redpacket/btnGive");
                Assert.Equal("hero", Text(Room + "robbing/redpacket/name"));
                Client.Shown("ViewTree/TopLayer/RedPacketReplayEndView/content");

                // After the end, the robbing panel is hidden and the result lists the grabs: the
                // player's 60 in row 0 and rose in row 1.
                Assert.False(EngineLoop.Find(Room + "robbing").activeSelf);
                Assert.Equal("60", Text(Room + "result/redpacket/items/0/num"));
                Assert.Equal("rose", Text(Room + "result/redpacket/items/1/name"));
                // 150 ingots on entering, minus the 100 given, plus the 60 grabbed, leaves 110.
                Assert.Equal("110", Text(Room + "ingotNum"));
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheLeaderInvitesRoseAndSendsHerOffAndInRoseRoomHeroGetsReady()
        {
            // Shipped: an invite (91.5) shows its chat line and rose joins (91.4); the leader's kick (91.15)
            // sends her off. In room 14, rose's, hero's ready (91.6) marks him ready.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string seats = Room + "ready/players/items/";
            try
            {
                Join("12");
                Client.Tap(seats + "0#0/btnInvite");
                // Rose's seat is named by her id, 20002. Her kick button becoming active means she
                // has joined and the player leads the room.
                Client.Frames(() => EngineLoop.Find(seats + "20002/info/btnKick")?.activeInHierarchy == true);
                // chatList[^1] is the newest chat line, the one the invite added.
                Assert.Contains("RedPacketReplayControl_500", Singleton<Com.Game.Module.Chat.ChatMode>.Instance.chatList[^1].content);
                Assert.Equal("rose", Text(seats + "20002/info/name"));
                Client.Tap(seats + "20002/info/btnKick");
                // The kick removes her seat, so the wait ends when its path no longer exists.
                Client.Frames(() => EngineLoop.Find(seats + "20002") == null);
                Assert.Null(EngineLoop.Find(seats + "20002"));
                // Its close goes back to the hall (91.3 again).
                Client.Tap(Room + "btn_close");
                Client.TapShown("ViewTree/MiddleLayer/RedPacketReplayEnterView/rooms/grids/14/btn");
                Client.Shown(Room + "ready/btnReady");
                // In rose's room the player does not lead, so the kick button on his own seat
                // (10001) stays hidden.
                Assert.False(EngineLoop.Find(seats + "10001/info/btnKick").activeSelf);
                Client.Tap(Room + "ready/btnReady");
                Client.Frames(() => Text(seats + "10001/info/state") == "SubReadyView_1100");
                Assert.Equal("SubReadyView_1100", Text(seats + "10001/info/state"));
                // Once he is ready, the button's label changes to the SubReadyView_300 text.
                Assert.Equal("SubReadyView_300", Text(Room + "ready/btnReady/label"));
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AJoinShortOfIngotsRunsOnceTheExchangeBringsThem()
        {
            // 50 ingots (pushed after the shipped 150): joining room 12 opens the exchange; its btnExchangeIngot (91.1)
            // brings 250 ingots, so the join waiting for them goes out (91.4) and the room opens.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "push 91.2 u32 50\n");
            try
            {
                ExperienceTests.Join(196, "ckb_jjkq");
                Client.TapShown("ViewTree/MiddleLayer/RedPacketReplayEnterView/rooms/grids/12/btn");
                Client.TapShown("ViewTree/TopLayer/IngotExchangeView/btnExchangeIngot");
                Client.Shown(Room + "ready/btnReady");
                Assert.Equal("250", Text(Room + "ingotNum"));
                // The exchange window is destroyed once the join has gone through.
                Assert.Null(EngineLoop.Find("ViewTree/TopLayer/IngotExchangeView"));
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRoomsExchangeTurnsDiamondsIntoIngots()
        {
            // Shipped: 1000 may be exchanged today (91.18); the room's exchange starts at 100 diamonds, its
            // + and - step by 100, and btnExchangeIngot (91.1) gets 100 ingots: 250, 1100 diamonds.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/TopLayer/IngotExchangeView/";
            try
            {
                Join("12");
                Client.Tap(Room + "btnExchange");
                Client.Shown(view + "diam2ingot/btnA");
                Assert.Equal("100", Text(view + "diam2ingot/num"));
                Client.Tap(view + "diam2ingot/btnA");
                // btnA adds 100 to the starting 100, so the ingots to get read 200. btnR then
                // brings it back to 100.
                Assert.Equal("200", Text(view + "ingotNum"));
                Client.Tap(view + "diam2ingot/btnR");
                Client.Tap(view + "btnExchangeIngot");
                // Waits on both the label and MeVo's diamonds, because the balance and the label
                // update separately: 150 + 100 = 250 ingots.
                Client.Frames(() => Text(view + "ingot") == "250" && com.game.vo.MeVo.instance.diamond == 1100);

                Assert.Equal("250", Text(view + "ingot"));
                Assert.Equal("1100", Text(view + "diam"));
                Assert.Equal("250", Text(Room + "ingotNum"));
            }
            finally
            {
                Leave();
                Client.Stop(server);
            }
        }
    }
}
