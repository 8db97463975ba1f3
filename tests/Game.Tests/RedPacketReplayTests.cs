using Assets.Scripts.com.game.consts;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RedPacketReplayTests
    {
        [Fact]
        public void RedPacketReplayHallShowsTheRoomsTheServerLists()
        {
            // Rooms 12 (3 of 5 players) and 14 (1 of 5).
            GameServer.Server server = Client.Serve(Client.World + "on 91.3\nreply 91.3 [ u32 12 u8 3 u8 5 | u32 14 u8 1 u8 5 ]\n");
            const string view = "ViewTree/MiddleLayer/RedPacketReplayEnterView";
            try
            {
                Client.EnterWorld(server);
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_RED_PACKET_REPLAY_ENTER);
                // The hall stays hidden until the room list comes.
                Client.Frames(() => EngineLoop.Find(view) != null && EngineLoop.Find(view).activeSelf);

                var rooms = (System.Collections.Generic.List<PCustomDataType.PChainRoom>)Reach.Get(Reach.Instance("com.game.module.RedPacketReplay.RedPacketReplayMode"), "ListRoom");
                Assert.Equal(3, rooms[0].num);
                Assert.True(EngineLoop.Find(view + "/rooms/grids/12").activeSelf);
                Assert.True(EngineLoop.Find(view + "/rooms/grids/14").activeSelf);
                Assert.Equal(2, EngineLoop.Find(view + "/rooms/grids").transform.childCount);
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find(view + "/btn_close"));
                Client.Stop(server);
            }
        }
    }
}
