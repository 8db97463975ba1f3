using System.Collections.Generic;
using Com.Game.Module.PvpDuel;
using com.game.module.test;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PvpDuelTests
    {
        [Fact]
        public void DuelPanelInfoFromTheServerFillsPVPDuelModeThroughItsControl()
        {
            // Score 1200, own rank 4, fight rank 9, no rank entries.
            GameServer.Server server = Client.Serve("on 36.1\nreply 36.1 u32 1200 u16 4 u16 9 [ ]\n");
            try
            {
                Client.Connect();
                List<int> codes = new List<int>();
                PVPDuelMode.Instance.dataUpdated += (sender, code) => codes.Add(code);
                PVPDuelMode.Instance.ApplyMyPVPInfo();
                Client.Frames(() => codes.Count > 0);

                Assert.Equal(new[] { PVPDuelMode.UPDATE_MY_PVP }, codes);
                Assert.Equal(1200u, PVPDuelMode.Instance.MyInfo.score);
                Assert.Equal(9, PVPDuelMode.Instance.MyInfo.fightRank);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
