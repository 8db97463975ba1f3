/*
 * Tests the resource fight draw and the treasure rob entrance against the scripted server. The
 * draw tests open the resource fight view from its activity button. They treat goods 1002 in slot
 * 9 as the sign that the reward list arrived, then tap the draw and wait for the won goods in the
 * top layer's new-items alert. One test appends an answer to the shipped script so the draw lands
 * on slot 8, and checks that the frame stops there. The last test opens the rob view and enters
 * its map.
 */
using Com.Game.Module.Waiting;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ResourceFightTests
    {
        [Fact]
        public void ResourceFightEntranceShowsItsTenRewardSlotsAndADrawGivesTheServersGoods()
        {
            // The shipped draw (res/world/resource.txt): 2 draws left, 2 of trap 501001 to collect,
            // ten rewards, the last 5 of goods 1002. The fight runs (80.10 pushed), so its button shows.
            // btnDraw (80.2) draws those 5 of 1002: one trap spent, the goods shown once the frame stops.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/ResourceFightView";
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_171");
                // Slot 9 holding goods 1002 means all ten slots were filled from the server's
                // list.
                Client.Frames(() => EngineLoop.Find(view + "/items/9")?.GetComponent<ItemContainer>().GoodsId == 1002);

                // InfoVo is read by name from the mode and cast to PResourceRob; its count is the
                // 2 draws left.
                Assert.Equal(2, ((PCustomDataType.PResourceRob)Reach.Get(Reach.Instance("com.game.module.ResourceFight.ResourceFightMode"), "InfoVo")).count);
                Assert.Equal(LanguageManager.GetWord("ResourceFightView_700"), EngineLoop.Find(view + "/itemCount").GetComponent<UILabel>().text);
                Assert.Equal(1001u, EngineLoop.Find(view + "/items/0").GetComponent<ItemContainer>().GoodsId);
                // The trap's label joins its key and the count, 2 before the draw.
                Assert.Equal("trap_501001:2", EngineLoop.Find(view + "/model0/name").GetComponent<UILabel>().text);
                Client.Tap(view + "/btnDraw");
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("item_1002"));
                // One trap spent: 2 - 1 = 1.
                Assert.Equal("trap_501001:1", EngineLoop.Find(view + "/model0/name").GetComponent<UILabel>().text);
                // The waiting overlay is closed once the draw has finished.
                Assert.False(Singleton<WaitingView>.Instance.IsOpened);
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find(view + "/btnClose"));
                Client.Stop(server);
            }
        }

        [Fact]
        public void ADrawLandingOnTheSlotEightStepsOnStillStops()
        {
            // The draw gives 5 of goods 1001, slot 8's: the frame slows down from slot 0 and stops there.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 80.2\nreply 80.2 u16 0 u8 1 u8 1 [ u32 1001 u32 5 ]\n");
            const string view = "ViewTree/MiddleLayer/ResourceFightView";
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_171");
                Client.Frames(() => EngineLoop.Find(view + "/items/9")?.GetComponent<ItemContainer>().GoodsId == 1002);
                Client.Tap(view + "/btnDraw");
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("item_1001"));
                // The frame's position relative to the items node equals slot 8's local position,
                // so it stopped on that slot.
                Assert.Equal(EngineLoop.Find(view + "/items/8").transform.localPosition, EngineLoop.Find(view + "/frame").transform.localPosition - EngineLoop.Find(view + "/items").transform.localPosition);
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find(view + "/btnClose"));
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTreasureRobsButtonShowsItsMapWhichBtnGoEnters()
        {
            // The rob runs (80.10 type 2, id 2): btn_act_174 asks its map (80.5): 17002, which btnGo enters.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_174");
                // The rules label filled with rules_174 shows the rob view has loaded.
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/TreasureRobView/Label")?.GetComponent<UILabel>().text == "rules_174");
                Assert.Equal("guide_174", EngineLoop.Find("ViewTree/MiddleLayer/TreasureRobView/bgs/Sprite/Label").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/TreasureRobView/btnGo");
                // Entering takes the player to map 17002, the one 80.5 named.
                Client.Frames(() => com.game.MapParser.Instance.MapId == 17002);
                Assert.Equal(17002u, com.game.MapParser.Instance.MapId);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
