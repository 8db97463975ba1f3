/*
 * Checks the pet arena info window and the line-up window against the shipped server. The first
 * test reads the player's place, score and area tab, and the area's ranking rows. The other two
 * close a window, open it again and check that the reloaded window fills its ranking and line-up
 * slots. Each test waits on IsOpened or a shown path before reading, and closes its views before
 * the server is stopped in finally.
 */
using com.game.module.test;
using Com.Game.Module.TrumpFight;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TrumpFightTests
    {
        [Fact]
        public void PetArenaButtonShowsThePlayersPlaceAndItsAreasRankingFromTheServer()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                TrumpFightInfoView view = Singleton<TrumpFightInfoView>.Instance;
                // The pet arena's button shows while the arena is on.
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_petFight");
                Client.Frames(() => view.IsOpened);
                // Waits for the first ranking row's name to show, so the server's ranking has been
                // drawn.
                Client.Shown("ViewTree/MiddleLayer/TrumpFightInfoView/rankPanel/container/grid/0000/name");
                EngineLoop.Frames(1);

                // In area 2 with 1500 points, placed 7th: area 2's tab on, its ranking shown.
                Assert.Equal(1500u, Singleton<TrumpFightMode>.Instance.myScore);
                Transform self = view.gameObject.transform.Find("rankPanel/self");
                Assert.Equal("7", self.Find("numvalue").GetComponent<UILabel>().text);
                Assert.Equal("1500", self.Find("scorevalue").GetComponent<UILabel>().text);
                // Only area 2's tab is ticked, matching the player's area.
                Assert.True(view.gameObject.transform.Find("areaPanel/ckb_2").GetComponent<UIToggle>().value);
                Assert.False(view.gameObject.transform.Find("areaPanel/ckb_1").GetComponent<UIToggle>().value);

                // "top" of server 3 with 2000, then the player (10001), marked as the player's row.
                Transform grid = view.gameObject.transform.Find("rankPanel/container/grid");
                Assert.Equal("top", grid.Find("0000/name").GetComponent<UILabel>().text);
                Assert.Equal("S3", grid.Find("0000/area").GetComponent<UILabel>().text);
                // liebiaodi3 on row 0001 and not on 0000 puts the player's row second.
                Assert.Equal("liebiaodi3", grid.Find("0001/bg").GetComponent<UISprite>().spriteName);
                Assert.NotEqual("liebiaodi3", grid.Find("0000/bg").GetComponent<UISprite>().spriteName);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePetArenaOpenedAgainShowsItsAreasRankingAndTheLineUp()
        {
            // Destroyed on close: the window loaded again shows area 2's ranking and fills its new line-up slots.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                TrumpFightInfoView view = Singleton<TrumpFightInfoView>.Instance;
                const string grid = "ViewTree/MiddleLayer/TrumpFightInfoView/rankPanel/container/grid/";
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_petFight");
                Client.Shown(grid + "0001/name");
                // The second tap loads the window anew, so the asserts check the fresh slots and
                // not the first window's.
                Client.Tap("ViewTree/MiddleLayer/TrumpFightInfoView/btn_close");
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_petFight");
                Client.Frames(() => view.IsOpened);
                // The reloaded ranking's second row names the player, hero.
                Assert.Equal("hero", Client.Shown(grid + "0001/name").GetComponent<UILabel>().text);
                // The first line-up slot's icon being active shows the line-up was placed in the
                // new slots.
                Assert.True(Client.Shown("ViewTree/MiddleLayer/TrumpFightInfoView/embatlePanel/1/icon").activeInHierarchy);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheLineUpWindowOpenedAgainShowsTheLineUp()
        {
            // Destroyed on close: the line-up window loaded again fills its new slots with the saved line-up.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string embattle = "ViewTree/MiddleLayer/TrumpEmbattle/";
            try
            {
                Client.TapShown("ViewTree/BaseLayer/MainView/topright/horizontal/btn_petFight");
                Client.TapShown("ViewTree/MiddleLayer/TrumpFightInfoView/btn_embattle");
                Client.Shown(embattle + "panel/left/panel/head1/icon");
                Client.Tap(embattle + "panel/btn_close");
                // Reopened from the info window, which stays open under the line-up window.
                Client.Tap("ViewTree/MiddleLayer/TrumpFightInfoView/btn_embattle");
                Client.Frames(() => Singleton<TrumpEmbattle>.Instance.IsOpened);
                Assert.True(Client.Shown(embattle + "panel/left/panel/head1/icon").activeInHierarchy);
                Singleton<TrumpEmbattle>.Instance.CloseView();
                // Both windows are closed so neither is left open for the next test.
                Singleton<TrumpFightInfoView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
