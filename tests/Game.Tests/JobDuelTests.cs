using com.game;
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
            // The duel's (empty) pet formation, type 7, comes on entering; rank 3 with 500 points, no
            // quick clear yet.
            GameServer.Server server = Client.Serve(Client.World + "reply 38.14 u16 0 u8 7 [ ] [ ]\non 102.2\nreply 102.2 u16 3 u32 500 u8 0\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => LingBaoGroupMode.Instance.groupDic.ContainsKey(TRUMP_GROUP_TYPE.JobDuel));
                JobDuelMode mode = Singleton<JobDuelMode>.Instance;
                JobDuelView view = Singleton<JobDuelView>.Instance;
                view.OpenView();
                Client.Frames(() => mode.MyInfo != null);

                Assert.Equal(500u, mode.MyInfo.score);
                Assert.Equal(3, mode.MyInfo.myRank);
                Assert.False(mode.IsMopup);
                Transform top = view.gameObject.transform.Find("topList");
                Assert.Equal("500", top.Find("myjf").GetComponent<UILabel>().text);
                Assert.Equal("3", top.Find("mypm").GetComponent<UILabel>().text);
                Assert.Equal("30", view.gameObject.transform.Find("btn_mopup/cost").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
