using System.Collections.Generic;
using com.game.module.DailyGoal;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class DailyGoalTests
    {
        [Fact]
        public void DailyGoalsFromTheServerShowATipUntilTheRewardIsClaimed()
        {
            // Goal 5 done and claimable (state 1), goal 6 claimed (2); claiming 5 succeeds.
            GameServer.Server server = Client.Serve("on 44.1\nreply 44.1 [ u8 5 u8 1 u32 3 | u8 6 u8 2 u32 1 ]\n" +
                "on 44.3\nreply 44.3 u16 0 u8 5\n");
            try
            {
                Client.Connect();
                DailyGoalMode mode = Singleton<DailyGoalMode>.Instance;
                List<int> codes = new List<int>();
                mode.dataUpdated += (sender, code) => codes.Add(code);
                mode.GetInfoFromSever();
                Client.Frames(() => codes.Count > 0);

                Assert.Equal(new[] { (int)DailyGoalMode.UPDATE_INFO }, codes);
                Assert.Equal(3u, mode.GetPDailyGoal(5).value);
                Assert.True(mode.ShowTipsDaily);

                mode.GetReward(5);
                Client.Frames(() => codes.Count > 1);
                Assert.Equal(DailyGoalMode.UPDATE_DG, codes[1]);
                Assert.Equal(2, mode.GetPDailyGoal(5).state);
                Assert.False(mode.ShowTipsDaily);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
