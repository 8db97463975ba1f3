/*
 * Covers the love and marriage features against the shipped script. It tests accepting a pushed
 * confession, a breakup notice leading to divorce, intimacy rewards and partner skills in the love
 * window, the couple's home and its call, and buying a double mount. Tests that need a spouse
 * begin with MarryTests.Marry, and GoHome builds on it to take the player to home map 43000.
 * Requests are checked in the server log, dialogs through ConfirmMgr, and widgets by paths under
 * the Love prefix. Each test closes what it opened before the server stops in finally.
 */
using System.IO;
using Assets.Scripts.com.game.module.Love;
using com.game;
using com.game.module.test;
using com.game.Public.Confirm;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class LoveTests
    {
        [Fact]
        public void APushedConfessionShowsTheLoveTipAndAcceptingAnswersTheServer()
        {
            // The shipped world: player 20002 "admirer" confesses (type 1) on entering; the answer (77.3) is accepted.
            StringWriter log = new ServerLog();
            // The log lets the test check the 77.3 request that the accept sends.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                LoveMode mode = Singleton<LoveMode>.Instance;
                // IsShowIcon turning true means the pushed confession has been taken in.
                Client.Frames(() => mode.IsShowIcon);
                EngineLoop.Wait(2.1f);
                Client.Tap("ViewTree/BaseLayer/MainView/bottom/tips/reqLoveTips");
                // The tip's tap raises a confirm. It is taken from ConfirmMgr and waited on until
                // its OK button exists.
                ConfirmView alert = ConfirmMgr.Instance.CurrentConfirmView;
                Client.Frames(() => alert.btnOk != null);
                // The tip text carries a link that opens role 20002's view.
                Assert.Contains("LINK_EVENT_OPEN_ROLE_VIEW#20002", alert.labTips.text);
                EngineLoop.click(alert.btnOk.gameObject);
                Client.Frames(() => log.ToString().Contains("reply 77.3"));
                // 77.3 packs to 77 × 256 + 3 = 19715, and its body is 10 bytes.
                Assert.Contains("request 77.3 (19715), 10 body bytes", log.ToString());
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheLoveBreaksNoticeAsksToPartAndItsOkDivorces()
        {
            // The shipped world pushes the notice (77.22 show 1: lover); its tip's tap tells it seen (77.22) and asks to part,
            // whose OK divorces (61.2 type 2, not forced): lover agrees (61.5), the tip gone.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string tip = "ViewTree/BaseLayer/MainView/bottom/tips/sysLoveBreakTips";
            try
            {
                Client.EnterWorld(server);
                // The ?. with == true lets the wait poll while the tip does not exist yet, because
                // a null result compares as false.
                Client.Frames(() => EngineLoop.Find(tip)?.activeInHierarchy == true);
                Client.Tap(tip);
                ConfirmView alert = ConfirmMgr.Instance.CurrentConfirmView;
                Client.Frames(() => alert.btnOk != null && alert.labTips.text == "LoveControl_2000");
                // The tap's seen notice (77.22) must be answered before OK is clicked, so the
                // parting request follows it in the log.
                Client.Frames(() => log.ToString().Contains("reply 77.22 "));
                EngineLoop.click(alert.btnOk.gameObject);
                // The divorce is done once MarryMode_800 shows in the top layer.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("MarryMode_800"));
                // 61.2 packs to 61 × 256 + 2 = 15618, with a 2-byte body.
                Assert.Contains("request 61.2 (15618), 2 body bytes", log.ToString());
                EngineLoop.Wait(2.1f);
                // After the wait, the breakup tip is hidden.
                Assert.False(EngineLoop.Find(tip).activeSelf);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>
        /// Path prefix of the love window, shared by the tests below and by GoHome.
        /// </summary>
        private const string Love = "ViewTree/MiddleLayer/LoveView/";

        [Fact]
        public void APartnersIntimacyRewardIsClaimed()
        {
            // Married (lover a friend with 1314 intimacy), the love window's marry tab lists the
            // rewards: 1 and 2 taken, 3 (1000) claimable; its tap takes it (77.13): its tag shows.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // A spouse is required before the love window has rewards to list.
                MarryTests.Marry();
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_personalZone");
                // Reward 3's text is a colour-marked key, and its taken tag is hidden while it is
                // still claimable.
                Assert.Equal("[279800]LoveIntimateRewardView_200[-]", Client.Shown(Love + "LoveIntimateRewardView/info/3/txt").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(Love + "LoveIntimateRewardView/tags/3").activeSelf);
                Client.Tap(Love + "LoveIntimateRewardView/info/3");
                // Waits for the claim reply to show the tag.
                Client.Frames(() => EngineLoop.Find(Love + "LoveIntimateRewardView/tags/3").activeSelf);

                Assert.True(EngineLoop.Find(Love + "LoveIntimateRewardView/tags/3").activeSelf);
                // The claim opens the new-items alert listing item 1002. Its mask is tapped to
                // close it before the love window is closed.
                Assert.Equal("item_1002", Client.Shown("ViewTree/TopUILabyer/CommonNewItemsAlertView/grid/1(Clone)/item_name_1").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap(Love + "btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void APartnersSkillIsFedAndUpgraded()
        {
            // Married, the skill tab (77.24): skill 1 at level 1, one of two 1001 fed; btn feeds one
            // (77.25), then upgrades it (77.26) to level 2.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                MarryTests.Marry();
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_personalZone");
                EngineLoop.click(Client.Shown(Love + "tabs/tab_skill"));
                UILabel name = Client.Shown(Love + "LoveSkill/skillName").GetComponent<UILabel>();
                UILabel button = EngineLoop.Find(Love + "LoveSkill/btn/label").GetComponent<UILabel>();
                // The skill name and its level are joined with no space: skill 770101 at LV.1.
                Assert.Equal("skill_770101LV.1", name.text);
                Assert.Equal("LoveSkillView_400", button.text);
                // The first tap feeds one item, and the button's key changes to the upgrade text
                // once the server answers.
                Client.Tap(Love + "LoveSkill/btn");
                Client.Frames(() => button.text == "LoveSkillView_300");
                // The second tap upgrades, and the skill becomes 770102 at LV.2.
                Client.Tap(Love + "LoveSkill/btn");
                Client.Frames(() => name.text == "skill_770102LV.2");

                Assert.Equal("skill_770102LV.2", name.text);
                // The second description line shows its own key after the upgrade.
                Assert.Equal("LoveSkillView_200", EngineLoop.Find(Love + "LoveSkill/skillDesc2").GetComponent<UILabel>().text);
                Client.Tap(Love + "btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        /// <summary>Married, the love window's zone tab, its btnHome: the couple's home 43000, whose own screen shows.</summary>
        internal static void GoHome()
        {
            MarryTests.Marry();
            Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_personalZone");
            EngineLoop.click(Client.Shown(Love + "tabs/tab_zone"));
            Client.TapShown(Love + "PersonalZoneView/I/btnHome");
            // Waits for both the map change and LoveMainView, since the home opens its own screen.
            Client.Frames(() => MapParser.Instance.MapId == 43000 && Singleton<LoveMainView>.Instance.IsOpened);
            // The love window stays open over the home, so it is closed here.
            Client.Tap(Love + "btnClose");
        }

        [Fact]
        public void TheCouplesHomeShowsItsOwnScreenAndLogAndBackInTheCityThePartnerIsCalled()
        {
            // The home 43000 shows LoveMainView (the main screen closed) and its dream copy's NPC 104001
            // (77.23, not passed); btnFirstTime's log (77.10): the meeting and the wedding; btnReturn leaves
            // (8.4); in the city the call button's confirm calls lover (77.14), whose own call's confirm answers (77.15).
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                GoHome();
                // The main screen is closed while at home.
                Assert.False(Singleton<com.game.module.main.MainView>.Instance.IsOpened);
                // Waits until the NPC of the dream copy has been placed on the map.
                Client.Frames(() => AppMap.Instance.GetNpcDisplay(104001) != null);
                Client.Tap("ViewTree/LowLayer/LoveMainView/bottomRight/btns/btnFirstTime");
                const string grid = "ViewTree/MiddleLayer/LoveLogView/loglist/ScrolView/grid/";
                // Waits for the second entry, item#1, so both log rows exist before their text is
                // read.
                Client.Frames(() => EngineLoop.Find(grid + "item#1")?.activeSelf == true);
                // EndsWith is used because each entry's text has more before the key.
                Assert.EndsWith("love_first_1", EngineLoop.Find(grid + "item#0/text").GetComponent<UILabel>().text);
                Assert.EndsWith("love_first_2", EngineLoop.Find(grid + "item#1/text").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/LoveLogView/btn_close");
                Client.Tap("ViewTree/LowLayer/LoveMainView/topRight/btnReturn");
                // Leaving brings back map 10000 and the main screen, and the home screen closes.
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<com.game.module.main.MainView>.Instance.IsOpened);
                Assert.False(Singleton<LoveMainView>.Instance.IsOpened);

                Client.TapShown("ViewTree/BaseLayer/MainView/bottomright/btn_personalZone/CallBtn");
                // The ?. chain lets the wait poll before any confirm exists.
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.labTips?.text == "LoveControl_1700");
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // Waits for the lover's call, a second confirm with its own key and an OK button.
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView.labTips?.text == "LoveControl_1100" && ConfirmMgr.Instance.CurrentConfirmView.btnOk != null);
                Assert.Contains("LoveControl_1000", EngineLoop.Dump("ViewTree/TopUILabyer"));
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                Client.Frames(() => log.ToString().Contains("reply 77.15"));
                // 77.15 packs to 77 × 256 + 15 = 19727, with a 1-byte body.
                Assert.Contains("request 77.15 (19727), 1 body bytes", log.ToString());
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ADoubleMountForSaleIsBought()
        {
            // The mount window's double tab (77.18): 20001 owned, 20002 for sale; its btn_buy buys it (77.19).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_mount");
                // menu_s opens the double-mount tab.
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/MountView/function/menu_s"));
                // Row 1 of the grid is mount 20002, which is for sale.
                Client.TapShown("ViewTree/MiddleLayer/MountView/double/list/grid/1");
                UILabel buy = EngineLoop.Find("ViewTree/MiddleLayer/MountView/double/btn_buy/label").GetComponent<UILabel>();
                // Before the purchase, the button shows the buy key.
                Assert.Equal("DoubleMountView_400", buy.text);
                Client.Tap("ViewTree/MiddleLayer/MountView/double/btn_buy");
                // Waits for the button's key to change to the owned text after the 77.19 reply.
                Client.Frames(() => buy.text == "DoubleMountView_200");

                Assert.Equal("DoubleMountView_200", buy.text);
                // Closed through the singleton rather than by a tapped close button.
                Singleton<MountView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
