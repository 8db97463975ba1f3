/*
 * Checks the goddess light blessing in a served shipped world. The mode singleton holds the
 * player's experience and whether the blessing has begun. The main screen's button opens the view
 * that shows these, and its pray button walks the player into the blessing's area. The second test
 * serves with a server log so the requests sent can be counted. Both tests reset the mode with
 * zeros at the end so its timers don't carry into later tests.
 */
using System.IO;
using com.game.module.test;
using UnityEngine;
using Assets.Scripts.com.game.module.GodnessLight;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GoddessLightTests
    {
        [Fact]
        public void GoddessLightShowsItsBonusesAndPrayingAddsExperience()
        {
            // Shipped: the normal blessing runs for 600 s; 500 exp so far, not praying, couple
            // bonus on. Praying is accepted and the server says the blessing has begun.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_godnessLight";
            try
            {
                GoddessLightMode mode = Singleton<GoddessLightMode>.Instance;
                // The test waits both for the server's 500 exp and for the button to be live in
                // the hierarchy before tapping it.
                Client.Frames(() => mode.exp == 500 && EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                GoddessLightView view = Singleton<GoddessLightView>.Instance;
                Client.Frames(() => view.IsOpened);
                Transform ui = view.gameObject.transform;
                // The label's text is the prefix GoddessLightView_100 followed by the exp, here
                // 500.
                Assert.Equal("GoddessLightView_100500", ui.Find("exp").GetComponent<UILabel>().text);
                Assert.Equal("100", ui.Find("addGodness").GetComponent<UILabel>().text);
                Assert.Equal("400", ui.Find("addCouple").GetComponent<UILabel>().text);
                Assert.Equal("0", ui.Find("addMount").GetComponent<UILabel>().text);

                // Pray walks the player into the blessing's area, where the blessing begins.
                Client.Tap("ViewTree/MiddleLayer/GodnessLightView/btnPray");
                Client.Frames(() => mode.IsBlessBegin());
                EngineLoop.Wait(0.6f);
                Client.Tap(button);
                UILabel exp = Client.Shown("ViewTree/MiddleLayer/GodnessLightView/exp").GetComponent<UILabel>();
                // The reopened label is empty until it is filled, so the parse below waits for its
                // text.
                Client.Frames(() => exp.text != "");
                // Strips the fixed prefix and parses the rest as the exp, which must have risen
                // past its starting 500.
                Assert.True(int.Parse(exp.text.Substring("GoddessLightView_100".Length)) > 500);
                Client.Tap("ViewTree/MiddleLayer/GodnessLightView/btnClose");
                // The blessing over, its timers stop.
                mode.UpdateInfo(0, 0, 0, 0, 0);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void WalkingOutOfTheAreaEndsThePrayerOnce()
        {
            // Praying (btnPray walks the player in, 75.3), the stick walks him down out of the area:
            // the prayer's end (75.4) goes once and is taken, not praying, 520 exp (75.2).
            StringWriter log = new ServerLog();
            // Serve starts the server with the log attached but does not enter the world, so the
            // world is entered inside the try and the log catches every request.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_godnessLight";
            try
            {
                Client.EnterWorld(server);
                GoddessLightMode mode = Singleton<GoddessLightMode>.Instance;
                Client.Frames(() => EngineLoop.Find(button)?.activeInHierarchy == true);
                Client.Tap(button);
                Client.TapShown("ViewTree/MiddleLayer/GodnessLightView/btnPray");
                Client.Frames(() => mode.IsBlessBegin());
                EngineLoop.press(Client.Shown("ViewTree/BaseLayer/MainView/bottomleft/Joystick/range"));
                // Dragging the stick down by 50 walks the player out of the blessing's area, and
                // leaving the area ends the prayer.
                EngineLoop.drag(new Vector2(0, -50));
                Client.Frames(() => !mode.IsBlessBegin());
                EngineLoop.release();
                // Four more seconds let any repeated end request go out before the count below.
                EngineLoop.Wait(4f);

                Assert.False(mode.IsBlessBegin());
                // Exactly one end request (75.4) may appear in the log, so staying outside the
                // area must not send it again.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "request 75.4 "));
                Client.Tap(button);
                // The prefix followed by 520, the exp the server sent once the prayer ended
                // (75.2).
                Assert.Equal("GoddessLightView_100520", Client.Shown("ViewTree/MiddleLayer/GodnessLightView/exp").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/GodnessLightView/btnClose");
                mode.UpdateInfo(0, 0, 0, 0, 0);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
