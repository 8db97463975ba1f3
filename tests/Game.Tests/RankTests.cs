/*
 * Calls RankMode.SetRank directly, with no server, to check its paging for rank type 9. A page 1
 * message replaces the message kept for the type. A later page appends its entries to that kept
 * message and takes over its page and pos.
 */
using com.game.module.test;
using Com.Game.Module.TopList;
using PCustomDataType;
using Proto;
using Xunit;

namespace Game.Tests
{
    public class RankTests
    {
        [Fact]
        public void ALaterRankPageIsAddedToTheListKeptForItsTypeAndAFirstPageReplacesIt()
        {
            // The role rank's later pages (TopListView asks them page by page) go on the first's list.
            RankMode mode = Singleton<RankMode>.Instance;
            RankInfoMsg_20_1 first = new RankInfoMsg_20_1 { page = 1, pageSum = 2, pos = 2, info = { new PRank() } };
            mode.SetRank(9, new RankInfoMsg_20_1 { page = 1, info = { new PRank() } });
            mode.SetRank(9, first);
            mode.SetRank(9, new RankInfoMsg_20_1 { page = 2, pageSum = 2, pos = 3, info = { new PRank() } });
            // The kept object is still the first page-1 message, now holding both pages' entries:
            // 1 + 1 = 2.
            Assert.Same(first, mode.ranks[9]);
            Assert.Equal(2, first.info.Count);
            Assert.Equal(2, first.page);
            Assert.Equal(3, first.pos);
            // RankMode is a singleton, so type 9 is removed to leave no list behind for other
            // tests.
            mode.ranks.Remove(9);
        }
    }
}
