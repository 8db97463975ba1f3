/*
 * Tests the role window's wing page against a scripted server. OpenWing enters the shipped world,
 * opens the page and waits until level 20 is drawn. Each test then taps the train, advance, wear
 * or crystal buttons and checks labels, the player's data or the server's request log. Every test
 * closes the role view and stops its server in finally. One test adds its own replies to the
 * shipped script and records the requests, so it can prove that none was sent.
 */
using System.IO;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class WingTests
    {
        /// <summary>
        /// Prefix for every node of the wing page, which is joined to relative paths below.
        /// </summary>
        private const string Wing = "ViewTree/MiddleLayer/RoleView/Wing/";

        /// <summary>
        /// Reads a label's text. It is called only on nodes the test has already waited for.
        /// </summary>
        private static string Text(string path) => EngineLoop.Find(path).GetComponent<UILabel>().text;

        /// <summary>Enters the shipped world and opens the role window's wing page (51.2: wing 400001 at level 20).</summary>
        private static GameServer.Server OpenWing()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
            Client.TapShown("ViewTree/MiddleLayer/RoleView/left/ckb_wing");
            // The ?. lets the wait keep polling while the page is still being built. A level of
            // "20" means the 51.2 reply has been drawn.
            Client.Frames(() => EngineLoop.Find(Wing + "advanced/train/title/hh")?.GetComponent<UILabel>().text == "20");
            return server;
        }

        [Fact]
        public void TheTrainedWingAtItsCapsAdvancesALevel()
        {
            GameServer.Server server = OpenWing();
            try
            {
                // 95, 47 and 48 of 100, 50 and 50; the train's +5, +3, +2 kept at once (51.3, 51.8) fill them.
                Assert.Equal("95/100", Text(Wing + "advanced/train/0/slider/hh"));
                // The train is tapped without a wait for its reply. The advance button is reached
                // only through TapShown, after the bars are full.
                Client.Tap(Wing + "advanced/train/btn_train");
                Client.TapShown(Wing + "advanced/train/btn_up");
                // The third bar: 48 plus the train's 2 reaches its cap of 50.
                Assert.Equal("50/50", Text(Wing + "advanced/train/2/slider/hh"));
                Assert.Equal("[4e321e]+2[-]", Text(Wing + "advanced/train/2/add"));

                // The advance (51.4) after the wing anew at level 21 (51.2): its caps 200, 100 and 100.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("WingAdvancedView_400"));
                Assert.Equal("21", Text(Wing + "advanced/train/title/hh"));
                // The first bar keeps 100 after the advance, now out of the new cap of 200.
                Assert.Equal("100/200", Text(Wing + "advanced/train/0/slider/hh"));
                // Closing the view returns the client to the main view for the next test.
                Singleton<RoleView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheWingShownIsWorn()
        {
            GameServer.Server server = OpenWing();
            try
            {
                // Worn (51.5): the player's wing, so the page no longer offers to wear it.
                Client.TapShown(Wing + "left/btn_equip");
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("WingControl_200"));
                Assert.Contains("WingControl_200", EngineLoop.Dump("ViewTree/TopUILabyer"));
                // Wearing the wing is stored on MeVo.instance, which is shared by every test.
                Assert.Equal(400001u, com.game.vo.MeVo.instance.WingId);
                Assert.False(EngineLoop.Find(Wing + "left/btn_equip").activeInHierarchy);
                Singleton<RoleView>.Instance.CloseView();
            }
            finally
            {
                // WingId is reset here because MeVo.instance outlives this server. Without the
                // reset, later tests would start with the wing already worn.
                com.game.vo.MeVo.instance.WingId = 0;
                Client.Stop(server);
            }
        }

        [Fact]
        public void TenTrainsShortOfTheItemShowWhereItComesFromAndSendNothing()
        {
            // 5 of item 100001 left (5.1 with the wing, 51.2), a train's cost 1 of it (the grow row of level 20):
            // the ten trains (train/btn_train10, auto-buy off) need 10, so the page shows where it comes from
            // and sends no train (51.3).
            StringWriter log = new ServerLog();
            // The script appends a 51.2 reply at level 20 with bars of 95, 47 and 48, and a 5.1
            // bag reply holding 5 of item 100001, to the shipped script. The ServerLog collects
            // every request the client sends.
            GameServer.Server server = Client.Serve(Client.Shipped + "on 51.2\nreply 51.2 u8 20 u8 0 [ u32 95 | u32 47 | u32 48 ] [ ] [ ] "
                + "[ u32 400001 u32 0 ] [ ] [ ] [ ] [ u32 400001 u8 1 [ u32 1 u32 30 | u32 2 u32 20 | u32 3 u32 10 ] ]\n"
                + "reply 5.1 u8 1 [ u32 100001 u16 5 [ ] u32 102 u8 3 u32 0 u32 0 u8 0 [ ] u32 0 ]\n", log);
            try
            {
                // This overload takes the server already made, where other tests let EnterWorld
                // create it.
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
                Client.TapShown("ViewTree/MiddleLayer/RoleView/left/ckb_wing");
                Client.Frames(() => EngineLoop.Find(Wing + "advanced/train/title/hh")?.GetComponent<UILabel>().text == "20");
                // Waiting for the bag count ensures the shortage comes from 5 being less than 10,
                // not from a bag that has not loaded yet.
                Client.Frames(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001) == 5);
                Client.TapShown(Wing + "advanced/train/btn_train10");
                Client.Shown("ViewTree/TopUILabyer/GoodsGuideToGetView");
                // Settling before reading the log lets a request that would have been sent reach
                // it. The trailing space in "request 51.3 " keeps the check from matching longer
                // ids such as 51.30.
                Client.Settle(server);
                Assert.DoesNotContain("request 51.3 ", log.ToString());
                // Both the guide and the role view are closed, so no window is left over for the
                // next test.
                Singleton<GoodsGuideToGetView>.Instance.CloseView();
                Singleton<RoleView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheCrystalsFullBarsEvolveAndTheTabShowsTheCrystalTheServerSendsAnew()
        {
            GameServer.Server server = OpenWing();
            try
            {
                // 30, 20 and 10 of 60; the train (51.9) fills them: the evolve offered (51.10), the wing asked anew
                // (51.2): the crystal at level 2, 60 of 120.
                Client.TapShown(Wing + "tab/congeal");
                Client.TapShown(Wing + "acongeal/train/btn_up");
                Client.Shown(Wing + "acongeal/train/btn_train");
                // The second bar reads 60 of its cap of 60 once the train's gain has been added.
                Assert.Equal("60/60", Text(Wing + "acongeal/train/1/slider/hh"));
                Client.Tap(Wing + "acongeal/train/btn_train");
                Client.Shown(Wing + "acongeal/train/btn_up");
                // The redraw waits on the fresh 51.2 reply, so the assertions below see the new
                // cap of 120 rather than the old 60.
                Client.Frames(() => Text(Wing + "acongeal/train/1/slider/hh") == "60/120");
                Assert.Equal("60/120", Text(Wing + "acongeal/train/1/slider/hh"));
                Assert.Equal("2", Text(Wing + "acongeal/train/title/hh"));
                // The gain label shows "+ 0" after the crystal is redrawn at its new level.
                Assert.Equal("+ 0", Text(Wing + "acongeal/train/1/add"));
                Singleton<RoleView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
