using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.TopList;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TopListTests
    {
        [Fact]
        public void RankButtonOpensTheRoleRankAndShowsAnEmptyRankAsNone()
        {
            // The fighting-power rank (type 1) has nobody yet and the player is not placed.
            GameServer.Server server = Client.EnterWorld(Client.World + "on 20.1\nreply 20.1 [ ] u8 0 u8 1 u8 1\n");
            try
            {
                TopListView view = Singleton<TopListView>.Instance;
                EngineLoop.click(Singleton<MainFunctionView>.Instance.gameObject.transform.Find("function/nodes/grid/btn_paihang").gameObject);
                Client.Frames(() => view.IsOpened && Singleton<RankMode>.Instance.ranks.ContainsKey(1));
                EngineLoop.Frames(1);

                Assert.Empty(Singleton<RankMode>.Instance.ranks[1].info);
                Assert.True(view.noneObj.activeSelf);
                Assert.Equal("TopListVIew.OutRank", view.gameObject.transform.Find("role/right/self/numvalue").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
