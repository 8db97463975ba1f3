/*
 * Checks daily goals from the shipped world: the claimable goal's tip flag, claiming it from the
 * daily goal screen, the growth tab's progress, and a goal's go button leading on to another
 * screen.
 */
using com.game.module.DailyGoal;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class DailyGoalTests
    {
        [Fact]
        public void DailyGoalsFromTheServerShowATipUntilTheRewardIsClaimed()
        {
            // The shipped world: goal 5 done and claimable (state 1), goal 6 claimed (2); claiming 5 succeeds.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                DailyGoalMode mode = Singleton<DailyGoalMode>.Instance;
                // Waits until goal 5 has arrived as claimable before reading its value and the tip
                // flag.
                Client.Frames(() => mode.GetPDailyGoal(5)?.state == 1);
                Assert.Equal(3u, mode.GetPDailyGoal(5).value);
                // ShowTipsDaily is true while a goal can be claimed.
                Assert.True(mode.ShowTipsDaily);

                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_richang");
                Transform row = Client.Shown("ViewTree/MiddleLayer/DailyGoalView/contents/grid/1005").transform;
                Assert.Equal("dailygoal_5", row.Find("name").GetComponent<UILabel>().text);
                // A goal already claimed (state 2) gets no row.
                Assert.Null(row.parent.Find("1006"));
                // Claiming moves goal 5 to state 2. With nothing left to claim, the tip flag turns
                // off.
                EngineLoop.click(row.Find("btn_join").gameObject);
                Client.Frames(() => mode.GetPDailyGoal(5).state == 2);
                Assert.False(mode.ShowTipsDaily);

                // The growth tab lists the growth tasks: task 1 to claim, task 2 under way.
                Client.Tap("ViewTree/MiddleLayer/DailyGoalView/BG/function/chb_menu_grow");
                // The growth row shows its progress as "3/2".
                Assert.Equal("3/2", Client.Shown("ViewTree/MiddleLayer/DailyGoalView/contents/grid/2000002/numlabel").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/DailyGoalView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheDailyActivitiesGoalsGoOpensTheActivityListWhoseTapOpensAdventure()
        {
            // Goal 7 under way names guide 25 (the daily activities): its btn_go opens the main screen's
            // activity list (MainTopRightView.ActivityOnClick), whose dzfc opens the adventure.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_richang");
                Assert.Equal("0/1", Client.Shown("ViewTree/MiddleLayer/DailyGoalView/contents/grid/2007/numlabel").GetComponent<UILabel>().text);
                // The go button uses the goal's guide to open the main view's activity list rather
                // than a screen of its own.
                Client.Tap("ViewTree/MiddleLayer/DailyGoalView/contents/grid/2007/btn_go");
                Client.TapShown("ViewTree/BaseLayer/MainView/activitylist/dzfc");
                // Getting a shown chest in the first copy shows the adventure screen has opened
                // and filled.
                Client.Shown("ViewTree/MiddleLayer/AdventureView/MainView/copys/grid/1/chest");
                Client.Tap("ViewTree/MiddleLayer/AdventureView/MainView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
