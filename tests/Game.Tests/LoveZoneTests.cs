/*
 * Drives the love window's personal zone end to end against the shipped server script. Each test
 * enters the world and opens the zone through the main view's love button and the zone tab. It
 * then taps through the zone's controls and asserts on the labels that the server's replies fill
 * in. The private OpenZone helper holds those opening steps and returns the zone singleton once it
 * shows the player's own name, so each later test starts from the same shown zone. Every test
 * stops its server in a finally block.
 */
using com.game.module.Love;
using com.game.module.test;
using Assets.Scripts.com.game.module.Love;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, never in parallel. These tests
    /// all reach the same Singleton views, so they must not overlap.
    /// </summary>
    [Collection("AppNet")]
    public class LoveZoneTests
    {
        [Fact]
        public void APersonalZoneShowsThePlayersZoneFromTheServer()
        {
            // The shipped world: my zone ("hero", level 80, guild Owls): 4 roses, 7 likes, no partner;
            // messages from "rose" and "rival". The love button, then the zone tab.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The singleton is fetched before the taps, so the wait below can watch it. The
                // wait checks gameObject for null before calling FindInChild, because the view may
                // not be built yet.
                PersonalZoneView zone = Singleton<PersonalZoneView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_personalZone");
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/LoveView/tabs/tab_zone"));
                // Only the name is awaited. The flower and like counts below have no wait of their
                // own, so they must be filled by the same update that sets the name to hero.
                Client.Frames(() => zone.gameObject != null && zone.FindInChild<UILabel>("name").text == "hero");
                Assert.True(Singleton<LoveView>.Instance.IsOpened);
                Assert.Equal("hero", zone.FindInChild<UILabel>("name").text);
                Assert.Equal("4", zone.FindInChild<UILabel>("flower").text);
                Assert.Equal("7", zone.FindInChild<UILabel>("praisetxt").text);
                // The messages get a wait of their own. Dump renders the subtree as text, and the
                // check looks for a UILabel whose text is hello.
                const string Messages = "ViewTree/MiddleLayer/LoveView/PersonalZoneView/messages";
                Client.Frames(() => EngineLoop.Dump(Messages).Contains("[UILabel \"hello\"]"));
                Assert.Contains("[UILabel \"hello\"]", EngineLoop.Dump(Messages));

                // The signature typed is sent (76.4); the input shows the one the server kept.
                UIInput sign = EngineLoop.Find("ViewTree/MiddleLayer/LoveView/PersonalZoneView/signInput").GetComponent<UIInput>();
                // Typing alone is what the test does to send the signature; no button is tapped
                // for it.
                EngineLoop.type(sign.gameObject, "my sign");
                // The wait is for the input to change away from what was typed, not for a given
                // value. The assert then pins it to the signature the server kept, glad to meet
                // you.
                Client.Frames(() => sign.value != "my sign");
                Assert.Equal("glad to meet you", sign.value);
                Client.Tap("ViewTree/MiddleLayer/LoveView/btnClose");
            }
            finally
            {
                // Runs even when an assertion above throws, so a failing test still stops its
                // server.
                Client.Stop(server);
            }
        }

        /// <summary>
        /// Prefix of the zone's subtree in the view tree. Its trailing slash lets child names such
        /// as I/btnShake be appended directly.
        /// </summary>
        private const string Zone = "ViewTree/MiddleLayer/LoveView/PersonalZoneView/";

        /// <summary>The love button, then the zone tab: the player's own zone once its name shows.</summary>
        private static PersonalZoneView OpenZone()
        {
            PersonalZoneView zone = Singleton<PersonalZoneView>.Instance;
            Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_personalZone");
            EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/LoveView/tabs/tab_zone"));
            // Stricter than the first test's wait: the object must be built, active and showing
            // hero. Callers get back the same singleton, which the shake test later watches until
            // it shows rose's name.
            Client.Frames(() => zone.gameObject != null && zone.gameObject.activeSelf && zone.FindInChild<UILabel>("name").text == "hero");
            return zone;
        }

        [Fact]
        public void TheRecordTabListsWhoVisitedAndWhoLiked()
        {
            // The love window's record tab asks the zone's record (76.12): rose visited, rival liked.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenZone();
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/LoveView/tabs/tab_record"));
                // Rows are named by their index under items/items. Each content label is a
                // coloured name followed by a key as it stands.
                const string Rows = "ViewTree/MiddleLayer/LoveView/PersonalZoneRecordView/items/items/";
                // Client.Shown is used for the first row only. Once row 0 is shown, row 1 is read
                // straight away with Find, so both rows must be built together. Row 0 is rose with
                // key _100 and row 1 is rival with key _200.
                Assert.Equal("[1094e9]rose[-][8f602f]PersonalZoneRecordView_100[-]", Client.Shown(Rows + "0/content").GetComponent<UILabel>().text);
                Assert.Equal("[1094e9]rival[-][8f602f]PersonalZoneRecordView_200[-]", EngineLoop.Find(Rows + "1/content").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/LoveView/btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AShakeFindsRoseWhoseZoneTakesALike()
        {
            // I/btnShake, the shake screen's btnShake (76.8): rose and rival; rose's btnZone opens her
            // zone (76.1 by her id: 5 likes), whose btnLike likes it (76.5): 6 likes, 21 popular.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                // The returned zone is kept so the same view can be watched when it switches to
                // rose's zone.
                PersonalZoneView zone = OpenZone();
                Client.Tap(Zone + "I/btnShake");
                // The shake screen's own button is reached with TapShown, since that screen is
                // opened by the tap just before.
                Client.TapShown("ViewTree/HighLayer/ShakeView/btnShake");
                Assert.Equal("rose", Client.Shown("ViewTree/HighLayer/ShakePersonView/items/0/name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/HighLayer/ShakePersonView/items/0/btnZone");
                // The name turning to rose marks that her zone, asked for by her id, has replaced
                // the player's own in the same view.
                Client.Frames(() => zone.gameObject != null && zone.gameObject.activeSelf && zone.FindInChild<UILabel>("name").text == "rose");
                // The label is fetched once and held. The like reply writes into this same label,
                // which the wait then sees go from 5 to 6.
                UILabel likes = zone.FindInChild<UILabel>("praisetxt");
                Assert.Equal("5", likes.text);
                Client.TapShown(Zone + "Other/Other/btnLike");
                Client.Frames(() => likes.text == "6");

                Assert.Equal("6", likes.text);
                // Popularity is read without a wait, so the like reply must set it in the same
                // update as the count.
                Assert.Equal("21", zone.FindInChild<UILabel>("popularity").text);
                Client.Tap("ViewTree/MiddleLayer/LoveView/btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AMessageLeftShowsFirstAndItsDeleteHidesIt()
        {
            // I/btnMessage, a line typed, messageInput/btnMessage (76.6): hero's line leads the list;
            // I/btnManager, then its btnDel (76.9) deletes it.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenZone();
                Client.Tap(Zone + "I/btnMessage");
                // The input only appears after I/btnMessage, hence Shown before typing into it.
                EngineLoop.type(Client.Shown(Zone + "messageInput/input"), "nice to meet you");
                Client.Tap(Zone + "messageInput/btnMessage");
                // The first row's label is held before the reply comes. It reads nice to meet you
                // only once the new message is placed first, ahead of the shipped ones.
                UILabel first = EngineLoop.Find(Zone + "messages/0/content").GetComponent<UILabel>();
                Client.Frames(() => first.text == "nice to meet you");
                // The name label joins level and name: 80 and hero from the shipped zone.
                Assert.Equal("80 hero", EngineLoop.Find(Zone + "messages/0/name").GetComponent<UILabel>().text);

                Client.Tap(Zone + "messageInput/btnReturn");
                Client.Tap(Zone + "I/btnManager");
                Client.Tap(Zone + "messages/0/btnDel");
                // The deleted row is hidden, not destroyed: Find still returns messages/0, and the
                // wait reads its activeSelf.
                Client.Frames(() => !EngineLoop.Find(Zone + "messages/0").activeSelf);
                // LoveControl_400 is looked for as a UILabel in the top layer's dump once the row
                // is gone.
                Assert.Contains("[UILabel \"LoveControl_400\"]", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Client.Tap("ViewTree/MiddleLayer/LoveView/btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void GiftsBoughtWithBoundDiamondsShowInTheZone()
        {
            // btnGiftAdd's quick buy: ten at price 4706's 2 bound diamonds; btn_buy places them (76.7).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                PersonalZoneView zone = OpenZone();
                Client.Tap(Zone + "btnGiftAdd");
                // The quick buy's need label reads 20: ten gifts at 2 bound diamonds each.
                Assert.Equal("20", Client.Shown("ViewTree/TopLayer/QuickBuyWindow/need/value").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopLayer/QuickBuyWindow/btn_buy");
                // The gift label is held and awaited until it reads 10, after the purchase places
                // the gifts.
                UILabel gifts = zone.FindInChild<UILabel>("gift");
                Client.Frames(() => gifts.text == "10");
                Assert.Equal("10", gifts.text);
                Client.Tap("ViewTree/MiddleLayer/LoveView/btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ShowingTheZoneTellsTheWorldChat()
        {
            // I/btnShow (no guild: the world chat, 76.11): the line comes back with hero's role.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                OpenZone();
                Client.Tap(Zone + "I/btnShow");
                // The chat line's return is seen as a LoveControl_200 label in the top layer's
                // dump.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("LoveControl_200"));
                Assert.Contains("[UILabel \"LoveControl_200\"]", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Client.Tap("ViewTree/MiddleLayer/LoveView/btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheSexTogglesAreOneGroupAndTheOneOnIsSentOnClosing()
        {
            // Male at opening (76.1: sex 1); female, male, female again leave female alone on, which closing sends (76.13).
            ServerLog log = new ServerLog();
            // Serving with a ServerLog records the traffic, so the test can find the request sent
            // on closing. EnterWorld is then called on this already served world.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                OpenZone();
                // After each tap the two toggles are compared as one tuple, so exactly the tapped
                // one must be on. Traced: female gives (false, true), male gives (true, false),
                // female gives (false, true) again.
                foreach (string sex in new[] { "female", "male", "female" })
                {
                    Client.TapShown(Zone + "sexTog/" + sex);
                    Assert.Equal((sex == "male", sex == "female"), (EngineLoop.Find(Zone + "sexTog/male").GetComponent<UIToggle>().value, EngineLoop.Find(Zone + "sexTog/female").GetComponent<UIToggle>().value));
                }
                Client.Tap("ViewTree/MiddleLayer/LoveView/btnClose");
                // The wait reads the log's text for request 76.13, which appears once the window
                // is closed.
                Client.Frames(() => log.ToString().Contains("request 76.13"));
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
