/*
 * Checks the star war's guide button. Each test serves a script first, subscribes to
 * ExperienceMode's dataUpdatedWithParam, and only then enters the world, so the push sent on entry
 * cannot be missed. The flag set by the handler waits for an ExperienceActBtnUpdateEvent for
 * UI_STAR_WAR with the expected state. The started war is opened from its button and its task rows
 * are checked; the stopped one is opened through the guide call and must show only a notice.
 */
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.Experience;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class StarWarTests
    {
        [Fact]
        public void TheStartedStarWarOpensFromItsGuideAndShowsTheTasksItAsksFor()
        {
            // The war runs 600 s more (pushed on entering); task 1 done (state 1), 10 of 10; task 2 not listed.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                bool started = false;
                Singleton<ExperienceMode>.Instance.dataUpdatedWithParam += (sender, code, param) =>
                    started |= param is ExperienceActBtnUpdateEvent e && e.type == UIGuideConst.UI_STAR_WAR && e.state;
                Client.EnterWorld(server);
                Client.Frames(() => started);
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_starwar");
                GameObject row = null;
                // The assignment inside the condition keeps the row for the asserts, and the wait
                // also needs its target label filled.
                Client.Frames(() => (row = EngineLoop.Find("ViewTree/MiddleLayer/StarWarView/reward/panel/grid/0")) != null
                    && row.transform.Find("target").GetComponent<UILabel>().text != "");

                Assert.Equal("starwar_1(10/10)", row.transform.Find("target").GetComponent<UILabel>().text);
                Assert.True(row.transform.Find("btn").gameObject.activeSelf);
                // Task 2, not listed, is offered to accept (112.4); the server's change (112.3) accepts it, 0 of 5.
                const string Row1 = "ViewTree/MiddleLayer/StarWarView/reward/panel/grid/1/";
                Assert.Equal("starwar_2", EngineLoop.Find(Row1 + "name").GetComponent<UILabel>().text);
                Client.Tap(Row1 + "btn");
                // The accept button hides once the server's change arrives.
                Client.Frames(() => !EngineLoop.Find(Row1 + "btn").activeSelf);
                Assert.Equal("starwar_2(0/5)", EngineLoop.Find(Row1 + "target").GetComponent<UILabel>().text);
                EngineLoop.click(EngineLoop.Find("ViewTree/MiddleLayer/StarWarView/btn_close"));
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheStarWarGuideBeforeTheWarStartsShowsANoticeAndOpensNothing()
        {
            // The war is over (0 s left): pushed after the shipped state.
            GameServer.Server server = Client.Serve(Client.Shipped + "push 112.1 u16 0\n");
            try
            {
                bool stopped = false;
                Singleton<ExperienceMode>.Instance.dataUpdatedWithParam += (sender, code, param) =>
                    stopped |= param is ExperienceActBtnUpdateEvent e && e.type == UIGuideConst.UI_STAR_WAR && !e.state;
                Client.EnterWorld(server);
                Client.Frames(() => stopped);
                UIGuideConst.openByUIGuideID(UIGuideConst.UI_STAR_WAR);
                // Five frames give a view time to appear if one were opened, so the Null assert is
                // not met merely by checking too early.
                EngineLoop.Frames(5);

                Assert.Null(EngineLoop.Find("ViewTree/MiddleLayer/StarWarView"));
                // The notice carries colour markup around the text key: [ff0000] to open it and
                // [-] to close it.
                Assert.Contains(EngineLoop.Find("ViewTree/TopUILabyer").transform.GetComponentsInChildren<UILabel>(), label => label.text == "[ff0000]UIGuideConst_300[-]");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
