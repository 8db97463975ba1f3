using com.game;
using Com.Game.Module.TeamCopy;
using com.game.module.test;
using com.game.Public.Confirm;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TeamCopyTests
    {
        [Fact]
        public void TheTeamDungeonsListTheirRunsLeftAndASingleMatchWaitsForTheMatch()
        {
            // 2 of 6 runs used; dungeon 91001 run once of 3, 2 stars; the activity on, so its button
            // shows. A single match (type 1) is taken.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                TeamCopyView view = Singleton<TeamCopyView>.Instance;
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_62");
                Client.Frames(() => view.selectCopyItem != null);

                Assert.Equal(4, Singleton<TeamCopyMode>.Instance.remainTime);
                Assert.Equal("TeamCopyView_5004/6[-]", view.gameObject.transform.Find("num").GetComponent<UILabel>().text);
                Assert.Equal("map_91001", view.selectCopyItem.transform.Find("mapname").GetComponent<UILabel>().text);
                Assert.Equal("TeamCopyItem_2002/3", view.selectCopyItem.transform.Find("time").GetComponent<UILabel>().text);

                // Matching alone shows the waiting window until it is cancelled.
                EngineLoop.click(view.btnSingleMatch.gameObject);
                Client.Frames(() => MatchingView.Instance.IsOpened);
                Assert.Equal("TeamCopyView_700", MatchingView.Instance.content);
                Client.Tap("ViewTree/TopUILabyer/MatchingView/btn_cel");
                Client.Frames(() => !MatchingView.Instance.IsOpened);
                Assert.False(MatchingView.Instance.IsOpened);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void MatchingBelowTheDungeonsFightPowerAsksFirstAndMatchesOnOk()
        {
            // Dungeon 91002 asks for 200000 fight power, more than the hero has.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 49.1\nreply 49.1 u8 0 u8 6 [ u32 91002 u8 0 u8 3 u8 0 ]\nreply 49.13 u8 1\n");
            try
            {
                TeamCopyView view = Singleton<TeamCopyView>.Instance;
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_act_62");
                Client.Frames(() => view.selectCopyItem != null);

                EngineLoop.click(view.btnSingleMatch.gameObject);
                ConfirmView confirm = ConfirmMgr.Instance.CurrentConfirmView;
                EngineLoop.Frames(2);
                Assert.Equal("TeamCopyView_100", confirm.labTips.text);
                Assert.False(MatchingView.Instance.IsOpened);

                EngineLoop.click(confirm.btnOk.gameObject);
                Client.Frames(() => MatchingView.Instance.IsOpened);
                Assert.True(MatchingView.Instance.IsOpened);
                Client.Tap("ViewTree/TopUILabyer/MatchingView/btn_cel");
                Client.Frames(() => !MatchingView.Instance.IsOpened);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
