using Assets.Scripts.com.game.consts;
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
        public void TheDailyNoticeShowsTodaysLinesAndSkipsEmptyOnes()
        {
            // Row 1 has a line every day; row 2 has none.
            UIGuideConst.openByUIGuideID(UIGuideConst.UI_DAILY_NOTICE);
            DailyNoticeView view = Singleton<DailyNoticeView>.Instance;
            Client.Frames(() => view.IsOpened);

            Transform grid = view.FindChild("contents/grid").transform;
            Assert.Equal(3, grid.childCount);
            Assert.Equal("[8f602f]notice_1[-]", grid.GetChild(1).Find("notice").GetComponent<UILabel>().text);
            Assert.True(grid.GetChild(1).gameObject.activeSelf);
            Assert.False(grid.GetChild(2).gameObject.activeSelf);
            EngineLoop.click(view.btnClose.gameObject);
            Assert.False(view.IsOpened);
        }
    }
}
