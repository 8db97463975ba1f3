using System.Collections.Generic;
using com.game.module.Manor;
using com.game.module.test;
using PCustomDataType;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ManorTests
    {
        [Fact]
        public void TheTerritoryListAndTheWarStateFromTheServerReachManorMode()
        {
            // Territory 10000, 2 stars, held by guild 7 "Owls", bidding (status 1) for 600 s at 5000; then the war state 2.
            GameServer.Server server = Client.Serve("on 104.1\nreply 104.1 [ u32 10000 u8 2 u32 7 str Owls u8 1 u32 600 u32 5000 [ u32 7 ] u32 0 u32 0 ]\nreply 104.2 u8 2\n");
            try
            {
                Client.Connect();
                ManorMode mode = Singleton<ManorMode>.Instance;
                List<PManor> list = null;
                DataUpateHandlerWithParam handler = (sender, code, param) => { if (code == ManorMode.UPDATE_INFO) list = (List<PManor>)param; };
                mode.dataUpdatedWithParam += handler;
                Singleton<ManorControl>.Instance.GetInfo(0);
                Client.Frames(() => list != null && mode.State == 2);
                mode.dataUpdatedWithParam -= handler;

                Assert.Equal("Owls", list[0].guildName);
                Assert.Equal(5000u, list[0].auctionPrice);
                Assert.Equal(new uint[] { 7 }, list[0].vsList);
                Assert.True(mode.IsStart);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
