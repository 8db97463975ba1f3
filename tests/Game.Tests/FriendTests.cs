/*
 * Checks the friend window against the scripted server: opening it, deleting a stranger, lifting a
 * block from a guild member's info, and the player search. Row finds a list row by the player id
 * it is named after. A ServerLog passed to Client.Serve records requests and replies, so tests can
 * assert what was asked and when. FriendMode.IsFriendListInit is reset before opening so the wait
 * sees this test's list, not one left by an earlier test.
 */
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FriendTests
    {
        private const string View = "ViewTree/MiddleLayer/FriendView/";

        /// <summary>
        /// Only active children count, so a hidden row left in the grid reads as absent; the method
        /// returns null when no active row has that name.
        /// </summary>
        private static GameObject Row(string id)
        {
            foreach (Transform t in EngineLoop.Find(View + "left/ScrollView/Grid").transform)
                if (t.name == id && t.gameObject.activeSelf) return t.gameObject;
            return null;
        }

        [Fact]
        public void TheFriendButtonAsksForTheFriendsOnOpeningAndListsThem()
        {
            // The shipped world's friends (7.1): rose (30003, online) and lily (30005).
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                // Serve starts the logged server and EnterWorld(server) joins it, so the log
                // covers entering the world too.
                Client.EnterWorld(server);
                // No 7.1 yet: the list is asked for when the window opens, not on entering the
                // world.
                Assert.DoesNotContain("request 7.1 ", log.ToString());
                Singleton<FriendMode>.Instance.IsFriendListInit = false; // an earlier test's list and rows stay: wait for this tap's 7.1
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_friend");
                // With rose's lines read by an earlier opening, the stranger's unread lines open their tab: the friends' tab is tapped.
                Client.Frames(() => Singleton<FriendMode>.Instance.IsFriendListInit);
                if (!EngineLoop.Find(View + "left/btn_my_friend").GetComponent<UIToggle>().value) Client.Tap(View + "left/btn_my_friend");
                // Waits for lily's row, the second of the two, before checking both rows and the
                // requests sent.
                Client.Frames(() => EngineLoop.Find(View + "left/ScrollView/Grid") != null && Row("30005") != null);
                Assert.Contains("request 7.1 ", log.ToString());
                Assert.Contains("request 7.20 ", log.ToString());
                Assert.Equal("[4e321e]rose[-]", Row("30003").transform.Find("name").GetComponent<UILabel>().text);
                // The rows carry different colour markup: rose, online, in [4e321e], and lily in
                // [7c7c7c].
                Assert.Equal("[7c7c7c]lily[-]", Row("30005").transform.Find("name").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(View + "left/none").activeSelf);
                Client.Tap(View + "btn_close");
                Assert.False(Singleton<FriendView>.Instance.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AStrangersDeleteTakesHisRowAway()
        {
            // The shipped strangers (10.22): jack (30006) and jane (30007); jack's btn_del, confirmed, deletes him (10.25).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Singleton<FriendMode>.Instance.IsFriendListInit = false;
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_friend");
                Client.Frames(() => Singleton<FriendMode>.Instance.IsFriendListInit);
                if (!EngineLoop.Find(View + "left/btn_stranger").GetComponent<UIToggle>().value) Client.Tap(View + "left/btn_stranger");
                Client.Frames(() => Row("30006") != null);
                // btn_del asks through a confirm, and btn_queding sends the delete. The wait ends
                // when jack's row is no longer active.
                EngineLoop.click(Row("30006").transform.Find("btn_del").gameObject);
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => Row("30006") == null);
                Assert.Null(Row("30006"));
                // jane's row stays, so one delete removes just one row.
                Assert.NotNull(Row("30007"));
                Singleton<FriendView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBlockedMembersInfoLiftsTheBlock()
        {
            // Shipped: ann (10002) blocked (10.35); the guild member menu's btn_look shows her info (3.1), whose btn_ly lifts it
            // (10.37): the button reads "add friend" now, and its next tap asks her friendship (7.2).
            ServerLog log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string info = "ViewTree/MiddleLayer/RoleView/Property/right/btn_ly";
            try
            {
                Client.EnterWorld(server);
                // A guild is created so its member list offers ann's row and menu.
                GuildTests.CreateGuild();
                Client.Tap(GuildTests.Window + "function/ckb_member");
                Client.TapShown(GuildTests.Window + "member/memberlist/ScrolView/grid/item_0001");
                Client.TapShown(GuildTests.Window + "menu/grid/btn_look");
                // The button's label key changes from OtherPropertyView_2100 to
                // OtherPropertyView_100 once the block is lifted; the first wait also covers the
                // info arriving.
                Client.Frames(() => EngineLoop.Find(info)?.GetComponent<Button>().label.text == "OtherPropertyView_2100");
                Client.Tap(info);
                Client.Frames(() => EngineLoop.Find(info).GetComponent<Button>().label.text == "OtherPropertyView_100");
                Assert.Null(Singleton<ChatMode>.Instance.FindBlockListById(10002));
                Client.Tap(info);
                // The same button now asks for friendship, which shows as 7.2 in the log.
                Client.Frames(() => log.ToString().Contains("request 7.2 "));
                Assert.Contains("request 7.2 ", log.ToString());
            }
            finally
            {
                // The info window is closed and the guild is left even after a thrown assertion,
                // so later tests start outside a guild.
                Singleton<OtherInfoView>.Instance.CloseView();
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void SearchingAPlayerListsWhomTheServerFindsAndWaitsBeforeTheNext()
        {
            // The shipped search (7.19) finds jack (30006) and jane (30007).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_friend");
                Client.Frames(() => Singleton<FriendMode>.Instance.IsFriendListInit && EngineLoop.Find(View + "left/btn_search")?.activeInHierarchy == true);
                EngineLoop.type(EngineLoop.Find(View + "left/txt_found"), "ja");
                Client.Tap(View + "left/btn_search");
                // jane's row and an active btn_back together mark the search results as shown.
                Client.Frames(() => Row("30007") != null && EngineLoop.Find(View + "left/btn_back").activeSelf);
                Assert.Equal("[4e321e]jack[-]", Row("30006").transform.Find("name").GetComponent<UILabel>().text);
                // rose is a friend the search does not match, so her row is absent from the
                // results.
                Assert.Null(Row("30003"));
                Assert.True(EngineLoop.Find(View + "left/btn_back").activeSelf);

                // A second search within 3 s is refused with the seconds left.
                Client.Tap(View + "left/btn_back");
                EngineLoop.type(EngineLoop.Find(View + "left/txt_found"), "ja");
                Client.Tap(View + "left/btn_search");
                // Checked right after the tap with no wait, so the second search falls inside the
                // 3 s.
                Assert.Contains("FriendRecommendListView_500", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Singleton<FriendView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
