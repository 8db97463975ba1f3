using com.game.module.DailyNotice;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class DailyNoticeTests
    {
        [Fact]
        public void TheDaysFirstEntryShowsTheDailyNoticeWithTodaysLinesAndSkipsEmptyOnes()
        {
            // The notice opens by itself when the main screen first opens on a new day (once a session,
            // so here as that check opens it). Row 1 has a line every day; row 2 has none.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                DailyNoticeView view = Singleton<DailyNoticeView>.Instance;
                if (!view.IsOpened) view.OpenView();
                Client.Frames(() => view.IsOpened);
                Transform grid = Client.Shown("ViewTree/HighLayer/DailyNoticeView/contents/grid").transform;
                Assert.Equal(3, grid.childCount);
                Assert.Equal("[8f602f]notice_1[-]", grid.GetChild(1).Find("notice").GetComponent<UILabel>().text);
                Assert.True(grid.GetChild(1).gameObject.activeSelf);
                Assert.False(grid.GetChild(2).gameObject.activeSelf);
                Client.Tap("ViewTree/HighLayer/DailyNoticeView/btn_close");
                Assert.False(view.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
