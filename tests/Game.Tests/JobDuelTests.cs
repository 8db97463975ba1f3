using com.game.module.JobDuel;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class JobDuelTests
    {
        [Fact]
        public void JobDuelViewAsksTheQualifyInfoAndShowsTheMopUpPrice()
        {
            // The shipped world: the duel's pet formation, type 7, comes on entering with the qualifier
            // running, so its button shows; rank 3 with 500 points, no quick clear yet.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Frames(() => LingBaoGroupMode.Instance.groupDic.ContainsKey(TRUMP_GROUP_TYPE.JobDuel));
                JobDuelMode mode = Singleton<JobDuelMode>.Instance;
                JobDuelView view = Singleton<JobDuelView>.Instance;
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_jobduel"));
                Client.Frames(() => mode.MyInfo != null);
                Client.Shown("ViewTree/MiddleLayer/JobDuelView/topList/myjf");

                Assert.Equal(500u, mode.MyInfo.score);
                Assert.Equal(3, mode.MyInfo.myRank);
                Assert.False(mode.IsMopup);
                Transform top = view.gameObject.transform.Find("topList");
                Assert.Equal("500", top.Find("myjf").GetComponent<UILabel>().text);
                Assert.Equal("3", top.Find("mypm").GetComponent<UILabel>().text);
                Assert.Equal("30", view.gameObject.transform.Find("btn_mopup/cost").GetComponent<UILabel>().text);
                // The rewards of the player's section (2) list its two ranks.
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/JobDuelView/btn_reward"));
                Transform ranks = Client.Shown("ViewTree/TopLayer/JobDuelRankView/panel/grid/rankItem(Clone)").transform.parent;
                string shown = "";
                foreach (Transform row in ranks)
                    if (row.gameObject.activeSelf) shown += row.Find("label").GetComponent<UILabel>().text + ";";
                Assert.Equal("10;1;", shown);
                Client.Tap("ViewTree/TopLayer/JobDuelRankView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/JobDuelView/btn_close");
                // My duel of the finals came ready with 102.2: its alert asks to enter it.
                Client.Tap("ViewTree/ConfirmView(Clone)/tanchuang1/btn_quxiao");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
