/*
 * Checks the resource domain screens against the shipped server script: the worker count and a
 * hire, starting an idle tower's work, helping and finishing a working tower, taking a finished
 * tower's goods, the guild help list, and the total-level reward. Tests reach the domain through
 * the get-stronger window's level page and tap through its panels by hierarchy path. Before
 * asserting, they wait with Client.Frames for the label or bag count that the server's answer
 * should produce. The Bag, Text and Open helpers share the Domain path prefix, and every test
 * closes the window and stops its server in finally.
 */
using System.IO;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ResourceDomainTests
    {
        /// <summary>The count of the bag's goods of that id (111: item 1001; 102: the stone 100001), none when gone.</summary>
        private static int Bag(uint id) => Com.Game.Module.Role.GoodsMode.Instance.GetPGoodsById(id)?.count ?? 0;

        [Fact]
        public void ResourceDomainViewShowsTheWorkersTheServerPushed()
        {
            // Pushed on entering: 3 of 5 workers busy.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Full path of the domain view; finally closes it through its own close button.
            const string view = "ViewTree/MiddleLayer/ResourceDomainView";
            try
            {
                // Get stronger's level page: its fourth row, the resource domain (191).
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_2");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)#3/btn_go");
                // The ?. lets the wait poll before the view exists; it ends when the label shows 3
                // busy of 5.
                Client.Frames(() => EngineLoop.Find(view + "/Panel1/left/worker/txt")?.GetComponent<UILabel>().text == "3/5");

                // workerNum is read by name on the mode instance found by its type name, and is
                // compared as a byte.
                Assert.Equal((byte)3, Reach.Get(Reach.Instance("com.game.module.ResourceDomain.ResourceDomainMode"), "workerNum"));
                Assert.Equal("3/5", EngineLoop.Find(view + "/Panel1/left/worker/txt").GetComponent<UILabel>().text);

                // The hire at price 4761's diamonds: its confirm's OK asks 90.3, and the workers come anew (90.2: 3 of 6).
                Client.Tap(view + "/Panel1/left/worker/add");
                // The add tap brings up the confirm dialog, and its OK sends the hire.
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                // After the hire the total grows to 6 while the 3 busy workers stay.
                Client.Frames(() => EngineLoop.Find(view + "/Panel1/left/worker/txt").GetComponent<UILabel>().text == "3/6");
                Assert.Equal("3/6", EngineLoop.Find(view + "/Panel1/left/worker/txt").GetComponent<UILabel>().text);
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find(view + "/Panel1/btn_close"));
                Client.Stop(server);
            }
        }

        /// <summary>
        /// Ends in a slash, so the paths joined to it start without one.
        /// </summary>
        private const string Domain = "ViewTree/MiddleLayer/ResourceDomainView/";

        /// <summary>
        /// A missing node fails here, so it is called only after a wait has seen the node.
        /// </summary>
        private static string Text(string path) => EngineLoop.Find(Domain + path).GetComponent<UILabel>().text;

        /// <summary>Get stronger's level page, its fourth row, till the towers of 90.1 show.</summary>
        private static void Open()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
            Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_2");
            Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)#3/btn_go");
            // The wait ends on tower 3's name, resdomain_3Lv.1, which appears once the 90.1 tower
            // data has filled the right panel.
            Client.Frames(() => EngineLoop.Find(Domain + "Panel1/right/3/name")?.GetComponent<UILabel>().text == "resdomain_3Lv.1");
        }

        [Fact]
        public void AnIdleTowersStarsAreRefreshedAndItsWorkStarted()
        {
            // Tower 1 idle: its details' refresh (90.4) brings a 2-star first offer; the offer's btn starts it
            // (90.5): the tower works (1 h) and 4 of 5 workers are busy.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                // Tapping tower 1 opens its details in Panel2.
                Client.Tap(Domain + "Panel1/right/1/tower");
                Client.TapShown(Domain + "Panel2/panelBG/right/refresh/btn");
                // The star sprite is held so the wait can poll it; the refresh's answer turns it
                // to star02.
                UISprite star = EngineLoop.Find(Domain + "Panel2/panelBG/right/Table/0/stars/1").GetComponent<UISprite>();
                Client.Frames(() => star.spriteName == "star02");
                Assert.Equal("star02", star.spriteName);
                // The first offer's button starts the work.
                Client.Tap(Domain + "Panel2/panelBG/right/Table/0/btn");
                Client.Frames(() => Text("Panel1/left/worker/txt") == "4/5");
                // Once started, tower 1's button reads ResourceTowerItem_200 and the details panel
                // is hidden.
                Assert.Equal("ResourceTowerItem_200", EngineLoop.Find(Domain + "Panel1/right/1/btn").GetComponent<Button>().label.text);
                Assert.False(EngineLoop.Find(Domain + "Panel2").activeSelf);
            }
            finally
            {
                Singleton<com.game.module.ResourceDomain.ResourceDomainView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void AWorkingTowerAsksHelpAndIsFinishedAndADoneTowersGoodsAreTaken()
        {
            // Tower 2 working: btn_help asks help (90.10), btn's confirm finishes it (90.6, 10 diamonds); tower 3
            // done: btn takes its goods (90.7): 2 of item 1001.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                Client.Tap(Domain + "Panel1/right/2/btn_help");
                // The help button is disabled once the help request is answered, so the wait keys
                // on that.
                Client.Frames(() => !EngineLoop.Find(Domain + "Panel1/right/2/btn_help").GetComponent<Button>().isEnabled);
                Client.Tap(Domain + "Panel1/right/2/btn");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                // Finishing costs 10 diamonds: 1200 - 10 = 1190. The button then reads
                // ResourceTowerItem_300.
                Client.Frames(() => EngineLoop.Find(Domain + "Panel1/right/2/btn").GetComponent<Button>().label.text == "ResourceTowerItem_300" && com.game.vo.MeVo.instance.diamond == 1190);
                Assert.Equal(1190u, com.game.vo.MeVo.instance.diamond);
                Client.Tap(Domain + "Panel1/right/3/btn");
                // 3 + 2 = 5 of item 1001 once tower 3's goods are taken.
                Client.Frames(() => Bag(111) == 5);
                Assert.Equal("item_1001", Client.Shown("ViewTree/TopUILabyer/CommonNewItemsAlertView/grid/1(Clone)/item_name_1").GetComponent<UILabel>().text);
                // Tapping the mask closes the new-items alert before finally closes the domain.
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
            }
            finally
            {
                Singleton<com.game.module.ResourceDomain.ResourceDomainView>.Instance.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheGuildsHelpListShowsAMembersTowerWhoseSendHelpsIt()
        {
            // With a guild created, its window's btn_help lists the towers to help (90.12): ann's tower 2; btn_send helps
            // it (90.11, code 0): the row goes and the help's word shows.
            StringWriter log = new ServerLog();
            // The server is started with the log attached and entered on the next line.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string help = "ViewTree/MiddleLayer/ResourceGuildHelpView/helplist/ScrollView/Grid/item(Clone)";
            try
            {
                Client.EnterWorld(server);
                // The help list is reached from the guild window, so a guild is made first.
                GuildTests.CreateGuild();
                Client.Tap(GuildTests.Window + "info/btn_help");
                Assert.Equal("ann", Client.Shown(help + "/labname").GetComponent<UILabel>().text);
                Client.Tap(help + "/btn_send");
                // The help's result word shows in the top layer inside the [ff0000] colour tag,
                // found by searching the layer's dump.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("[ff0000]ResourceDomainControl_700[-]"));
                // The log line pins the request's code and body size as written.
                Assert.Contains("request 90.11 (23051), 9 body bytes", log.ToString());
                Assert.False(EngineLoop.Find(help).activeSelf);
            }
            finally
            {
                Singleton<Com.Game.Module.ResourceDomain.ResourceGuildHelpView>.Instance.CloseView();
                // The guild this test made is left again before the server stops.
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTotalLevelsRewardIsTaken()
        {
            // Total level 3 reaches reward 2 (1 of item 1001): its row's btn_get takes it (90.9).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Open();
                // lvReward opens Panel3 with the level reward rows.
                Client.Tap(Domain + "Panel1/left/lvReward");
                Client.TapShown(Domain + "Panel3/scrollview/grid/2/btn_get");
                // Row 2's Ok mark and one more of item 1001 (3 + 1 = 4) together show the reward
                // taken.
                Client.Frames(() => EngineLoop.Find(Domain + "Panel3/scrollview/grid/2/Ok")?.activeSelf == true && Bag(111) == 4);
                Assert.True(EngineLoop.Find(Domain + "Panel3/scrollview/grid/2/Ok").activeSelf);
                Assert.Equal(4, Bag(111));
            }
            finally
            {
                Singleton<com.game.module.ResourceDomain.ResourceDomainView>.Instance.CloseView();
                Client.Stop(server);
            }
        }
    }
}
