using com.game;
using com.game.module.test;
using com.game.module.Baby;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class BabyTests
    {
        [Fact]
        public void BabyInfoAskedOnEnteringShowsInTheBabyView()
        {
            // Level 2 with 30 exp; fed once of 5 today; the level 1 reward is taken.
            GameServer.Server server = Client.Serve(Client.World + "on 77.6\nreply 77.6 u8 2 u32 30 u8 1 u8 5 [ u8 1 ]\n");
            try
            {
                Client.EnterWorld(server);
                BabyMode mode = Singleton<BabyMode>.Instance;
                Client.Frames(() => mode.BabyInfo != null && mode.BabyInfo.level == 2);
                Assert.Equal(new byte[] { 1 }, mode.BabyInfo.awardLevels);

                BabyView view = Singleton<BabyView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened);
                Transform root = view.gameObject.transform;
                Assert.Equal("Lv.2", root.Find("level").GetComponent<UILabel>().text);
                Assert.Equal("30/100", root.Find("exp/label").GetComponent<UILabel>().text);
                Assert.Equal("4", root.Find("feed").GetComponent<UILabel>().text);
                Assert.False(root.Find("items/Grid/1").gameObject.activeSelf);
                Assert.Equal("lv.3", root.Find("items/Grid/3/level").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ACoupleTaskDoneByBothLetsItsProgressRewardBeClaimedOnce()
        {
            // Task 1 done by both roles (asked on entering); the reward for 1 task is then claimed.
            GameServer.Server server = Client.Serve(Client.World + "on 77.11\nreply 77.11 bool false [ u32 1 [ u32 10001 | u32 10002 ] ]\n" +
                "on 77.21\nreply 77.21 u16 0 u8 1\n");
            try
            {
                Client.EnterWorld(server);
                LoveMissionMode mode = Singleton<LoveMissionMode>.Instance;
                Client.Frames(() => mode.LoveTasks != null);
                Assert.True(mode.ShowTips);

                Singleton<LoveMissionControl>.Instance.ReqGetReward(1);
                Client.Frames(() => mode.propressRewardIds.Count > 0);
                Assert.Equal(new byte[] { 1 }, mode.propressRewardIds);
                Assert.False(mode.ShowTips);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
