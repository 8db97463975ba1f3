using Assets.Scripts.com.game.consts;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SurviveDungeonTests
    {
        [Fact]
        public void TheSurviveDungeonEntryShowsTheBestTimeEntriesLeftAndTheRanking()
        {
            // 1 entry used (the map allows 3 free), best 45 s; first place "ace" with 30 s.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_SURVIVE_COPY);
                GameObject view = null;
                Client.Frames(() => (view = EngineLoop.Find("ViewTree/MiddleLayer/SurviveDungeonEnterView")) != null && view.activeSelf);

                Assert.Equal("45s", view.transform.Find("bestTime").GetComponent<UILabel>().text);
                Assert.Equal("2", view.transform.Find("timesLeft").GetComponent<UILabel>().text);
                Assert.Equal("rules_220", view.transform.Find("tips").GetComponent<UILabel>().text);
                Transform row = view.transform.Find("scrollView/grids/0");
                Assert.Equal("ace", row.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("30s", row.Find("time").GetComponent<UILabel>().text);
                EngineLoop.click(view.transform.Find("btn_close").gameObject);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
