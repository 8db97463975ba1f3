/*
 * Opens the boss book from the function grid behind the head button in the shipped world. It
 * checks card 5001's row, the source panel behind its add button, and an upgrade asked from the
 * card's panel.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class BossBookTests
    {
        [Fact]
        public void TheFunctionsBossBookButtonShowsEachCardAtItsLevel()
        {
            // The shipped world (87.1, asked on entering): card 5001 at level 1; its next level needs 20 of
            // its fragment, none held.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.TapShown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_bosstj");
                Transform card = Client.Shown("ViewTree/MiddleLayer/BossBookView/list/grid/5001").transform;
                // The progress label stays empty until the card's data arrives, so the wait ends
                // on any text.
                Client.Frames(() => card.Find("exp_progress/value").GetComponent<UILabel>().text != "");

                Assert.Equal("bosscard_5001", card.Find("name").GetComponent<UILabel>().text);
                Assert.Contains("Lv.1", card.Find("lvl").GetComponent<UILabel>().text);
                // Progress reads held over needed fragments: 0 held of the 20 the next level
                // needs.
                Assert.Equal("0/20", card.Find("exp_progress/value").GetComponent<UILabel>().text);
                // With fewer fragments than needed, btn_add shows and btn_up stays hidden.
                Assert.True(card.Find("btn_add").gameObject.activeSelf);
                Assert.False(card.Find("btn_up").gameObject.activeSelf);

                // btn_add shows where fragment 5001 comes from: no copy drops it, so its use_tips.
                EngineLoop.click(card.Find("btn_add").gameObject);
                const string source = "ViewTree/TopLayer/TrumpSource/info/";
                Assert.Equal("item_5001", Client.Shown(source + "top/name").GetComponent<UILabel>().text);
                Assert.Equal("item_5001_tips", Client.Shown(source + "fb/tips").GetComponent<UILabel>().text);
                // Tapping the source panel's mask closes it before the book's own close button is
                // tapped.
                Client.Tap("ViewTree/TopLayer/TrumpSource/mask");
                Client.Tap("ViewTree/MiddleLayer/BossBookView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ACardsPanelUpgradesItToTheServersLevel()
        {
            // The shipped world: card 5001's panel (a tap on its row) asks its upgrade (87.2): level 2.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                Client.TapShown("ViewTree/BaseLayer/MainView/gongneng/grid/btn_bosstj");
                Transform card = Client.Shown("ViewTree/MiddleLayer/BossBookView/list/grid/5001").transform;
                // A tap on the row opens its level-up panel, whose btn_see sends the upgrade.
                EngineLoop.click(card.gameObject);
                Client.TapShown("ViewTree/MiddleLayer/BossBookView/lvlUp/btn_see");
                // The level label is waited on because the new level comes only with the server's
                // answer.
                Client.Frames(() => card.Find("lvl").GetComponent<UILabel>().text.Contains("Lv.2"));
                Assert.Contains("Lv.2", card.Find("lvl").GetComponent<UILabel>().text);
                // At level 2 the progress starts again at 0, now over the next level's need of 30.
                Assert.Equal("0/30", card.Find("exp_progress/value").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/BossBookView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
