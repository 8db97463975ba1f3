using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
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

                var rooms = (System.Collections.Generic.List<PCustomDataType.PChainRoom>)Reach.Get(Reach.Instance("com.game.module.RedPacketReplay.RedPacketReplayMode"), "ListRoom");
                Assert.Equal(3, rooms[0].num);
                Assert.True(EngineLoop.Find(view + "/rooms/grids/12").activeSelf);
                Assert.True(EngineLoop.Find(view + "/rooms/grids/14").activeSelf);
                Assert.Equal(2, EngineLoop.Find(view + "/rooms/grids").transform.childCount);

                EngineLoop.click(EngineLoop.Find(view + "/rooms/grids/12/btn"));
                Client.Frames(() => EngineLoop.Find(room) != null);
                Assert.Equal((ushort)12, Reach.Get(Reach.Instance("com.game.module.RedPacketReplay.RedPacketReplayMode"), "RoomId"));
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
    }
}
