/*
 * Drives the card window against the scripted server of the shipped world, whose replies reach
 * CardMode and the window's labels. Each test enters the world, opens the window through the head
 * button and the function grid, taps its tabs and runs frames until a reply has landed before it
 * asserts. Open and Text are the helpers the later tests share, and Close both closes the window
 * and clears CardMode's private store, so the next test's sign-in does not merge into cards left
 * from this one. Every test stops its server in finally, whichever assertion fails.
 */
using com.game.module.test;
using Com.Game.Module.Card;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class CardTests
    {
        [Fact]
        public void TheCardShopShowsTheRunningRoundFromTheServer()
        {
            // The shipped world: a round is running (state 1) with 7 draws left and the card at place 3 owned.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The card button is only looked up once the head button has been tapped, and it
                // is clicked on the object Client.Shown returns.
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btnCard"));
                // The shop is the tab the window opens on.
                Transform shop = Client.Shown("ViewTree/MiddleLayer/CardView/cardShop/view2").transform.parent;
                // The draw label is filled from the server's round reply, so frames run until it
                // reads 7 before anything is asserted.
                Client.Frames(() => shop.Find("view2/remainTime").GetComponent<UILabel>().text == "7");

                // CardMode holds the round as the server sent it: 7 draws left, with card 501
                // first in its list.
                Assert.Equal(7u, CardMode.Instance.cardInfo.drawTimes);
                Assert.Equal(501u, CardMode.Instance.cardInfo.list[0].id);
                Assert.Equal("7", shop.Find("view2/remainTime").GetComponent<UILabel>().text);
                // The owned card at place 3 shows its name inside a white colour tag.
                Assert.Equal("[FFFFFF]card_501[-]", shop.Find("view2/cardItem3/card/name").GetComponent<UILabel>().text);
                // view1 is the panel for a round not started, so it stays hidden while this round
                // runs.
                Assert.False(shop.Find("view1").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/CardView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheCardWindowOpenedAgainShowsItsShop()
        {
            // Destroyed on close: the window loaded again builds its bag cells anew and fills its shop.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btnCard"));
                // Closing destroys the window, so the next click loads it anew.
                Client.TapShown("ViewTree/MiddleLayer/CardView/btn_close");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btnCard"));
                // The reload takes frames, so the test waits for IsOpened before looking up the
                // label.
                Client.Frames(() => CardView.Instance.IsOpened);
                UILabel left = Client.Shown("ViewTree/MiddleLayer/CardView/cardShop/view2/remainTime").GetComponent<UILabel>();
                Client.Frames(() => left.text == "7");
                Assert.Equal("7", left.text);
                // The rebuilt bag shows one page of cells.
                Assert.Equal("1/1", EngineLoop.Find("ViewTree/MiddleLayer/CardView/right/page").GetComponent<UILabel>().text);
            }
            finally
            {
                // Closing in finally leaves no window open for the next test, even after a failed
                // assertion.
                CardView.Instance.CloseView();
                Client.Stop(server);
            }
        }

        const string View = "ViewTree/MiddleLayer/CardView/";
        /// <summary>
        /// Confirm button of the cloned dialog that asks before a diamond cost.
        /// </summary>
        const string Confirm = "ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding";

        /// <summary>
        /// With no tab the window stays on the shop; btn2, btn3 and btn4 pick the compose, refine
        /// and forge tabs. The wait for btn_browser makes sure the shop has loaded before a tab is
        /// tapped.
        /// </summary>
        static void Open(string tab = null)
        {
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
            EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btnCard"));
            Client.Shown(View + "cardShop/view2/btn_browser");
            if (tab != null) Client.Tap(View + "function/" + tab);
        }

        /// <summary>
        /// Find gives null for a missing path, so a wrong path throws here instead of returning a
        /// text.
        /// </summary>
        static string Text(string path) => EngineLoop.Find(path).GetComponent<UILabel>().text;

        /// <summary>Closes the window; the card store goes with the test's world (CardMode keeps a store and
        /// merges the next sign-in's into it).</summary>
        static void Close()
        {
            CardView.Instance.CloseView();
            // The private field is set by name; if it is renamed, GetField returns null and
            // SetValue throws.
            typeof(CardMode).GetField("items", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(CardMode.Instance, null);
        }

        [Fact]
        public void TheShopPreviewsDrawsResetsAndStartsARound()
        {
            // Shipped: the preview's confirm (110.2) for 20 diamonds; place 5 drawn (110.3): card 502; the reset's
            // confirm (110.4) for 50 brings a round not started (110.1), whose btn_discover starts it (110.13).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                Client.Tap(View + "cardShop/view2/btn_browser");
                Client.TapShown(Confirm);
                // Both must hold in the same frame: the 20-diamond charge (1200 → 1180) and the
                // preview being shown.
                Client.Frames(() => com.game.vo.MeVo.instance.diamond == 1180 && CardItem.isPreview);
                // The preview ends on its own; a card is drawn only after that.
                Client.Frames(() => !CardItem.isPreview);
                Client.Tap(View + "cardShop/view2/cardItem5");
                // Waits until place 5 shows card 502 and its card face is active.
                Client.Frames(() => Text(View + "cardShop/view2/cardItem5/card/name") == "[FFFFFF]card_502[-]" && EngineLoop.Find(View + "cardShop/view2/cardItem5/card").activeSelf);
                // The draw uses one of the 7 left, so 6 remain.
                Assert.Equal("6", Text(View + "cardShop/view2/remainTime"));

                Client.Tap(View + "cardShop/view2/btn_reset");
                Client.TapShown(Confirm);
                // The reset brings a round not started, and view1's btn_discover starts it.
                Client.TapShown(View + "cardShop/view1/btn_discover");
                Client.Frames(() => com.game.vo.MeVo.instance.diamond == 1150); // the reset's diamonds (3.5), after its round (110.1)
                Assert.Equal(1150u, com.game.vo.MeVo.instance.diamond);
                // Starting the round shows view2 again.
                Client.Shown(View + "cardShop/view2/remainTime");
                Assert.False(EngineLoop.Find(View + "cardShop/view1").activeSelf);
                // State 1 is the running round, as in the shipped world.
                Assert.Equal(1u, CardMode.Instance.cardInfo.roundState);
            }
            finally
            {
                Close();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheComposeTabTakesGroupOnesCardOffAndPutsTheStoresOn()
        {
            // Shipped: group 1's worn 501 taken off (110.9) goes back to the store (5.1); the store's 502 put on
            // in group 1 (110.8) leaves it (5.2): 501 takes its place on the compose and refine tabs.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Row of group 1 on the compose tab; its item1 is the worn 501.
            const string group = View + "cardCompose/panel/item1/";
            try
            {
                Open("btn2");
                Client.TapShown(group + "item1");
                // Taking 501 off puts it back in the store, so the test waits until the store
                // holds one.
                Client.Frames(() => CardMode.Instance.getGoodsCountInBag(501) == 1);
                // The emptied slot greys its icon and unchecks the group's toggle.
                Assert.True(EngineLoop.Find(group + "item1/icon").GetComponent<UISprite>().IsGray);
                Assert.False(EngineLoop.Find(group + "ckb").GetComponent<UIToggle>().value);
                Assert.Equal(1, CardMode.Instance.getGoodsCountInBag(501));

                // Store slot 3 holds 502; tapping it puts it on in group 1.
                Client.Tap(View + "right/item3");
                Client.Frames(() => CardMode.Instance.getGoodsCountInBag(502) == 0);
                Assert.False(EngineLoop.Find(group + "item2/icon").GetComponent<UISprite>().IsGray);
                // Group 1 now holds only 502.
                Assert.Equal(new uint[] { 502 }, CardMode.Instance.getGroup(1).list);
                // 501 takes slot 3 in the store list, where 502 was.
                Assert.Equal(501u, EngineLoop.Find(View + "right/item3").GetComponent<ItemContainer>().GoodsId);
                Client.Tap(View + "function/btn3");
                // The refine tab shows the same store list as compose.
                Assert.Equal(501u, EngineLoop.Find(View + "right/item3").GetComponent<ItemContainer>().GoodsId);
            }
            finally
            {
                Close();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheRefineTabRefinesAStoreCardThenGroupTwosAtOneKey()
        {
            // Shipped: the store's 503 refined by btn (110.11) into 513; group 2's worn 503, picked in its row,
            // refined at one key by btn2's confirm (110.15) into 513.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string refine = View + "cardRefine/";
            try
            {
                Open("btn3");
                // Picking the store's 503 previews its refine result, 513.
                Client.Tap(View + "right/item2");
                Assert.Equal("[1094e9]card_513[-]", Text(refine + "item2/name"));
                Client.Tap(refine + "btn");
                // The refine uses up 503s, leaving one.
                Client.Frames(() => CardMode.Instance.getGoodsCountInBag(503) == 1);
                // After the refine, item1 shows the 513 the store now holds.
                Assert.Equal("[1094e9]card_513[-]", Text(refine + "item1/name"));

                // Picks group 2's row, then its first worn card.
                Client.Tap(refine + "itemKindView/1");
                Client.Tap(refine + "itemKindView/subType/0");
                Client.Tap(refine + "btn2");
                Client.TapShown(Confirm);
                // Waits until group 2's first card has turned into 513.
                Client.Frames(() => CardMode.Instance.getGroup(2).list[0] == 513);
                Assert.Equal("[1094e9]card_513[-]", Text(refine + "itemKindView/subType/0/name"));
            }
            finally
            {
                Close();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AGroupsOneKeyRefineStopsAtTheTopCard()
        {
            // Shipped: group 2's 503 and the store's three make two 513 at one key; the chain stops at 513, the top
            // (other 0), though the 509 for a refine of two 513 are there, and btn2's confirm asks for it (110.15).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string refine = View + "cardRefine/";
            try
            {
                Open("btn3");
                Client.Tap(refine + "itemKindView/1");
                Client.Tap(refine + "itemKindView/subType/0");
                Client.Tap(refine + "btn2");
                Client.TapShown(Confirm);
                // Group 2's card ends as 513 and goes no further, though enough 513s would be
                // there for another step.
                Client.Frames(() => CardMode.Instance.getGroup(2).list[0] == 513);
                Assert.Equal("[1094e9]card_513[-]", Text(refine + "itemKindView/subType/0/name"));
            }
            finally
            {
                Close();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheStoreIsRefinedAtOneKeyGroupTwosCardRefinedAndTheForgeSmeltsACard()
        {
            // Shipped: btn3's confirm refines the store at one key (110.14): one 503 left, a 513; group 2's 503
            // refined by btn (110.10); the forge tab's 503 put in a slot and smelted (110.12): the slot empties.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string refine = View + "cardRefine/";
            try
            {
                Open("btn3");
                Client.Tap(refine + "btn3");
                Client.TapShown(Confirm);
                // The one-key refine leaves a single 513 and one 503 in the store.
                Client.Frames(() => CardMode.Instance.getGoodsCountInBag(513) == 1);
                Assert.Equal(1, CardMode.Instance.getGoodsCountInBag(503));

                Client.Tap(refine + "itemKindView/1");
                Client.Tap(refine + "itemKindView/subType/0");
                Client.Tap(refine + "btn");
                // btn refines the picked group card, here group 2's 503.
                Client.Frames(() => CardMode.Instance.getGroup(2).list[0] == 513);
                Assert.Equal("[1094e9]card_513[-]", Text(refine + "item1/name"));

                Client.Tap(View + "function/btn4");
                // Tapping the store's 503 on the forge tab puts it in the first slot.
                Client.Tap(View + "right/item1");
                Assert.Equal(503u, EngineLoop.Find(View + "ForgeView/items/0").GetComponent<ItemContainer>().GoodsInfo.goodsId);
                Client.Tap(View + "ForgeView/btnMerge");
                // The smelt empties the slot once the reply is handled.
                Client.Frames(() => EngineLoop.Find(View + "ForgeView/items/0").GetComponent<ItemContainer>().GoodsInfo == null);
                Assert.Null(EngineLoop.Find(View + "ForgeView/items/0").GetComponent<ItemContainer>().GoodsInfo);
            }
            finally
            {
                // Close clears the store through reflection as well as closing the window.
                Close();
                Client.Stop(server);
            }
        }
    }
}
