using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using UnityEngine;
using com.game.module.FightAwake;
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
                "on 108.1\nreply 108.1 [ u32 1 u8 2 u32 10004 [ u32 10004 | u32 10001 | u32 10002 | u32 10004 | u32 10004 ] ]\n" +
                "on 108.3\nreply 108.3 u16 0 u32 1 u8 1 [ u32 1 u32 10004 [ u32 10004 | u32 10001 ] ]\n");
            try
            {
                Client.EnterWorld(server);
                FightAwakeMode mode = Singleton<FightAwakeMode>.Instance;
                Client.Frames(() => mode.fightSpiritlist?.Count > 0);
                PFightSpirit spirit = mode.fightSpiritlist[0];
                Assert.Equal(10004u, spirit.talentSkill);

                FightAwakeView view = Singleton<FightAwakeView>.Instance;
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

        [Fact]
        public void AnUpgradedSkillReplacesTheOldOneOnTheSkillScreen()
        {
            // Spirit 1's first shown skill 10001 is upgraded to 10002.
            GameServer.Server server = Client.Serve(Client.World +
                "on 108.1\nreply 108.1 [ u32 1 u8 2 u32 10004 [ u32 10004 | u32 10001 | u32 10002 | u32 10004 | u32 10004 ] ]\n" +
                "on 108.4\nreply 108.4 u16 0 u32 1 u32 10001 u32 10002\n");
            try
            {
                Client.EnterWorld(server);
                FightAwakeMode mode = Singleton<FightAwakeMode>.Instance;
                Client.Frames(() => mode.fightSpiritlist?.Find(s => s.fsId == 1)?.skills[1] == 10001);
                FightAwakeView view = Singleton<FightAwakeView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened);
                Transform ui = view.gameObject.transform;
                Client.Frames(() => ui.Find("talent/name").GetComponent<UILabel>().text != "");
                EngineLoop.click(ui.Find("have/btn_skill").gameObject);
                FightAwakeSkillView skills = Singleton<FightAwakeSkillView>.Instance;
                Client.Frames(() => skills.IsOpened && skills.gameObject.transform.Find("skillName").GetComponent<UILabel>().text != "");
                Transform sui = skills.gameObject.transform;
                Assert.Equal("skill_10001", sui.Find("skillName").GetComponent<UILabel>().text);
                Assert.Equal("skill_10001", sui.Find("skills/0/name").GetComponent<UILabel>().text);

                EngineLoop.click(sui.Find("btn_up").gameObject);
                Client.Frames(() => sui.Find("skills/0/name").GetComponent<UILabel>().text == "skill_10002");
                PFightSpirit spirit = mode.fightSpiritlist.Find(s => s.fsId == 1);
                Assert.Equal(10002u, spirit.skills[1]);
                Assert.Equal("skill_10002", sui.Find("skills/0/name").GetComponent<UILabel>().text);
                skills.CloseView();
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
