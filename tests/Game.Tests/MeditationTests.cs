/*
 * Exercises meditation against the scripted server in three ways: opening the window by its
 * main-screen button, leaving the hero idle until a start request goes out, and having a start
 * refused. Each test waits in frames for the mode's state instead of sleeping. It reads labels
 * from the view and stops the server in finally. The server log proves which requests were sent
 * and which were not.
 */
using System.IO;
using com.game;
using com.game.module.Meditation;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MeditationTests
    {
        [Fact]
        public void TheMeditationButtonOpensTheViewFilledWithTheServersMeditationInfo()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                MeditationView view = Singleton<MeditationView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_meditation");
                Client.Frames(() => view.IsOpened && Singleton<MeditationMode>.Instance.MeditationInfo != null);
                // 2 h (7200 s) meditated, 300 exp, 40 spirit.

                Assert.Equal(7200u, Singleton<MeditationMode>.Instance.MeditationInfo.time);
                Assert.False(MeditationMode.IsFull);
                Assert.Equal("40", view.FindInChild<UILabel>("big/item").text);
                Assert.Equal("12", view.FindInChild<Button>("big/btnGold").label.text);
                // The slider is expected at 0.5 of 3, about 0.167. It is compared to three decimal
                // places so float rounding can't fail it.
                Assert.Equal(0.5f / 3f, view.FindInChild<UISlider>("big/slider").value, 3);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void SixtySecondsIdleInTheCityMeditateAndTheWindowShowsTheInfoThatCameWithTheStart()
        {
            // The shipped world: the start (83.2, sent by the hero's AI after 60 s idle) brings the
            // meditation info (83.1): 2 h, 300 exp, 40 spirit; the window, opened while meditating, asks none.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                object info = Singleton<MeditationMode>.Instance.MeditationInfo; // an earlier test's
                // Runs 3000 frames with no input, the idle spell after which the hero's AI sends
                // the start.
                EngineLoop.Frames(3000);
                Client.Frames(() => Singleton<MeditationMode>.Instance.MeditationInfo != info); // the start's 83.1 taken, not only logged (before it is sent)
                Assert.Contains("request 83.2", log.ToString());
                // The button is tapped only after the start's info has arrived, so the window
                // opens while meditation is already on.
                Client.TapShown("ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_meditation");
                MeditationView view = Singleton<MeditationView>.Instance;
                Client.Frames(() => view.IsOpened);
                Assert.Equal("02:00", view.FindInChild<UILabel>("big/slider/time").text);
                Assert.Equal("300", view.FindInChild<UILabel>("big/exp").text);
                Assert.DoesNotContain("request 83.1", log.ToString());
                // The window's stop ends it (83.3).
                Client.Tap("ViewTree/LowLayer/MeditationView/big/btnStop");
                Client.Frames(() => !Singleton<MeditationMode>.Instance.IsOnMeditation);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedStartShowsTheErrorAndLeavesMeditationOff()
        {
            // Starting is refused with code 8399, which the error table lacks.
            GameServer.Server server = Client.Serve(Client.Shipped + "on 83.2\nreply 83.2 u16 8399\n");
            try
            {
                // Only connects, without entering the world, and then calls the start directly, so
                // no button or idle wait takes part.
                Client.Connect();
                Singleton<MeditationControl>.Instance.CallStartMeditation();
                // Waits until the error text shows in the top UI layer's dump. The refused start
                // must also leave IsOnMeditation false.
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 8399 is not defined"));
                Assert.Contains("Errorcode 8399 is not defined", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.False(Singleton<MeditationMode>.Instance.IsOnMeditation);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
