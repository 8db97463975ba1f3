/*
 * These tests drive the achievement window from the main screen against a game server started on
 * the shipped world and stopped in each test's finally block. They read the pushed state from the
 * AchievementMode singleton and from labels in the view tree. After each tap, the test waits on
 * frames until the server's answer has reached the mode, and only then checks the mode and the
 * rows.
 */
using com.game.module.Achievement;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, which these tests rely on because they
    /// share singletons and the single view tree.
    /// </summary>
    [Collection("AppNet")]
    public class AchievementTests
    {
        /// <summary>
        /// The trailing slash lets row paths be appended directly, as in View + "btn_close".
        /// </summary>
        private const string View = "ViewTree/MiddleLayer/AchievementView/";

        /// <summary>From the main screen: the head button opens the functions, whose achievement button opens the window.</summary>
        private static void OpenAchievements()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
            // The achievement button is looked up with Client.Shown only after the head tap, since
            // it sits in the functions panel that the tap opens.
            EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_achievement"));
        }

        [Fact]
        public void AchievementsPushedOnEnteringShowInTheirViewAndAClaimMovesOneToClaimed()
        {
            // The shipped world: achievement 101 claimable, 102 at 12 of 20.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                AchievementMode mode = Singleton<AchievementMode>.Instance;
                // The tip flag is set from data pushed after entering, so the test waits on frames
                // for it before asserting it.
                Client.Frames(() => mode.ShowTips);
                Assert.True(mode.ShowTips);
                OpenAchievements();
                Transform row = Client.Shown(View + "overview/right/grid/0").transform;
                Assert.Equal("achieve_101", row.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("10/10", row.Find("slider/label").GetComponent<UILabel>().text);
                // The row's sibling "1" is achievement 102, whose slider reads 12 of 20 and so has
                // nothing to claim.
                Assert.Equal("12/20", row.parent.Find("1/slider/label").GetComponent<UILabel>().text);

                EngineLoop.click(row.Find("btnGet").gameObject);
                // The claim is answered asynchronously, so the test waits until doneList has an
                // entry. Then 101 alone must be done and doList empty, which proves exactly one
                // achievement moved.
                Client.Frames(() => mode.Info.list[0].doneList.Count > 0);
                Assert.Equal(new uint[] { 101 }, mode.Info.list[0].doneList);
                Assert.Empty(mode.Info.list[0].doList);
                // The same row swaps its claim button for the claimed mark in place, without being
                // rebuilt.
                Assert.True(row.Find("isGet").gameObject.activeSelf);
                Assert.False(row.Find("btnGet").gameObject.activeSelf);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void EnoughPointsLetTheTitleGoUpAndTheServersTitleUpdateSetsIt()
        {
            // The shipped world: 70 points, title 1 needs 50; the upgrade is accepted and the new title pushed.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                AchievementMode mode = Singleton<AchievementMode>.Instance;
                // With 70 points against title 1's 50, the title tip flag is raised from the
                // entering data.
                Client.Frames(() => mode.isTitleTips);
                Assert.True(mode.isTitleTips);
                OpenAchievements();
                EngineLoop.click(Client.Shown(View + "menu/tog_title"));
                Transform top = Client.Shown(View + "title/top").transform;
                // The label reads held points over the next title's need, here 70 over 50, and
                // that is why btn_up is enabled.
                Assert.Equal("70/50", top.Find("exp_progress/value").GetComponent<UILabel>().text);
                Assert.True(top.Find("btn_up").GetComponent<Button>().isEnabled);

                EngineLoop.click(top.Find("btn_up").gameObject);
                // The flag drops once the server's title update is applied, and that marks the end
                // of the upgrade round trip.
                Client.Frames(() => !mode.isTitleTips);
                Assert.Equal(1, MeVo.instance.AchieveLvl);
                Assert.Equal("[FFFFFF]title_1[-]", top.Find("titleIcon").GetComponent<UILabel>().text);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
