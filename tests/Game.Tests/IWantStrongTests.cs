/*
 * Opens "get stronger" from the main screen and checks, by name and in order, the ways listed for
 * the player's level and the sources on the level page, then closes the window.
 */
using com.game.module.IWantStrong;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class IWantStrongTests
    {
        private const string View = "ViewTree/MiddleLayer/IWantStrong/";

        /// <summary>The names that the shown rows of "get stronger"'s grid carry, in order.</summary>
        private static string Names()
        {
            // Rows are joined with ";" after each name, so an empty grid gives an empty string.
            string names = "";
            // Pooled rows that are hidden stay in the grid, so only active rows are counted.
            foreach (Transform row in EngineLoop.Find(View + "Container/grid").transform)
                if (row.gameObject.activeSelf) names += row.Find("name").GetComponent<UILabel>().text + ";";
            return names;
        }

        [Fact]
        public void StrongerButtonListsTheWaysForThePlayersLevelAndWhereALevelComesFrom()
        {
            // The shipped world: the level-80 ways with their fight-point targets; the level page's sources.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                // Waiting for the first row ensures the list has been built before Names reads it.
                Transform first = Client.Shown(View + "Container/grid/0").transform;
                Assert.Equal("stronger_52;stronger_2;stronger_125;stronger_186;stronger_221;stronger_114;", Names());
                // The first way's progress label ends with its fight-point target.
                Assert.EndsWith("/5000", first.Find("slider/label").GetComponent<UILabel>().text);

                // The second function tab replaces the grid's rows with the level page's sources.
                Client.Tap(View + "function/chb_2");
                Assert.Equal("guide_246;guide_220;guide_239;guide_191;guide_121;", Names());
                // The level page adds a message row created from a prefab, which shows Lv.40.
                Assert.Equal("Lv.40", EngineLoop.Find(View + "Container/grid/showMsg(Clone)/lvl").GetComponent<UILabel>().text);
                Client.Tap(View + "btn_close");
                // Closing the window must leave the view marked as not opened.
                Assert.False(Singleton<IWantStrongView>.Instance.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
