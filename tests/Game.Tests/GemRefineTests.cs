using com.game.module.GemRefine;
using Com.Game.Module.GemRefine;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GemRefineTests
    {
        [Fact]
        public void GemRefineViewShowsTheRankTheServerSends()
        {
            // Best score 1200, 2 plays left; 4th place "rose" scored 900 with a level 1 gem.
            GameServer.Server server = Client.Serve(Client.World + "on 107.1\nreply 107.1 u32 1200 u8 2 [ u16 4 u64 20002 str rose u32 900 u8 1 ]\n");
            try
            {
                Client.EnterWorld(server);
                GemRefineMode mode = Singleton<GemRefineMode>.Instance;
                GemRefineView view = Singleton<GemRefineView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened && mode.m_GemRank != null);

                Assert.Equal(1200u, mode.m_GemRank.historyMaxScore);
                Assert.Equal("1200", view.FindInChild<UILabel>("body/right/lab_value").text);
                Assert.Equal("2", view.FindInChild<UILabel>("body/right/lab_num").text);
                Assert.False(view.FindChild("body/left/rank/none").activeSelf);
                Transform row = view.FindChild("body/left/rank/ScrollView/Grid").transform.GetChild(0);
                Assert.Equal("rose", row.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("4", row.Find("top").GetComponent<UILabel>().text);
                Assert.False(row.Find("icon1").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
