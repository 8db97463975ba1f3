/*
 * The fame tab is checked against the points pushed on entering: the test waits for FameModel to
 * hold 150, then opens the role window's fame tab. It reads the value, the progress and the rise
 * button, then presses btn_up and follows nextTxt to the next rank.
 */
using com.game.module.test;
using Assets.Scripts.com.game.module.Role.Fame;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FameTests
    {
        [Fact]
        public void FamePointsPushedOnEnteringShowOnTheFameTabAndLetItRise()
        {
            // The shipped world: 150 fame points on entering, more than the 100 that rank 1 needs; rising
            // is granted, to rank 1. The role button, then the role window's fame tab.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string top = "ViewTree/MiddleLayer/RoleView/Fame/top/";
            try
            {
                // The points must be held before the role window opens, so the tab is built with
                // them.
                Client.Frames(() => Singleton<FameModel>.Instance.MyPoint == 150);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_renwu");
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/RoleView/left/ckb_fame"));
                Client.Frames(() => EngineLoop.Find(top + "fameValue")?.GetComponent<UILabel>().text == "150");

                // The progress reads held over needed, and 150 of the 100 needed is why btn_up is
                // enabled.
                Assert.Equal("150/100", EngineLoop.Find(top + "exp_progress/value").GetComponent<UILabel>().text);
                Assert.True(EngineLoop.Find(top + "btn_up").GetComponent<Button>().isEnabled);

                UILabel next = EngineLoop.Find(top + "nextTxt").GetComponent<UILabel>();
                Assert.Equal("fame_1", next.text);
                EngineLoop.click(EngineLoop.Find(top + "btn_up"));
                Client.Frames(() => next.text != "fame_1");
                Assert.Equal("fame_2", next.text); // rank 1 now (84.3), rank 2 next
                // The title icon's sprite is named by the rank reached.
                Assert.Equal("1", EngineLoop.Find(top + "titleIcon").GetComponent<UISprite>().spriteName);
            }
            finally
            {
                // The role window is closed in finally so it is not left open even when an assert
                // fails.
                EngineLoop.click(EngineLoop.Find("ViewTree/MiddleLayer/RoleView/btn_close"));
                Client.Stop(server);
            }
        }
    }
}
