/*
 * Exercises the silk road caravan screens against a local server with the shipped world. It sends
 * the player's own loaded caravan, loads a guild member's caravan box from the bag, and checks the
 * begin view of a caravan still cooling down. Screens are reached through helpers of other test
 * classes (ExperienceTests.Join, GuildTests.CreateGuild) or through the UI guide. Bag follows the
 * bag's stock of an item to see rewards arrive and loads leave. The last test adds its own 73.1
 * answer to the shipped script, so the caravan comes back in another status.
 */
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SilkRoadTests
    {
        /// <summary>The count of the bag's goods of that id (111: item 1001; 102: the stone 100001), none when gone.</summary>
        private static int Bag(uint id) => Com.Game.Module.Role.GoodsMode.Instance.GetPGoodsById(id)?.count ?? 0;

        private const string Road = "ViewTree/MiddleLayer/SilkRoadView/";

        [Fact]
        public void TheOwnCaravanLoadedAsksHelpAndSetsOut()
        {
            // Own caravan (10001) loading (status 2), its five boxes loaded: the experience screen's caravan row
            // opens the loading screen; btnHelp's tap asks help (73.4), btnGo sets out (73.3): the window closes and
            // the start reward (2 of item 1001) comes.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The experience screen's entry 141 is the caravan row, and it opens the loading
                // window under Road.
                ExperienceTests.Join(141);
                // The start reward's count label showing 2 means the window has been filled from
                // the server.
                Client.Frames(() => EngineLoop.Find(Road + "itemRewardAll/num")?.GetComponent<UILabel>().text == "2");
                // SilkRoadMode is reached by reflection through Reach, by its type name and its
                // GetInfo method with the caravan id as a ulong; the cast expects a PSilkRoads
                // back.
                var own = (PCustomDataType.PSilkRoads)Reach.Call(Reach.Instance("Assets.Scripts.com.game.module.SilkRoad.SilkRoadMode"), "GetInfo", 10001ul);
                Assert.Equal(5, own.boxes.Count);
                // With all five boxes loaded, btnGo is enabled.
                Assert.True(EngineLoop.Find(Road + "btnGo").GetComponent<Button>().isEnabled);
                // btnHelp gets a press followed by a release, not a Tap.
                EngineLoop.press(EngineLoop.Find(Road + "btnHelp"));
                EngineLoop.release();
                // The help answer's tip appears as the key SilkRoadControl_200 in the top layer's
                // dump.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("SilkRoadControl_200"));
                Assert.Contains("SilkRoadControl_200", EngineLoop.Dump("ViewTree/TopUILabyer"));

                Client.Tap(Road + "btnGo");
                // The 3 of item 1001 already held plus the reward's 2 gives 5.
                Client.Frames(() => Bag(111) == 5);
                // Comparing with true makes the assert pass whether the window is gone (null) or
                // only inactive.
                Assert.False(EngineLoop.Find(Road)?.activeInHierarchy == true);
                Assert.Equal("item_1001", Client.Shown("ViewTree/TopUILabyer/CommonNewItemsAlertView/grid/1(Clone)/item_name_1").GetComponent<UILabel>().text);
                // Tapping the mask dismisses the new-items alert, so it does not stay up for later
                // tests.
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
            }
            finally
            {
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AGuildMembersCaravanBoxIsLoadedFromTheBag()
        {
            // "ann" asks help for her caravan: her row's silkRoad opens it (73.1 of 10002), box 1 with 0 of 3 of
            // item 1001; btnLoad loads the bag's 3 (73.2): 5 of item 1002 come.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // CreateGuild puts "ann" in the member list as item_0001, and her row's silkRoad
                // button opens her caravan.
                GuildTests.CreateGuild();
                Client.TapShown(GuildTests.Window + "info/memberlist/ScrolView/grid/item_0001/xinxi/silkRoad");
                Client.Frames(() => EngineLoop.Find(Road + "item/num")?.GetComponent<UILabel>().text == "3");
                Client.Tap(Road + "btnLoad");
                // Loading takes all 3 of item 1001, so the bag's count falls to 0.
                Client.Frames(() => Bag(111) == 0);
                Assert.Equal("item_1002", Client.Shown("ViewTree/TopUILabyer/CommonNewItemsAlertView/grid/1(Clone)/item_name_1").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap(Road + "btnClose");
            }
            finally
            {
                // Leaving the guild in finally keeps the next test from starting inside it.
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ACaravanCoolingDownCannotBeLoaded()
        {
            // Own caravan cooling down (status 3).
            GameServer.Server server = Client.Serve(Client.Shipped + "on 73.1\nreply 73.1 u8 1 u64 10001 u8 3 u32 0 [ u8 0 u32 1001 u32 10 u32 3 u8 0 u32 1002 u32 5 | u8 1 u32 1001 u32 10 u32 0 u8 0 u32 1002 u32 5 | u8 2 u32 1001 u32 10 u32 0 u8 0 u32 1002 u32 5 | u8 3 u32 1001 u32 10 u32 0 u8 0 u32 1002 u32 5 | u8 4 u32 1001 u32 10 u32 0 u8 0 u32 1002 u32 5 ] [ ]\n");
            const string view = "ViewTree/MiddleLayer/SilkRoadBeginView";
            try
            {
                // Serve and EnterWorld are separate steps because the server had to be built from
                // the extended script first.
                Client.EnterWorld(server);
                // The begin view is opened through the UI guide's id, not through a tap.
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_SILK_ROAD);
                // The wait needs the label both to exist and to be non-empty before it is read.
                Client.Frames(() => EngineLoop.Find(view + "/info1/Label") != null && EngineLoop.Find(view + "/info1/Label").GetComponent<UILabel>().text != "");

                // The expected text is the word LanguageManager gives for SilkRoadBeginView_100,
                // and a cooling caravan leaves btnOK disabled.
                Assert.Equal(LanguageManager.GetWord("SilkRoadBeginView_100"), EngineLoop.Find(view + "/info1/Label").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(view + "/btnOK").GetComponent<Button>().isEnabled);
            }
            finally
            {
                // The begin view is closed by its own btnClose, then the experience view is
                // closed.
                EngineLoop.click(EngineLoop.Find(view + "/btnClose"));
                Singleton<ExperienceView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
