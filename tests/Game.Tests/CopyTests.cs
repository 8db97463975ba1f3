/*
 * Plays the copy (dungeon) flow end to end against a scripted server. It covers the chapter and
 * copy list, fighting and the award, failing by timeout or death, sweeps and their VIP check,
 * chapter star boxes, and buying an inspire. Each test opens the copy screen from the main view's
 * fuben button and picks a copy under Points. Tests that check requests pass a ServerLog to
 * Client.Serve and then search its text for "request"/"reply" lines. Scripts are changed by
 * appending lines or by Replace on the shipped text, and every test stops its server in finally.
 */
using System.IO;
using com.game;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class CopyTests
    {
        /// <summary>
        /// Root for the point view's copy grid, boxes, elite toggle and enter buttons.
        /// </summary>
        private const string Points = "ViewTree/MiddleLayer/CopyPointView/";

        /// <summary>
        /// Throws if the path is absent, so an assert on a missing label fails loudly.
        /// </summary>
        private static string Label(string path)
        {
            return EngineLoop.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void TheCopyButtonListsTheChaptersOpenCopiesAndTheEliteOnes()
        {
            // The shipped copies (res/world/copy.txt): chapter 1 has 20101 (3 stars) and 20102 open in
            // its common group, 20111 in its elite group; chapter 2's copy is closed.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                // The fuben button opens CopyView with its CopyPointView; waiting on the point
                // view makes sure the grids exist before they are read.
                Screen.Opened(ViewLayer.MiddleLayer, "CopyPointView");

                Assert.Equal("chapter_1", Label("ViewTree/MiddleLayer/CopyView/chapters/grid/1/name"));
                Assert.Equal("map_20101", Label(Points + "points/grid/20101/name"));
                Assert.Equal("3", Label(Points + "points/grid/20101/star"));
                Assert.Equal("map_20102", Label(Points + "points/grid/20102/name"));
                // Elite copy 20111 is not built into the common group at all, so Find gives null.
                Assert.Null(EngineLoop.Find(Points + "points/grid/20111"));
                // Chapter 1's first box is taken; its second needs 6 stars of the 3 reached.
                Assert.True(EngineLoop.Find(Points + "boxes/box0/get").activeInHierarchy);
                Assert.False(EngineLoop.Find(Points + "boxes/box1/hhhd").activeInHierarchy);

                // The elite toggle shows the elite group; chapter 2 has no open copy to enter.
                Client.TapShown(Points + "ckb_JY");
                Assert.True(EngineLoop.Find(Points + "points/grid/20111").activeInHierarchy);
                Assert.False(EngineLoop.Find(Points + "points/grid/20101").activeInHierarchy);
                Client.Tap("ViewTree/MiddleLayer/CopyView/chapters/grid/2");
                // With no open copy in chapter 2, the enter button is hidden.
                Assert.False(EngineLoop.Find(Points + "btn_ok").activeInHierarchy);
                Client.Tap("ViewTree/MiddleLayer/CopyView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ACopyFromTheListIsFoughtAwardedAndLeftForTheCityWithTheMainScreen()
        {
            // Copy 20101 holds two dummies; killed, the copy asks for its result (8.5: 3 stars, two
            // of 1001 and 30 silver dropped), whose award adds the copy's 50 silver (its reward row).
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                // Entering is kept separate from Serve because the server has to be created first
                // with the log attached.
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                Screen.Opened(ViewLayer.MiddleLayer, "CopyPointView");
                Client.Tap(Points + "points/grid/20101");
                Client.Tap(Points + "btn_ok");
                const string skill = "ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1";
                // The fight is ready only once both dummies are spawned with AI controllers and
                // the skill button exists. The null-conditional stops a monster without a
                // controller yet from throwing.
                Client.Frames(() => AppMap.Instance.monsterList.Count == 2 && AppMap.Instance.monsterList.TrueForAll(m => m.Controller?.AiController != null) && EngineLoop.Find(skill) != null);
                Assert.Equal(20101u, MapParser.Instance.MapId);

                // One skill tap kills both dummies; that sends 8.5 for the result.
                Client.Tap(skill);
                const string award = "ViewTree/MiddleLayer/CopyAwardView/win/";
                Client.Frames(() => EngineLoop.Find(award + "bottom/btn_close")?.activeInHierarchy == true);
                Assert.Contains("request 8.5", log.ToString());
                Assert.True(EngineLoop.Find(award + "top/stars/3").activeSelf);
                Assert.Equal("2", Label(award + "awardItems/drogScrollView/grid/1001/num"));
                // The silver shown (900002) is 30 dropped plus the copy's 50 reward, which gives
                // 80.
                Assert.Equal("80", Label(award + "awardItems/drogScrollView/grid/900002/num"));

                // The damage screen opens on the player's own tab, with his hits.
                Client.Tap(award + "bottom/btn_damage");
                Transform damage = Screen.Opened(ViewLayer.TopUILabyer, "DamageInfoView");
                // The title starts empty and fills once the damage data is in.
                Client.Frames(() => damage.Find("Left/title").GetComponent<UILabel>().text != "");
                Assert.True(damage.Find("function/my").GetComponent<UIToggle>().value);
                Assert.StartsWith("hero (100%)", damage.Find("Left/title").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopUILabyer/DamageInfoView/btn_close");

                Client.Tap(award + "bottom/btn_close");
                // Map 10000 together with an open MainView means the return to the city has
                // finished.
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                // Leaving the copy sends 8.24 and 8.4, and both are checked in the log.
                Assert.Contains("request 8.24", log.ToString());
                Assert.Contains("request 8.4", log.ToString());
                Assert.True(EngineLoop.Find("ViewTree/BaseLayer/MainView/left/btn_fuben").activeInHierarchy);
                Assert.True(EngineLoop.Find("ViewTree/BaseLayer/MainView/left/btn_liaotian").activeInHierarchy);
                // The battle view closes on return, while the city's buttons are back.
                Assert.False(Singleton<BattleView>.Instance.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ACopyNotClearedInItsTimeIsLostAndItsScreenLeadsBackToTheCity()
        {
            // This copy lasts 2 seconds (8.8).
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 4.1 u32 20102\nreply 4.1 u32 20102 u8 1 u16 10 u16 10\nreply 8.8 u32 2\n");
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                Screen.Opened(ViewLayer.MiddleLayer, "CopyPointView");
                Client.Tap(Points + "points/grid/20102");
                Client.Tap(Points + "btn_ok");
                // The fail view opens by itself when the time runs out.
                Screen.Opened(ViewLayer.MiddleLayer, "CopyFailView");
                Assert.Equal(20102u, MapParser.Instance.MapId);

                Client.Tap("ViewTree/MiddleLayer/CopyFailView/btn_return");
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                Assert.True(Singleton<MainView>.Instance.IsOpened);
                // Returning destroys the fail view rather than hiding it, so Find gives null.
                Assert.Null(EngineLoop.Find("ViewTree/MiddleLayer/CopyFailView"));
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AWeakPlayerFelledInACopyWithoutReviveLosesIt()
        {
            // The hero enters with 1 HP; copy 20101's dummies fell him and the copy gives no revive.
            GameServer.Server server = Client.EnterWorld(Client.Shipped.Replace("check u64 52000 u64 52000", "check u64 1 u64 52000"));
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                Screen.Opened(ViewLayer.MiddleLayer, "CopyPointView");
                Client.Tap(Points + "points/grid/20101");
                Client.Tap(Points + "btn_ok");
                Screen.Opened(ViewLayer.MiddleLayer, "CopyFailView");

                Assert.Equal(20101u, MapParser.Instance.MapId);
                // CurHp reaching exactly 0 shows the hero was felled rather than the copy timing
                // out.
                Assert.Equal(0ul, MeVo.instance.CurHp);
                // With no revive in this copy, the revive view stays closed and only the fail view
                // opens.
                Assert.False(Singleton<com.game.Public.Revive.ReviveView>.Instance.IsOpened);
                Client.Tap("ViewTree/MiddleLayer/CopyFailView/btn_return");
                Client.Frames(() => MapParser.Instance.MapId == 10000);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheThreeStarCopysSweepIsAnsweredAndItsWaitingGoes()
        {
            // 20101 has 3 stars: at a test's VIP 5 (the ten sweeps need VIP 2) they, paid in diamonds for the tickets
            // lacking, ask 8.15.
            StringWriter log = new ServerLog();
            // Appending VIPTests.Vip5 raises the player to VIP 5, which passes the sweep's VIP 2
            // check.
            GameServer.Server server = Client.Serve(Client.Shipped + VIPTests.Vip5, log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                Screen.Opened(ViewLayer.MiddleLayer, "CopyPointView");
                Client.Tap(Points + "points/grid/20101");
                Client.Tap(Points + "btn_threestar");
                Client.TapShown("ViewTree/MiddleLayer/CopyDetailView/btn_fast_fight1");
                // Confirms paying diamonds for the missing tickets; only then is 8.15 sent.
                Client.TapShown("ViewTree/ConfirmView2(Clone)/tanchuang1/btn_queding");
                // Waits for the logged reply rather than the request, so the client has had the
                // answer to handle.
                Client.Frames(() => log.ToString().Contains("reply 8.15"));
                Client.Settle(server);
                // One more second lets the waiting view close after the reply before it is
                // checked.
                EngineLoop.Wait(1);
                Assert.False(Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened);
                Client.Tap("ViewTree/MiddleLayer/CopyDetailView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/CopyView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AChaptersBoxOpensAtItsStarsAndIsTakenOnATap()
        {
            // 20102 was cleared with 3 stars too: chapter 1 has 6 stars, enough for its second box.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "push 8.3 [ u32 20102 i32 0 u8 3 ]\n");
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                Screen.Opened(ViewLayer.MiddleLayer, "CopyPointView");
                Client.Tap("ViewTree/MiddleLayer/CopyView/chapters/grid/1");
                // The stars are counted when the chapter is shown, so the test waits for box1's
                // hhhd to light up.
                Client.Frames(() => EngineLoop.Find(Points + "boxes/box1/hhhd").activeInHierarchy);
                Assert.True(EngineLoop.Find(Points + "boxes/box1/hhhd").activeInHierarchy);

                // Taking the box turns hhhd off and get on.
                Client.Tap(Points + "boxes/box1");
                Client.Frames(() => EngineLoop.Find(Points + "boxes/box1/get").activeInHierarchy);
                Assert.True(EngineLoop.Find(Points + "boxes/box1/get").activeInHierarchy);
                Assert.False(EngineLoop.Find(Points + "boxes/box1/hhhd").activeInHierarchy);
                Client.Tap("ViewTree/MiddleLayer/CopyView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheInspireOfACopyWithEmbraveIsBoughtAndRaisesTheDamage()
        {
            // Copy 20102's row names its inspire: the fight screen's btn_guwu shows the rate of 4.21 (none);
            // its confirm buys it (4.22): 5% for 80 s.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                Screen.Opened(ViewLayer.MiddleLayer, "CopyPointView");
                Client.Tap(Points + "points/grid/20102");
                Client.Tap(Points + "btn_ok");
                const string guwu = "ViewTree/BaseLayer/BattleView/GuWuBattleView/";
                Client.Frames(() => EngineLoop.Find(guwu + "btn_guwu")?.activeInHierarchy == true);
                // The label key is followed by the current rate, here 0% because 4.21 reports no
                // inspire.
                Assert.Equal("GuWuBattleView_7000%", Label(guwu + "btn_guwu/label"));
                Client.Tap(guwu + "btn_guwu");
                // The confirm view is made asynchronously, so the test waits for its OK button
                // before clicking it.
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                // HurtAdd_GW is in hundredths: 500 is the bought 5%, and the label then ends in
                // 5%.
                Client.Frames(() => MeVo.instance.HurtAdd_GW == 500);
                Assert.Equal("GuWuBattleView_7005%", Label(guwu + "btn_guwu/label"));
                Assert.Equal(1180u, MeVo.instance.diamond);
                // Waits a little over a second so the timer label has been refreshed at least once
                // before it is read.
                EngineLoop.Wait(1.1f);
                Assert.Equal("80s", Label(guwu + "lab_time"));
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheSweepAsksAPlayerWhoNeverPaidForVip2()
        {
            // The shipped VIP 0: the ten sweeps need VIP 2 (the VIP right 2): the VIP confirm says so, and 8.15 never goes out.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_fuben");
                Screen.Opened(ViewLayer.MiddleLayer, "CopyPointView");
                Client.Tap(Points + "points/grid/20101");
                Client.Tap(Points + "btn_threestar");
                Client.TapShown("ViewTree/MiddleLayer/CopyDetailView/btn_fast_fight1");
                // The tip joins two text keys with no VIP 2: the VIP level needed and the prompt.
                Assert.Equal("VIPControl_2002VIPControl_300", Client.Shown("ViewTree/ConfirmView(Clone)/tanchuang1/tip").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                // The confirm's OK opens the VIP screen rather than sweeping.
                Screen.Opened(ViewLayer.MiddleLayer, "VIPView");
                // The log never shows the sweep request.
                Assert.DoesNotContain("request 8.15 ", log.ToString());
                Client.Tap("ViewTree/MiddleLayer/VIPView/btn_guanbi");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
