using Assets.Scripts.com.game.module.King;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class KingTests
    {
        [Fact]
        public void InTheVotePhaseTheKingButtonShowsTheCandidatesAndRankingAndAFreeVoteCounts()
        {
            // The shipped world: the vote phase (3); "visitor" with 4 votes and "rival" with 2; the ranking
            // with its rewards; none of the 3 votes used yet, and a vote for "visitor" is accepted.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                KingMode mode = Singleton<KingMode>.Instance;
                Client.Frames(() => mode.CurKingState == KingState.vote);
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_kingvote"));
                Transform vote = Client.Shown("ViewTree/MiddleLayer/KingView/Vote/right/rank/ScrollView/Grid/0002").transform.parent.parent.parent.parent.parent;
                Client.Frames(() => mode.VoteInfo != null);

                Transform hero = vote.Find("left/Heroes/1");
                Assert.Equal("visitor", hero.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("4", hero.Find("curvote").GetComponent<UILabel>().text);
                Assert.Equal("rival", vote.Find("left/Heroes/2/name").GetComponent<UILabel>().text);
                Assert.Equal("2", vote.Find("left/Heroes/2/curvote").GetComponent<UILabel>().text);
                Transform rank = vote.Find("right/rank/ScrollView/Grid/0001");
                Assert.Equal("104", rank.Find("txt3").GetComponent<UILabel>().text);
                Assert.Equal(1002u, rank.Find("item").GetComponent<ItemContainer>().GoodsId);

                EngineLoop.click(hero.Find("btn_vote").gameObject);
                Client.Frames(() => mode.VoteInfo.voteCount == 1);
                Assert.Equal("5", hero.Find("curvote").GetComponent<UILabel>().text);
                Assert.Equal("1", hero.Find("myvote").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/KingView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
