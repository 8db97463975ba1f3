/*
 * Opens the convoy screen against the shipped world and checks the counts the server pushes, a
 * free cart refresh, and the VIP check on the best cart's summon. Text reads a label under the
 * opened view by relative path, and each test stops its server in finally.
 */
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ConvoyTests
    {
        /// <summary>
        /// Transform.Find returns null for a missing path, so a wrong path ends in a
        /// NullReferenceException instead of an empty string.
        /// </summary>
        private static string Text(Transform view, string path) => view.Find(path).GetComponent<UILabel>().text;

        [Fact]
        public void TheConvoysButtonOpensItsScreenWithThePushedTimesAndAFreeRefreshChangesTheCart()
        {
            // Shipped: double rewards on; 2 free refreshes, 3 escorts and 4 robberies left, cart 1;
            // a refresh (85.3) gives cart 2 with one free refresh left.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_convoy";
            try
            {
                // The button only becomes active after login data arrives. The null-conditional
                // makes a not-yet-created button count as not ready rather than throw.
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                Transform view = Screen.Opened(ViewLayer.MiddleLayer, "ConvoyView");
                // Waits for the pushed escort count before reading the rest, because they arrive
                // together.
                Client.Frames(() => Text(view, "timesLeft") == "3");
                Assert.Equal("3", Text(view, "timesLeft"));
                Assert.Equal("4", Text(view, "robLeft"));
                Assert.Equal("ConvoyView_2002", Text(view, "hasFree/freeTimes"));
                Assert.Equal("convoy_4", Text(view, "items/3/name"));
                // The diban07 sprite marks the current cart: items/0 is cart 1.
                Assert.Equal("diban07", view.Find("items/0").GetComponent<UISprite>().spriteName);

                Client.Tap("ViewTree/MiddleLayer/ConvoyView/btnRefresh");
                // The free-times key drops from 2002 to 2001 as the free refreshes left go from 2
                // to 1, which signals that the refresh reply has been applied.
                Client.Frames(() => Text(view, "hasFree/freeTimes") == "ConvoyView_2001");
                // After the refresh the diban07 marker moves to items/1 (cart 2) and items/0 goes
                // back to diban06.
                Assert.Equal("diban07", view.Find("items/1").GetComponent<UISprite>().spriteName);
                Assert.Equal("diban06", view.Find("items/0").GetComponent<UISprite>().spriteName);
                Client.Tap("ViewTree/MiddleLayer/ConvoyView/btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBestCartsSummonRefusesAPlayerBelowTheSupremeVip()
        {
            // The shipped VIP 0: items/3/btnCall needs VIP 15 (the VIP right 32), so it says so and no confirm offers 85.9.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_convoy");
                Client.TapShown("ViewTree/MiddleLayer/ConvoyView/items/3/btnCall");
                // There is no state to wait for, so it lets two frames pass for the refusal tip to
                // appear.
                EngineLoop.Frames(2);
                Assert.Contains(EngineLoop.Find("ViewTree/TopUILabyer").GetComponentsInChildren<UILabel>(), label => label.text == "ConvoyView_400");
                // The confirm view may not exist at all. NotEqual(true, ...) passes both when it
                // is missing (null) and when it is inactive.
                Assert.NotEqual(true, EngineLoop.Find("ViewTree/ConfirmView(Clone)")?.activeInHierarchy);
                Client.Tap("ViewTree/MiddleLayer/ConvoyView/btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
