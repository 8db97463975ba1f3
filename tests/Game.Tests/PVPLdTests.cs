using com.game.module.PVPLd;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class PVPLdTests
    {
        [Fact]
        public void LuanDouViewShowsTheRankListAndOwnScoreFromTheServer()
        {
            // One page of ranks: "ace" first with 900 points and 12 kills; own place 2, 150 points, 3 kills.
            GameServer.Server server = Client.Serve(Client.World +
                "on 59.2\nreply 59.2 u8 1 u8 1 [ i32 900 u8 1 str ace u32 12 ]\n" +
                "on 59.3\nreply 59.3 [ ] u8 2 i32 150 u32 3\n");
            PVPLuanDouView view = Singleton<PVPLuanDouView>.Instance;
            PVPLuanDouMode mode = Singleton<PVPLuanDouMode>.Instance;
            try
            {
                Client.EnterWorld(server);
                mode.selfInfo = null;
                view.OpenView();
                Client.Frames(() => mode.selfInfo != null && mode.rankList.Count > 0);

                Assert.Equal("ace", mode.rankList[0].name);
                Assert.Equal(150, mode.selfInfo.score);
                Assert.Contains("ace", view.FindInChild<UILabel>("panel/rankGrid/00/lab_name").text);
                Assert.Contains("12", view.FindInChild<UILabel>("panel/rankGrid/00/lab_kill").text);
                Assert.False(view.FindChild("RankNone").activeSelf);
                Assert.Contains("150", view.FindInChild<UILabel>("MyRankItem/lab_count").text);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARankPageBeyondTheLastIsDropped()
        {
            // Page 1 of 2 ("ace"), a page 3 of 2 ("late") that does not exist, then page 2 of 2 ("two").
            GameServer.Server server = Client.Serve("on 59.2\nreply 59.2 u8 1 u8 2 [ i32 900 u8 1 str ace u32 12 ]\n" +
                "reply 59.2 u8 3 u8 2 [ i32 10 u8 3 str late u32 0 ]\nreply 59.2 u8 2 u8 2 [ i32 50 u8 2 str two u32 1 ]\n");
            PVPLuanDouMode mode = Singleton<PVPLuanDouMode>.Instance;
            try
            {
                Client.Connect();
                mode.RankCurrPage = 0;
                Singleton<PVPLuanDouControl>.Instance.RequestRankList();
                Client.Frames(() => mode.rankList.Exists(r => r.name == "two"));

                Assert.Equal(new[] { "ace", "two" }, mode.rankList.ConvertAll(r => r.name));
                Assert.Equal(2, mode.RankCurrPage);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
