/*
 * Drives the rank screens through their buttons against a scripted game server. Each test enters
 * the shipped world with Client.EnterWorld, taps nodes by their path in the view tree, and waits
 * frames until an awaited node exists. It then checks the labels and sprites the views drew from
 * the server's answers. The views are singletons, so each test closes the ones it opened, and it
 * stops its server in a finally block whatever the outcome.
 */
using com.game.module.test;
using Com.Game.Module.TopList;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, so this class never overlaps the other
    /// classes that share the AppNet collection.
    /// </summary>
    [Collection("AppNet")]
    public class TopListTests
    {
        /// <summary>
        /// Path of the main screen's rank button, tapped by both the filled-rank test and the
        /// empty-rank test.
        /// </summary>
        private const string Button = "ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_paihang";

        [Fact]
        public void RankButtonOpensTheRoleRankWithTheServersRolesAndThePlayersPlace()
        {
            // The returned server belongs to this test alone, and Client.Stop in the finally block
            // ends it even when an assertion fails.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                TopListView view = Singleton<TopListView>.Instance;
                Client.Tap(Button);
                // Rows are named by a four-digit index from 0000, so waiting for 0001 means at
                // least two rows have been drawn before anything is read.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/TopListView/role/right/container/oncenter/0001") != null);

                // "rival" first with 1500, the player second, marked as the player's own row.
                Transform rows = view.gameObject.transform.Find("role/right/container/oncenter");
                // The name is wrapped in the label's markup, [u] before the text and [-] after it,
                // so the full marked-up string is compared.
                Assert.Equal("[u]rival[-]", rows.Find("0000/name").GetComponent<UILabel>().text);
                Assert.Equal("1500", rows.Find("0000/zhanli").GetComponent<UILabel>().text);
                // Row 0001 is the player's, so its background sprite is the one that marks a row
                // as the player's own.
                Assert.Equal("liebiaodi3", rows.Find("0001/bg").GetComponent<UISprite>().spriteName);
                // The self area's number shows the player's place, 2, taken from the same answer
                // that filled the rows.
                Assert.Equal("2", view.gameObject.transform.Find("role/right/self/numvalue").GetComponent<UILabel>().text);
                // The none object stays hidden while the rank has rows; the empty-rank test below
                // expects the opposite.
                Assert.False(view.noneObj.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheOpenServerRankingsPetRowOpensThePetRankWhoseFirstPetShowsItsWornPieceWithoutButtons()
        {
            // The pet activity (SysListActivityVo 20021) shows btn_kfhd; its look asks rank 21 (20.1), "rival"'s Rex first.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Path prefix of the pet rank's part inside TopListView.
            const string pet = "ViewTree/MiddleLayer/TopListView/pet/";
            // Path prefix of the pet operation window that btn_show opens over the rank.
            const string op = "ViewTree/HighLayer/TrumpOperationView/trumpOperation/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_kfhd");
                // Client.Shown returns the node once it is showing, and the title holds the
                // key-formed name of activity 20021, so the pet activity is the one first on
                // screen.
                Assert.Equal("listactivity_20021", Client.Shown("ViewTree/MiddleLayer/TopListActivitiesView/activities/title").GetComponent<UILabel>().text);
                // The look button opens TopListView on the pet rank; the next line waits until two
                // rows of it exist.
                Client.TapShown("ViewTree/MiddleLayer/TopListActivitiesView/activities/look");
                Client.Frames(() => EngineLoop.Find(pet + "right/container/oncenter/0001") != null);
                Assert.Equal("[00d124]Rex[-]", Client.Shown(pet + "right/container/oncenter/0000/petName").GetComponent<UILabel>().text);
                // Unlike the row, the left panel's name carries the pet's level before it, here
                // Lv.20.
                Assert.Equal("[00d124]Lv.20 Rex[-]", Client.Shown(pet + "left/top/name").GetComponent<UILabel>().text);
                Client.TapShown(pet + "left/btn_show");
                Client.TapShown(op + "function/equip");
                // Place 1 of the equip tab holds the shown pet's worn piece, and tapping it opens
                // that piece's tips.
                Client.TapShown(op + "equip/left/1");
                Assert.Equal("[1094e9]item_100401[-]", Client.Shown("ViewTree/TopUILabyer/PetEquipTipsView/lab_name").GetComponent<UILabel>().text);
                // The tips' equip button is hidden because the pet shown belongs to the ranked
                // player rather than to the player.
                Assert.False(EngineLoop.Find("ViewTree/TopUILabyer/PetEquipTipsView/btnGrid/btn_equip").activeInHierarchy);
            }
            finally
            {
                // The finally block closes the windows from the top one down to the rank view;
                // this test does not close them inside its try block.
                Singleton<PetEquipTipsView>.Instance.CloseView();
                Singleton<Com.Game.Module.Trump.TrumpOperationView>.Instance.CloseView();
                Singleton<TopListView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnActivityWithFewerRewardsHidesTheRewardsOfTheOneShownBefore()
        {
            // Shipped: the pet's activity (20021, one goods a tier) shown first, then the level's (20001, two).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Path prefix of the activities window.
            const string view = "ViewTree/MiddleLayer/TopListActivitiesView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_kfhd");
                // Activity 20001, with two goods per tier, is drawn first, so its second reward
                // cell is made and shown.
                Client.TapShown(view + "function/grid/20001");
                Assert.Equal("listactivity_20001", EngineLoop.Find(view + "activities/title").GetComponent<UILabel>().text);
                // item1 is tier 0's second goods cell, present only because 20001 has two goods
                // per tier.
                Assert.True(EngineLoop.Find(view + "activities/items/grid/0/item1").activeInHierarchy);
                Client.Tap(view + "function/grid/20021");
                Assert.Equal("listactivity_20021", EngineLoop.Find(view + "activities/title").GetComponent<UILabel>().text);
                // activeSelf reads the cell's own flag, so the check proves the view switched the
                // leftover cell off rather than hiding one of its parents.
                Assert.False(EngineLoop.Find(view + "activities/items/grid/0/item1").activeSelf);
            }
            finally
            {
                Singleton<TopListActivitiesView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnEmptyRankShowsNoneAndThePlayerOutOfIt()
        {
            // The fighting-power rank (type 1) has nobody yet and the player is not placed.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 20.1\nreply 20.1 [ ] u8 0 u8 1 u8 1\n");
            try
            {
                TopListView view = Singleton<TopListView>.Instance;
                Client.Tap(Button);
                // Ranks are keyed by type, so the wait holds until the view is open and rank 1 has
                // arrived.
                Client.Frames(() => view.IsOpened && Singleton<RankMode>.Instance.ranks.ContainsKey(1));
                // One more frame lets the view draw the rank it received before noneObj and the
                // place label are read.
                EngineLoop.Frames(1);

                Assert.Empty(Singleton<RankMode>.Instance.ranks[1].info);
                Assert.True(view.noneObj.activeSelf);
                // With no place the label holds the out-of-rank key text instead of a number.
                Assert.Equal("TopListVIew.OutRank", view.gameObject.transform.Find("role/right/self/numvalue").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
