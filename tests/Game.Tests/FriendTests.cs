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
            // One friend: "rose" (30003), job 2, level 40, online, vip 1, fight point 900; no requests.
            GameServer.Server server = Client.Serve(Client.World +
                "on 7.1\nreply 7.1 [ u32 5 str rose u64 30003 u8 2 u16 40 u32 1 u8 1 u64 900 ] [ ]\non 7.20\nreply 7.20 [ ]\n");
            try
            {
                Client.EnterWorld(server);
                FriendMode mode = Singleton<FriendMode>.Instance;
                FriendView view = Singleton<FriendView>.Instance;
                // The emoticons were set up on entering by a first open that closes at once.
                Client.Frames(() => view.gameObject != null && !view.IsOpened);
                Singleton<FriendControl>.Instance.OpenView();
                Transform ui = null;
                Client.Frames(() => view.IsOpened && mode.findFriend(30003) != null);
                EngineLoop.Frames(2);
                ui = view.gameObject.transform;

                Assert.Equal("rose", mode.findFriend(30003).name);
                GameObject row = null;
                foreach (Transform t in ui.Find("left/ScrollView/Grid"))
                    if (t.name == "30003") row = t.gameObject;
                Assert.True(row.activeSelf);
                Assert.Equal("[4e321e]rose[-]", row.transform.Find("name").GetComponent<UILabel>().text);
                Assert.False(row.transform.Find("btn_del").gameObject.activeSelf);
                Assert.False(ui.Find("left/none").gameObject.activeSelf);
                EngineLoop.click(ui.Find("btn_close").gameObject);
                Assert.False(view.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void SearchingAPlayerListsWhomTheServerFindsAndWaitsBeforeTheNext()
        {
            // "roger" (30004), job 1, level 20, vip 0, fight point 500 is found.
            GameServer.Server server = Client.Serve(Client.World + "on 7.1\nreply 7.1 [ ] [ ]\non 7.20\nreply 7.20 [ ]\n" +
                "on 7.19\nreply 7.19 u16 0 [ u64 30004 str roger u8 1 u16 20 u8 0 u64 500 ]\n");
            try
            {
                Client.EnterWorld(server);
                FriendMode mode = Singleton<FriendMode>.Instance;
                FriendView view = Singleton<FriendView>.Instance;
                Client.Frames(() => view.gameObject != null && !view.IsOpened);
                Singleton<FriendControl>.Instance.OpenView();
                Client.Frames(() => view.IsOpened && mode.IsFriendListInit);
                Transform ui = view.gameObject.transform;
                UIInput input = ui.Find("left/txt_found").GetComponent<UIInput>();
                input.label = input.gameObject.AddComponent<UILabel>(); // the prefab's input has its label
                input.value = "ro";
                EngineLoop.click(ui.Find("left/btn_search").gameObject);
                Client.Frames(() => mode.findSearchResult(30004) != null);
                EngineLoop.Frames(2);

                GameObject row = null;
                foreach (Transform t in ui.Find("left/ScrollView/Grid"))
                    if (t.name == "30004" && t.gameObject.activeSelf) row = t.gameObject;
                Assert.Equal("[4e321e]roger[-]", row.transform.Find("name").GetComponent<UILabel>().text);
                Assert.True(ui.Find("left/btn_back").gameObject.activeSelf);

                // A second search within 3 s is refused with the seconds left.
                EngineLoop.click(ui.Find("left/btn_search").gameObject);
                Assert.Contains("FriendRecommendListView_500", EngineLoop.Dump("ViewTree/TopUILabyer"));
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
