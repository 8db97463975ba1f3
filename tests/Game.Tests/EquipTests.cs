/*
 * These tests check equipment actions against the shipped world: breaking up a bag piece, putting
 * a piece on and taking it off in the second set, praising a piece, and showing a piece on the
 * world channel. Each one taps through the bag or role windows by scene paths, waits on a label,
 * container or dump to change, and then asserts on it. Every test closes the windows it opened, so
 * the view tree is left as it was for the next test. The server is stopped in finally, and the
 * "AppNet" collection keeps these tests from running in parallel with the others sharing the
 * client.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class EquipTests
    {
        [Fact]
        public void TheBagsBreakingUpListsTheEquipmentAndDestroyingItShowsTheGoodsGiven()
        {
            // The shipped bag's equipment 20001 breaks up (its row's destroy); the shipped 14.5 gives 3 of
            // item 1001 and 1 of item 100001.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Window = "ViewTree/MiddleLayer/EquipDestoryView/window/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.TapShown("ViewTree/MiddleLayer/BagView/btn_breakingup");
                // Tapping the first row selects it, and its "yes" child turning active is what the
                // next assert checks before destroying.
                Client.TapShown(Window + "part1/ScrollView/grid/0000");
                Assert.True(EngineLoop.Find(Window + "part1/ScrollView/grid/0000/yes").activeSelf);
                Client.Tap(Window + "bottom/btn_destory");
                const string Alert = "ViewTree/TopUILabyer/CommonNewItemsAlertView/grid";
                // The Find check comes first in the && expression, so Dump only runs once the
                // alert grid exists. The wait ends when the second reward, item_100001, is listed.
                Client.Frames(() => EngineLoop.Find(Alert) != null && EngineLoop.Dump(Alert).Contains("item_100001"));
                // The dump is searched as text, so these checks find item 1001's name and a count
                // of "3" anywhere in the alert grid.
                Assert.Contains("item_name_1 [UILabel \"item_1001\"]", EngineLoop.Dump(Alert));
                Assert.Contains("num [UILabel \"3\"]", EngineLoop.Dump(Alert));
                // Tapping the alert's mask dismisses it before the break-up and bag windows are
                // closed underneath.
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap(Window + "btn_close");
                Client.TapShown("ViewTree/MiddleLayer/BagView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheSecondSetPutsTheBagsIdentifiedPieceOnAndTakesItOff()
        {
            // Set 2 bought (5.33); the bag's identified piece 21003 (id 140) put on in it (5.6) stands in its
            // position 2 slot; taken off (5.7), it is back in the set window's bag.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string View = "ViewTree/MiddleLayer/EquipSetView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/Property/btn_set");
                Client.TapShown(View + "tab/grid/0(Clone)");
                // The confirm buys the set whose tab was tapped.
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                // The price child goes inactive once the set is bought. The null-conditional makes
                // a missing node compare as null rather than false, so the wait also holds until
                // the node exists.
                Client.Frames(() => EngineLoop.Find(View + "tab/grid/0(Clone)/price")?.activeSelf == false);
                Client.Tap(View + "tab/grid/0(Clone)");
                // The same ItemContainer components are kept and read again later, so the asserts
                // see them updated in place rather than found anew.
                ItemContainer bag = EngineLoop.Find(View + "bagList/0").GetComponent<ItemContainer>();
                Assert.Equal(21003u, bag.GoodsId);
                Client.Tap(View + "bagList/0");
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsView/btnGrid/btn_equip");
                ItemContainer slot = EngineLoop.Find(View + "equipList/2").GetComponent<ItemContainer>();
                // The bag's first cell is expected to empty once the piece stands in equipList/2.
                Client.Frames(() => slot.GoodsId == 21003);
                Assert.Equal(0u, bag.GoodsId);

                Client.Tap(View + "equipList/2");
                // The button is named btn_temp(Clone) and is created under btnGrid; it takes the
                // piece off.
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsView/btnGrid/btn_temp(Clone)");
                Client.Frames(() => bag.GoodsId == 21003);
                Assert.Equal(0u, slot.GoodsId);
                Client.Tap(View + "btn_close");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void APiecesPraiseCountsOneMore()
        {
            // The bag's piece 21003 (slot 10) has no praise; the world's 10.52 praises it and 10.53 counts 1.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string Tips = "ViewTree/TopUILabyer/EquiptTipsView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                // Child 9 of the first page is the tenth slot, where the piece 21003 lies.
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/0/9");
                UILabel praise = Client.Shown(Tips + "praise").GetComponent<UILabel>();
                Assert.Equal("0", praise.text);
                Client.Tap(Tips + "btn_praise");
                // The kept label reference is waited on until it reads "1", the count that follows
                // the praise.
                Client.Frames(() => praise.text == "1");
                Assert.Equal("1", praise.text);
                Client.Tap(Tips + "btn_close");
                Client.TapShown("ViewTree/MiddleLayer/BagView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AColourFivePieceShownSaysItsNameOnTheWorldChannel()
        {
            // The bag's piece 21003 is of colour 5, so its tips offer btn_show (10.50): the world's line names it.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/0/9");
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsView/btnGrid/btn_show");
                const string Chat = "ViewTree/BaseLayer/MainView/left/MainChat/ChatSmallView/TXT";
                Client.Frames(() => EngineLoop.Dump(Chat).Contains("equip_21003"));
                // The dump must hold the whole chat line: the hero's link markup followed by the
                // piece's name.
                Assert.Contains("content [UIWidgetContainer] [UILabel \"[url=10001]hero[/url]: equip_21003\"]", EngineLoop.Dump(Chat));
                Client.Tap("ViewTree/MiddleLayer/BagView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
