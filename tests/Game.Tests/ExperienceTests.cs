using System.Collections.Generic;
using com.game.module.test;
using com.game.module.Experience;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ExperienceTests
    {
        [Fact]
        public void LivenessPushedOnEntryAndAClaimedRewardFillExperienceMode()
        {
            // Entry: liveness 60, reward 10 claimed, event 3 done once for 5 points; claiming 20 succeeds.
            GameServer.Server server = Client.Serve(Client.World.Replace("on 1.6\nreply 1.6 u16 0\n", "on 1.6\nreply 1.6 u16 0\nreply 53.1 u16 60 [ u16 10 ] [ u8 1 i32 5 u32 3 ]\n") +
                "on 53.3\nreply 53.3 u16 0 u16 20\n");
            try
            {
                Client.EnterWorld(server);
                ExperienceMode mode = Singleton<ExperienceMode>.Instance;
                Client.Frames(() => mode.Infos != null);
                Assert.Equal(60, mode.CurLivenessValue);
                Assert.Equal(5, mode.Infos[3].value);
                Assert.True(mode.RewardInfo.ContainsKey(10));

                List<int> codes = new List<int>();
                mode.dataUpdated += (sender, code) => codes.Add(code);
                Singleton<ExperienceControl>.Instance.GetReward(20);
                Client.Frames(() => codes.Count > 0);

                Assert.Equal(new[] { ExperienceMode.UPDATE_REWARD }, codes);
                Assert.Equal(20, mode.GetRewardId);
                Assert.True(mode.RewardInfo.ContainsKey(20));
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
