/*
 * Reaches the survive copy's entry view through the get stronger page, waits until it is active,
 * then checks the best time, the entries left, the rules text and the first ranking row.
 */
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
                // Get stronger's level page: its second row, the survive copy (220).
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_2");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)#1/btn_go");
                GameObject view = null;
                // The assignment keeps the view for the asserts; the wait also needs it active,
                // not merely present.
                Client.Frames(() => (view = EngineLoop.Find("ViewTree/MiddleLayer/SurviveDungeonEnterView")) != null && view.activeSelf);

                Assert.Equal("45s", view.transform.Find("bestTime").GetComponent<UILabel>().text);
                // 3 free entries minus 1 used leaves 2.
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
