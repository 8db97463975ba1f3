/*
 * Checks the king event's window against the shipped script. The first test opens the vote page in
 * the vote phase, reads the candidates and the ranking, and casts a free vote. The second follows
 * a vote into the fight phase: it challenges a rival on his own map, wins with the first skill and
 * returns to the city, where a second challenge ends on the page showing the king. Each test polls
 * KingMode until the vote phase arrives, so the button opens the vote page. Both tests stop the
 * server in finally.
 */
using Assets.Scripts.com.game.module.King;
using com.game;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shares AppNet's one-at-a-time run with the other UI tests, since all of them use the same
    /// singletons and UI tree.
    /// </summary>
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
                // Five parents up from ranking row 0002 is the Vote page itself, so one Shown wait
                // both finds the page and makes sure its ranking rows are built.
                Transform vote = Client.Shown("ViewTree/MiddleLayer/KingView/Vote/right/rank/ScrollView/Grid/0002").transform.parent.parent.parent.parent.parent;
                // Settle is called so the window's replies are in before any label is read.
                Client.Settle(server);

                Transform hero = vote.Find("left/Heroes/1");
                Assert.Equal("visitor", hero.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("4", hero.Find("curvote").GetComponent<UILabel>().text);
                Assert.Equal("rival", vote.Find("left/Heroes/2/name").GetComponent<UILabel>().text);
                Assert.Equal("2", vote.Find("left/Heroes/2/curvote").GetComponent<UILabel>().text);
                Transform rank = vote.Find("right/rank/ScrollView/Grid/0001");
                Assert.Equal("104", rank.Find("txt3").GetComponent<UILabel>().text);
                // The reward item is checked through ItemContainer's GoodsId rather than its icon.
                Assert.Equal(1002u, rank.Find("item").GetComponent<ItemContainer>().GoodsId);

                // A free vote raises the candidate's count from 4 to 5 and the player's own votes
                // on him from 0 to 1.
                EngineLoop.click(hero.Find("btn_vote").gameObject);
                Client.Settle(server);
                Assert.Equal("5", hero.Find("curvote").GetComponent<UILabel>().text);
                Assert.Equal("1", hero.Find("myvote").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/KingView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheVoteCastOpensTheFightsAndAChallengesRivalFelledOnItsMapEndsThemInTheShowOfTheKing()
        {
            // Shipped: the vote (103.11) brings the fight phase (103.1: 2): my record (103.5: 3 of 5), the renown
            // ranking (103.3: the hero second) and the rivals (103.4); a challenge (103.6) brings "rival" on map
            // 50201, who fights after a 3 s countdown; the skill fells him, the win (103.7) brings 520 renown, which
            // the window shows in the city (103.5: 2 of 5 left); the next challenge finds the fights ended (103.1: 1)
            // and the window shows the king (103.2: "visitor", level 90).
            ServerLog log = new ServerLog();
            // Serve comes before EnterWorld so the ServerLog records every request, including the
            // 103.7 checked below.
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            const string view = "ViewTree/MiddleLayer/KingView/";
            try
            {
                Client.EnterWorld(server);
                KingMode mode = Singleton<KingMode>.Instance;
                Client.Frames(() => mode.CurKingState == KingState.vote);
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_kingvote");
                Client.Shown(view + "Vote/left/Heroes/1/btn_vote");
                // Settles before the vote so it is cast on a fully answered page.
                Client.Settle(server);
                Client.Tap(view + "Vote/left/Heroes/1/btn_vote");
                // The vote's answer switches the window to its Fight page, where rival heads the
                // list of challengers.
                Assert.Equal("rival", Client.Shown(view + "Fight/right/Heroes/1/name").GetComponent<UILabel>().text);
                Assert.Equal("3/5", EngineLoop.Find(view + "Fight/right/Value").GetComponent<UILabel>().text);
                Assert.Equal("hero", EngineLoop.Find(view + "Fight/left/rank/ScrollView/Grid/0002/name").GetComponent<UILabel>().text);
                Assert.Equal("2", EngineLoop.Find(view + "Fight/left/rank/myinfo/top").GetComponent<UILabel>().text);

                Client.Tap(view + "Fight/right/Heroes/1/btn_fight");
                // The rival is looked up under the id uint.MaxValue; waiting for his Controller
                // keeps the fight from starting before he is placed on map 50201.
                Client.Frames(() => MapParser.Instance.MapId == 50201 && AppMap.Instance.GetPlayer(uint.MaxValue.ToString())?.Controller != null);
                Assert.Equal("rival", AppMap.Instance.GetPlayer(uint.MaxValue.ToString()).GetVo().Name);
                // Waits out the 3 s countdown, with half a second to spare, before the skill is
                // used.
                EngineLoop.Wait(3.5f);
                Client.Frames(() => AppMap.Instance.me.Controller.SkillController.IsSkillCdReady(4));
                Client.TapShown("ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1");
                // The win brings the player back to map 10000 with MainView open.
                Client.Frames(() => MapParser.Instance.MapId == 10000 && Singleton<com.game.module.main.MainView>.Instance.IsOpened);
                Assert.Contains("request 103.7", log.ToString());
                Assert.Equal(520u, mode.SelfInfo.repu);
                // Reach reads the mode's private _challengeResult field.
                Assert.Equal((byte)0, (byte)Reach.Get(mode, "_challengeResult")); // won
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_kingvote");
                Assert.Equal("520", Client.Shown(view + "Fight/right/MyRepu/Value").GetComponent<UILabel>().text);
                // The one challenge lowers the record from 3/5 to 2/5.
                Assert.Equal("2/5", EngineLoop.Find(view + "Fight/right/Value").GetComponent<UILabel>().text);
                // This second challenge finds the fights ended, so the window shows its Info page
                // with the king and hides Fight.
                Client.TapShown(view + "Fight/right/Heroes/2/btn_fight");
                Assert.Equal("90 visitor", Client.Shown(view + "Info/EquipList/Background/rname").GetComponent<UILabel>().text);
                Assert.Equal("RolePropView.NoAssist", EngineLoop.Find(view + "Info/right/fml").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(view + "Fight").activeSelf);
                Client.Tap(view + "btn_close");
                // The skill's cooldown runs out in the city, as the next fight (another test's) expects.
                Client.Frames(() => AppMap.Instance.me.Controller.SkillController.IsSkillCdReady(4));
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
