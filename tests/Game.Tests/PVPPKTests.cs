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
            // One open room (7) of "host" with 3000 fight points.
            GameServer.Server server = Client.Serve(Client.World + "on 82.1\nreply 82.1 [ u32 7 str host u64 3000 ]\n");
            PVPPKView view = Singleton<PVPPKView>.Instance;
            PVPPKMode mode = Singleton<PVPPKMode>.Instance;
            try
            {
                Client.EnterWorld(server);
                mode.OpenView();
                Client.Frames(() => mode.roomList.Count > 0);

                Assert.True(view.IsOpened);
                Assert.Equal("host", mode.roomList[0].name);
                var rooms = view.FindChild("panel/grid").GetComponent<ItemAsynCreater>().itemList;
                // The room, then empty slots up to 8, each offering to create a room.
                Assert.Equal(8, rooms.Count);
                Assert.Contains("host", NGUITools.FindInChild<UILabel>(rooms[0], "state_pk/lab_owner").text);
                Assert.Contains("3000", NGUITools.FindInChild<UILabel>(rooms[0], "state_pk/lab_fight").text);
                Assert.False(NGUITools.FindChild(rooms[0], "btn_createRoom").activeSelf);
                Assert.True(NGUITools.FindChild(rooms[1], "btn_createRoom").activeSelf);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }
    }
}
