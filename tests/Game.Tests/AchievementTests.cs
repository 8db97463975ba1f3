using System.Collections.Generic;
using com.game;
using com.game.module.Achievement;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class AchievementTests
    {
        [Fact]
        public void AchievementsPushedOnEnteringShowInTheirViewAndAClaimMovesOneToClaimed()
        {
            // Achievement 101 (type 1, subtype 1) claimable with 3 counted; claiming it succeeds.
            GameServer.Server server = Client.Serve(Client.World + "reply 37.1 [ u8 1 u8 1 [ u32 101 ] [ ] u32 3 ]\nreply 37.10 u32 60\n" +
                "on 37.2\nreply 37.2 u16 0 u16 101\n");
            try
            {
                Client.EnterWorld(server);
                AchievementMode mode = Singleton<AchievementMode>.Instance;
                Client.Frames(() => mode.Info != null && mode.MyPoint == 60);
                Assert.True(mode.ShowTips);

                AchievementView view = Singleton<AchievementView>.Instance;
                view.OpenView();
                EngineLoop.Frames(3);
                GameObject row = view.gameObject.transform.Find("overview/right/grid/0").gameObject;
                Assert.Equal("achieve_101", row.transform.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("10/10", row.transform.Find("slider/label").GetComponent<UILabel>().text);
                Assert.True(row.transform.Find("btnGet").gameObject.activeSelf);

                EngineLoop.click(row.transform.Find("btnGet").gameObject);
                Client.Frames(() => mode.Info.list[0].doneList.Count > 0);
                Assert.Equal(new List<uint> { 101 }, mode.Info.list[0].doneList);
                Assert.Empty(mode.Info.list[0].doList);
                Assert.True(row.transform.Find("isGet").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void EnoughPointsLetTheTitleGoUpAndTheServersTitleUpdateSetsIt()
        {
            // 70 points, title 1 needs 50; the upgrade is accepted and the new title pushed.
            GameServer.Server server = Client.Serve(Client.World + "reply 37.1 [ ]\nreply 37.10 u32 70\n" +
                "on 37.11\nreply 37.11 u16 0\nreply 37.12 u64 10001 u8 1\n");
            try
            {
                Client.EnterWorld(server);
                AchievementMode mode = Singleton<AchievementMode>.Instance;
                Client.Frames(() => mode.MyPoint == 70);
                Assert.True(mode.isTitleTips);

                AchievementView view = Singleton<AchievementView>.Instance;
                view.OpenView();
                EngineLoop.Frames(3);
                Transform top = view.gameObject.transform.Find("title/top");
                Assert.Equal("70/50", top.Find("exp_progress/value").GetComponent<UILabel>().text);
                Assert.True(top.Find("btn_up").GetComponent<Button>().isEnabled);

                EngineLoop.click(top.Find("btn_up").gameObject);
                Client.Frames(() => MeVo.instance.AchieveLvl == 1);
                Assert.Equal(1, MeVo.instance.AchieveLvl);
                Assert.False(mode.isTitleTips);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
