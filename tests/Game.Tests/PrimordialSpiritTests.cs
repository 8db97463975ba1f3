using com.game;
using com.game.module.PrimordialSpirit;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PrimordialSpiritTests
    {
        [Fact]
        public void ThePracticeScreenShowsTheServersSpiritPointsAndAnUpgradeMovesTheSpirit()
        {
            // Spirit 3 with 250 points; the upgrade moves it to spirit 4.
            GameServer.Server server = Client.Serve(Client.World + "on 41.1\nreply 41.1 u32 3\non 41.3\nreply 41.3 u32 250\non 41.2\nreply 41.2 u16 0 u32 4\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppNet.main.connected);
                PrimordialSpiritModel model = Singleton<PrimordialSpiritModel>.Instance;
                Singleton<PracticeMainView>.Instance.OpenView(PracticeViewType.PrimordialSpirit);
                PrimordialSpiritView view = PrimordialSpiritView.Instance;
                Client.Frames(() => model.spiritPoint == 250 && view.gameObject != null && view.gameObject.activeSelf);
                Assert.Equal(3u, model.currentSpiritId);
                Assert.Equal("250", view.FindInChild<UILabel>("lingshi/spirit_point_value").text);

                Singleton<PrimordialSpiritControl>.Instance.requestUpgrade();
                Client.Frames(() => model.currentSpiritId == 4);
                Assert.Equal(4u, model.currentSpiritId);
                Singleton<PracticeMainView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
