using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FightAwakeTests
    {
        [Fact]
        public void FightSpiritsAskedOnEntryShowInTheViewAndChangeWork()
        {
            // Spirit 1 owned (state 2), talent 10004, five skills; set to work, it comes back working.
            GameServer.Server server = Client.Serve(Client.World +
                "on 108.1\nreply 108.1 [ u32 1 u8 2 u32 10004 [ u32 10001 | u32 10001 | u32 10002 | u32 10004 | u32 10001 ] ]\n" +
                "on 108.3\nreply 108.3 u16 0 u32 1 u8 1 [ u32 1 u32 10004 [ ] ]\n");
            try
            {
                Client.EnterWorld(server);
                object mode = Reach.Instance("com.game.module.FightAwake.FightAwakeMode");
                Client.Frames(() => ((List<PFightSpirit>)Reach.Get(mode, "fightSpiritlist"))?.Count > 0);
                PFightSpirit spirit = ((List<PFightSpirit>)Reach.Get(mode, "fightSpiritlist"))[0];
                Assert.Equal(10004u, spirit.talentSkill);

                IView view = Reach.View("com.game.module.FightAwake.FightAwakeView");
                view.OpenView();
                Client.Frames(() => view.IsOpened);
                Transform ui = view.gameObject.transform;
                Client.Frames(() => ui.Find("talent/name").GetComponent<UILabel>().text != "");
                Assert.Equal("1/1", ui.Find("left/page/page").GetComponent<UILabel>().text);
                Assert.Equal("fightawake_1", ui.Find("left/grid/0/name").GetComponent<UILabel>().text);
                Assert.True(ui.Find("have").gameObject.activeSelf);
                Assert.Equal("skill_10004", ui.Find("talent/name").GetComponent<UILabel>().text);
                Assert.Equal("skill_10002", ui.Find("skills/1/name").GetComponent<UILabel>().text);

                EngineLoop.click(ui.Find("have/btn_change").gameObject);
                Client.Frames(() => spirit.state == 1);
                Assert.Equal(1u, com.game.vo.MeVo.instance.FightSpirit.fsId);
                Assert.Equal("FightAwakeView_300", ui.Find("have/btn_change").GetComponent<Button>().label.text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
