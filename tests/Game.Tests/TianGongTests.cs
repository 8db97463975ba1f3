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
            // Slot 1 at level 3 (120 fight points), slot 2 at level 1 (30).
            GameServer.Server server = Client.Serve("on 50.1\nreply 50.1 [ u8 1 u16 3 u32 10 u32 0 u32 120 | u8 2 u16 1 u32 0 u32 0 u32 30 ]\n");
            try
            {
                Client.Connect();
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
