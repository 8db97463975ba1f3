/*
 * These tests cover the exploration window, reached through ExperienceTests.Join(40).
 * ExplorationMode's data holds the refresh price and the dungeon ids, and ExplorationView shows
 * the count, price and dungeon titles from that data. One test refreshes and sees the new order
 * and price, one sweeps a dungeon through two confirms, and one appends a refusing reply to the
 * server script and checks that nothing shown changes. Windows are closed in order: the
 * exploration view first, then the experience view beneath it.
 */
using com.game.module.test;
using com.game.Public.Confirm;
using Com.Game.Module.Exploration;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ExplorationTests
    {
        [Fact]
        public void ExplorationViewShowsThePushedDungeonsAndRefreshesThem()
        {
            // The shipped world: 3 entries used, refresh costs 20, dungeons 1 and 2; a refresh gives dungeons 2 and 1 for 30.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExplorationMode mode = Singleton<ExplorationMode>.Instance;
                // The pushed data must be held before the window opens, or the labels would be
                // built without it.
                Client.Frames(() => mode.data != null);
                ExperienceTests.Join(40);
                ExplorationView view = Singleton<ExplorationView>.Instance;
                // Waiting for the count label to be shown means the view's labels are built before
                // they are read.
                Client.Shown("ViewTree/MiddleLayer/ExplorationView/MianView/count");
                Assert.Equal("3/10", view.FindInChild<UILabel>("MianView/count").text);
                Assert.Equal("20", view.FindInChild<UILabel>("MianView/jinbi/num").text);
                Assert.Equal("exploration_1", view.FindInChild<UILabel>("MianView/copy_1/title").text);

                EngineLoop.click(view.FindChild("MianView/btn_refresh"));
                // The refresh's answer is recognised by the price changing from 20 to 30, and
                // after it dungeon 2 comes first.
                Client.Frames(() => mode.data.price == 30);
                Assert.Equal(2, mode.data.id[0]);
                Assert.Equal("30", view.FindInChild<UILabel>("MianView/jinbi/num").text);
                Assert.Equal("exploration_2", view.FindInChild<UILabel>("MianView/copy_1/title").text);
                Client.Tap("ViewTree/MiddleLayer/ExplorationView/MianView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ADungeonsSweepShowsItsRewards()
        {
            // The shipped 8.15 of dungeon 31001: 3 of item 1001 a run, 1 of item 100001 over.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(40);
                Client.TapShown("ViewTree/MiddleLayer/ExplorationView/MianView/copy_1/btn_sd");
                // Each pass waits for the current confirm's OK button to be active, clicks it, and
                // lets two frames pass before the next pass. The second pass therefore finds the
                // confirm that follows the first. A missing view or button makes the
                // null-conditional chain compare as null, which is not true, so the wait
                // continues.
                for (int i = 0; i < 2; i++) // the sweep's confirm, then the diamonds' for the tickets lacking
                {
                    Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.btnOk?.gameObject.activeInHierarchy == true);
                    EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                    EngineLoop.Frames(2);
                }
                const string Alert = "ViewTree/TopUILabyer/CommonNewItemsAlertView/grid";
                Client.Frames(() => EngineLoop.Find(Alert) != null && EngineLoop.Dump(Alert).Contains("item_100001"));
                Assert.Contains("item_name_1 [UILabel \"item_1001\"]", EngineLoop.Dump(Alert));
                Assert.Contains("num [UILabel \"3\"]", EngineLoop.Dump(Alert));
                Client.Tap("ViewTree/TopUILabyer/CommonNewItemsAlertView/mask");
                Client.Tap("ViewTree/MiddleLayer/ExplorationView/MianView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedRefreshKeepsTheDungeonsAndShowsTheError()
        {
            // The appended script answers 8.31 with code 78, along with a price of 30 and dungeon
            // 2, in the shape of the accepted refresh.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + "on 8.31\nreply 8.31 u16 78 u32 30 [ u8 2 ]\n");
            try
            {
                ExperienceTests.Join(40);
                Client.TapShown("ViewTree/MiddleLayer/ExplorationView/MianView/btn_refresh");
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 78"));

                Assert.Contains("Errorcode 78 is not defined", EngineLoop.Dump("ViewTree/TopUILabyer"));
                ExplorationView view = Singleton<ExplorationView>.Instance;
                // The refused answer's 30 and dungeon 2 are not applied: the price still reads 20
                // and the first title is still exploration_1.
                Assert.Equal("20", view.FindInChild<UILabel>("MianView/jinbi/num").text);
                Assert.Equal("exploration_1", view.FindInChild<UILabel>("MianView/copy_1/title").text);
                Client.Tap("ViewTree/MiddleLayer/ExplorationView/MianView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
