using System.Collections.Generic;
using com.game;
using com.game.module.main;
using com.game.module.Achievement;
using com.game.module.test;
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
                // The main screen stays open from an earlier test: closed, its opening again marks this entry.
                Singleton<MainView>.Instance.CloseView();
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
    }
}
