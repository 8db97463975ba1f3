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
            // The shipped world: level 2 with 30 exp; fed once of 5 today; the level 1 reward is taken.
            // Only the couple's home (LoveMainView) opens the baby, and nothing opens the home.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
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
            // The shipped world: task 1 done by both roles (asked on entering); the reward for 1 task is
            // then claimed. The love window's task tab shows only for a player with a partner.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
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
