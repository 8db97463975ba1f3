using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.module.tiangong;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TianGongTests
    {
        [Fact]
        public void TheWorkshopListFromTheServerFillsTheModeAndSumsItsFightPoints()
        {
            // Shipped: slot 1 at level 3 (120 fight points), slot 2 at level 1 (30). The workshop's
            // screen is reached by nothing (README), so its list is asked for as the screen would.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                TianGongMode mode = Singleton<TianGongMode>.Instance;
                List<int> codes = new List<int>();
                mode.dataUpdated += (sender, code) => codes.Add(code);
                Singleton<TianGongControl>.Instance.GetTiangongInfoList();
                Client.Frames(() => codes.Count > 0);

                Assert.Equal(new[] { TianGongMode.GET_TIANGONG_LIST }, codes);
                Assert.Equal(3, mode.getPTiangongVO(1).lvl);
                Assert.Equal(150u, mode.tiangongFightPoint);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
