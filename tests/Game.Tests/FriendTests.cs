using Com.Game.Module.Friend;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FriendTests
    {
        [Fact]
        public void FriendViewListsTheFriendsTheServerSends()
        {
            // One friend: "rose" (20002), job 2, level 40, online, vip 1, fight point 900; no requests.
            GameServer.Server server = Client.Serve(Client.World +
                "on 7.1\nreply 7.1 [ u32 5 str rose u64 20002 u8 2 u16 40 u32 1 u8 1 u64 900 ] [ ]\non 7.20\nreply 7.20 [ ]\n");
            try
            {
                Client.EnterWorld(server);
                FriendMode mode = Singleton<FriendMode>.Instance;
                Singleton<FriendControl>.Instance.OpenView();
                IView view = Reach.View("Com.Game.Module.Friend.FriendView");
                Transform ui = null;
                Client.Frames(() => view.IsOpened && mode.IsFriendListInit);
                EngineLoop.Frames(2);
                ui = view.gameObject.transform;

                Assert.Equal("rose", mode.findFriend(20002).name);
                GameObject row = null;
                foreach (Transform t in ui.Find("left/ScrollView/Grid"))
                    if (t.name == "20002") row = t.gameObject;
                Assert.True(row.activeSelf);
                Assert.Equal("[4e321e]rose[-]", row.transform.Find("name").GetComponent<UILabel>().text);
                Assert.False(row.transform.Find("btn_del").gameObject.activeSelf);
                Assert.False(ui.Find("left/none").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
