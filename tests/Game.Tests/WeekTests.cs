/*
 * Drives the running client from the main view into the experience screen's week tab, waits for
 * the timetable rows to be built, then checks their labels and the sprites of the first row's
 * cells before closing the screen. The shared "AppNet" xUnit collection keeps these tests from
 * running in parallel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class WeekTests
    {
        [Fact]
        public void TheExperienceScreensWeekTabShowsTheTimetableAndMarksTodaysColumn()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The finally block stops the server even when an assertion fails, so the next test
            // can start its own.
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_lilian");
                Client.TapShown("ViewTree/MiddleLayer/ExperienceView/left/ckb_week");
                Transform items = Client.Shown("ViewTree/MiddleLayer/ExperienceView/week/items").transform;
                // Rows are built after the tab is shown, so this waits for at least two before
                // GetChild(1) is called.
                Client.Frames(() => items.childCount > 1);
                Transform first = items.GetChild(0), second = items.GetChild(1);
                Assert.Equal("week_mon_0", first.Find("1/Label").GetComponent<UILabel>().text);
                Assert.Equal("week_sun_12", second.Find("7/Label").GetComponent<UILabel>().text);
                // The first row's children named "0" to "7" are its eight cells. Only cell 0 is
                // checked by sprite name, and exactly one cell may carry "liebiaodi3", whatever
                // day the test runs on.
                string[] sprites = Enumerable.Range(0, 8).Select(i => first.Find(i.ToString()).GetComponent<UISprite>().spriteName).ToArray();
                Assert.Equal("liebiaodi1", sprites[0]);
                Assert.Single(sprites, "liebiaodi3");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
