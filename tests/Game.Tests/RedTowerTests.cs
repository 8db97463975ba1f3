using Assets.Scripts.com.game.module.RedTower;
using com.game.module.Experience;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RedTowerTests
    {
        [Fact]
        public void RedTowerViewAsksTheTowerStateAndCountsDownTheOpening()
        {
            // Entered the tower once today (liveness of panel 189); not open yet (state 0), opens in 100 s.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            RedTowerView view = Singleton<RedTowerView>.Instance;
            try
            {
                Client.Frames(() => Singleton<ExperienceMode>.Instance.Infos != null);
                view.OpenView();
                Client.Frames(() => Singleton<RedTowerMode>.Instance.time == 100);

                Assert.Equal(0, Singleton<RedTowerMode>.Instance.TowerState);
                Assert.Equal("1/3", view.FindInChild<UILabel>("item/count").text);
                string minutes = "01" + LanguageManager.GetWord("RedTowerView_900");
                EngineLoop.Frame();
                Assert.Contains(minutes + "39", view.FindInChild<UILabel>("item/time").text);
                EngineLoop.Wait(1f);
                Assert.Contains(minutes + "38", view.FindInChild<UILabel>("item/time").text);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }
    }
}
