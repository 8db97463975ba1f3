/*
 * Checks the forge's smelt against the scripted server. Smelt taps through the main screen into
 * the forge, puts the bag's first equipment in slot 0 and smelts it. Each test then watches slot
 * 0's rm marker to tell whether the server took the goods.
 */
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ForgeTests
    {
        private const string View = "ViewTree/MiddleLayer/ForgeView/";

        /// <summary>From the main screen: the head button's functions open the forge, whose first cell (the bag's equipment) is put in the first slot and smelted.</summary>
        private static void Smelt()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
            Client.TapShown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_forge");
            Client.Shown(View + "sv/grid/0/icon");
            Client.Tap(View + "sv/grid/0");
            // rm turning active shows the goods sit in slot 0 before the smelt is sent.
            Assert.True(EngineLoop.Find(View + "items/0/rm").activeSelf);
            Client.Tap(View + "btnMerge");
        }

        [Fact]
        public void TheForgeSmeltsTheGoodsPutInItsSlotsAndEmptiesThemWhenTheServerAccepts()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Smelt();
                // Once accepted, the slot empties and rm hides.
                Client.Frames(() => !EngineLoop.Find(View + "items/0/rm").activeSelf);
                Assert.False(EngineLoop.Find(View + "items/0/rm").activeSelf);
                Client.Tap(View + "btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedSmeltShowsItsErrorAndKeepsTheGoodsInTheirSlot()
        {
            // The appended lines answer the smelt, 5.30, with error code 7.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 5.30\nreply 5.30 u16 7\n");
            try
            {
                Smelt();
                // The error tip appears in the top layer, and the slot keeps its goods because the
                // smelt was refused.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 7 "));
                Assert.Contains("Errorcode 7 is not defined", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.True(EngineLoop.Find(View + "items/0/rm").activeSelf);
                Client.Tap(View + "btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
