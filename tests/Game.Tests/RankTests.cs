using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.game;
using com.game.module.test;
using Com.Game.Module.TopList;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RankTests
    {
        [Fact]
        public void RankPagesFromTheServerFillRankModeThroughItsControl()
        {
            // Each request gets "rival" (guild_1, 1500) and the player (guild_2, 1200), own place 2, one page.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.Connect();
                RankMode mode = Singleton<RankMode>.Instance;
                List<int> codes = new List<int>();
                mode.dataUpdated += (sender, code) => codes.Add(code);
                Singleton<RankControl>.Instance.ReqRank(2, 1);
                Client.Frames(() => codes.Count > 0);

                Assert.Equal(new[] { RankMode.UPDATE_RANK }, codes);
                Proto.RankInfoMsg_20_1 msg = mode.ranks[2];
                Assert.Equal(1500ul, msg.info[0].data[0]);
                Assert.Equal("guild_1", msg.info[0].guildName);
                Assert.Equal("rival", msg.info[0].role[0].name);
                Assert.Equal(2, msg.pos);

                // A later page is added to the list kept for its type.
                mode.SetRank(2, new Proto.RankInfoMsg_20_1 { page = 2, pageSum = 2, pos = 3, info = { new PCustomDataType.PRank() } });
                Assert.Same(msg, mode.ranks[2]);
                Assert.Equal(3, msg.info.Count);
                Assert.Equal(2, msg.page);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
