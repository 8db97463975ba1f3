using Assets.Scripts.com.game.module.King;
using com.game;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class KingTests
    {
        [Fact]
        public void KingButtonAsksThePhaseThenItsDataAndShowsThePhasePage()
        {
            // Phase 1 (show) and no king yet: the info page shows its "none" panel.
            GameServer.Server server = Client.Serve(Client.World + "on 103.1\nreply 103.1 u8 1\non 103.2\nreply 103.2 [ ]\n");
            try
            {
                Client.EnterWorld(server);
                Singleton<KingMode>.Instance.CurKingState = KingState.none;
                EngineLoop.click(Singleton<MainTopRightView>.Instance.btn_kingvote.gameObject);
                KingView view = Singleton<KingView>.Instance;
                Client.Frames(() => Singleton<KingInfoView>.Instance.IsOpened);

                Assert.Equal(KingState.show, Singleton<KingMode>.Instance.CurKingState);
                Assert.Null(Singleton<KingMode>.Instance.KingInfo);
                Assert.True(view.gameObject.activeSelf);
                Assert.True(view.gameObject.transform.Find("Info/none").gameObject.activeSelf);
                Assert.False(view.gameObject.transform.Find("Info/left").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void InTheVotePhaseAFreeVoteForACandidateCountsOnTheScreen()
        {
            // Phase 3 (vote): candidate 20002 "visitor" with 4 votes; none of the 3 votes used yet.
            GameServer.Server server = Client.Serve(Client.World + "on 103.1\nreply 103.1 u8 3\n" +
                "on 103.9\nreply 103.9 [ u64 20002 str visitor u16 12 u8 1 str \"\" u32 4 u8 0 ]\non 103.10\nreply 103.10 u8 0 u8 3\n" +
                "on 103.8\nreply 103.8 [ ]\non 103.11\nreply 103.11 u16 0 u64 20002 u8 1\n");
            try
            {
                Client.EnterWorld(server);
                KingMode mode = Singleton<KingMode>.Instance;
                mode.CurKingState = KingState.none;
                Singleton<KingView>.Instance.OpenView();
                KingVoteView vote = Singleton<KingVoteView>.Instance;
                Client.Frames(() => vote.IsOpened && mode.VoteInfo != null);

                Transform hero = vote.gameObject.transform.Find("left/Heroes/1");
                Assert.Equal("visitor", hero.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("4", hero.Find("curvote").GetComponent<UILabel>().text);
                EngineLoop.click(hero.Find("btn_vote").gameObject);
                Client.Frames(() => mode.VoteInfo.voteCount == 1);

                Assert.Equal(5u, mode.VoteRoles[0].voteNum);
                Assert.Equal("5", hero.Find("curvote").GetComponent<UILabel>().text);
                Assert.Equal("1", hero.Find("myvote").GetComponent<UILabel>().text);
                Singleton<KingView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
