using com.game.module.GemRefine;
using Com.Game.Module.GemRefine;
using System.IO;
using com.game.module.test;
using com.game.Public.Confirm;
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
            // The shipped world: best score 1200, 2 plays left; 4th place "rose" scored 900 with a level 1 gem.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                GemRefineMode mode = Singleton<GemRefineMode>.Instance;
                GemRefineView view = Singleton<GemRefineView>.Instance;
                ExperienceTests.Join(266);
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/GemRefineView/body/right/lab_value")?.GetComponent<UILabel>().text == "1200");

                Assert.Equal(1200u, mode.m_GemRank.historyMaxScore);
                Assert.Equal("1200", view.FindInChild<UILabel>("body/right/lab_value").text);
                Assert.Equal("2", view.FindInChild<UILabel>("body/right/lab_num").text);
                Assert.False(view.FindChild("body/left/rank/none").activeSelf);
                Transform row = view.FindChild("body/left/rank/ScrollView/Grid").transform.GetChild(0);
                Assert.Equal("rose", row.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("4", row.Find("top").GetComponent<UILabel>().text);
                Assert.False(row.Find("icon1").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/GemRefineView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheBoardShowsScoreFreeStartsAndGemsAndAFreeStartOnlyAsksToConfirm()
        {
            // The shipped world: score 150, gem level 2, 1 start used, not over; every cell a level 1 gem; no reward to claim.
            StringWriter log = new ServerLog();
            GameServer.Server server = Client.Serve(Client.Shipped, log);
            try
            {
                Client.EnterWorld(server);
                GemRefineMode mode = Singleton<GemRefineMode>.Instance;
                GemRefineView view = Singleton<GemRefineView>.Instance;
                ExperienceTests.Join(266);
                Client.Shown("ViewTree/MiddleLayer/GemRefineView/body/right/btn_start");
                EngineLoop.click(view.FindChild("body/right/btn_start"));
                GemRefineGameView game = Singleton<GemRefineGameView>.Instance;
                Client.Frames(() => game.IsOpened && mode.m_GemInfo != null && game.lab_Score.text == "150");

                Assert.Equal(16, mode.m_GemInfo.gemList.Count);
                Assert.Equal("2", game.FindInChild<UILabel>("lab_free").text);
                Assert.Equal("10", game.FindInChild<UILabel>("lab_bz").text);
                Assert.StartsWith("2", game.FindInChild<UILabel>("right/lab_value").text);

                // A free start only asks to confirm, then starts.
                ConfirmMgr.Instance.CurrentConfirmView = null;
                EngineLoop.click(game.FindChild("btn_start"));
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                Assert.Equal("GemRefineGameView_100", ConfirmMgr.Instance.CurrentConfirmView.labTips.text);
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                Client.Frames(() => { lock (log) return log.ToString().Contains("reply 107.3"); });
                lock (log) Assert.Contains("request 107.3", log.ToString());
                game.CloseView();
                Client.Tap("ViewTree/MiddleLayer/GemRefineView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
