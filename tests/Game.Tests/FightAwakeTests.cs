/*
 * These tests cover the fight spirits window, reached through the head button's functions.
 * FightAwakeMode's fightSpiritlist holds the PFightSpirit entries the server sends, and the window
 * lists owned spirits before unowned ones, showing the chosen spirit's talent and skills. The
 * tests change which spirit works, upgrade a skill on FightAwakeSkillView, and awaken an unowned
 * spirit for diamonds. The mode is a shared singleton that outlives each world, so the awakening
 * test removes the spirit it added in its finally block.
 */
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
        /// <summary>From the main screen: the head button's functions, the fight spirits' button, then spirit 1's row.</summary>
        private static Transform OpenSpirit1()
        {
            Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
            EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btnFightAwake"));
            EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/FightAwakeView/left/grid/1"));
            Transform ui = Singleton<FightAwakeView>.Instance.gameObject.transform;
            // The helper returns only once spirit 1's talent name shows, so callers read its
            // details rather than the first row's.
            Client.Frames(() => ui.Find("talent/name").GetComponent<UILabel>().text == "skill_10004");
            return ui;
        }

        [Fact]
        public void FightSpiritsAskedOnEntryShowInTheViewAndChangeWork()
        {
            // The shipped world: spirits 2 and 1 owned (2 listed first); spirit 1 has talent 10004 and five
            // skills; set to work, it comes back working.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                FightAwakeMode mode = Singleton<FightAwakeMode>.Instance;
                Transform ui = OpenSpirit1();
                // The entry is fetched once and its object is read again later, which lets the
                // test wait on its state field changing in place.
                PFightSpirit spirit = mode.fightSpiritlist.Find(s => s.fsId == 1);
                Assert.Equal(10004u, spirit.talentSkill);
                Assert.Equal("1/1", ui.Find("left/page/page").GetComponent<UILabel>().text);
                // Spirit 2 is in row 0 and spirit 1 in row 1, so owned spirits are not listed by
                // id.
                Assert.Equal("fightawake_2", ui.Find("left/grid/0/name").GetComponent<UILabel>().text);
                Assert.Equal("fightawake_1", ui.Find("left/grid/1/name").GetComponent<UILabel>().text);
                Assert.True(ui.Find("have").gameObject.activeSelf);
                Assert.Equal("skill_10004", ui.Find("talent/name").GetComponent<UILabel>().text);
                Assert.Equal("skill_10002", ui.Find("skills/1/name").GetComponent<UILabel>().text);

                EngineLoop.click(ui.Find("have/btn_change").gameObject);
                // The change is seen when the held entry's state becomes 1, and MeVo's fight
                // spirit then carries fsId 1.
                Client.Frames(() => spirit.state == 1);
                Assert.Equal(1u, com.game.vo.MeVo.instance.FightSpirit.fsId);
                // The button's label switches to the working text once the spirit works.
                Assert.Equal("FightAwakeView_300", ui.Find("have/btn_change").GetComponent<Button>().label.text);
                EngineLoop.click(ui.Find("btn_close").gameObject);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void AnUpgradedSkillReplacesTheOldOneOnTheSkillScreen()
        {
            // The shipped world: spirit 1's first shown skill 10001 is upgraded to 10002.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                FightAwakeMode mode = Singleton<FightAwakeMode>.Instance;
                Transform ui = OpenSpirit1();
                EngineLoop.click(ui.Find("have/btn_skill").gameObject);
                FightAwakeSkillView skills = Singleton<FightAwakeSkillView>.Instance;
                // The skill name starts empty, so the wait holds until the skill view is open and
                // has filled it.
                Client.Frames(() => skills.IsOpened && skills.gameObject.transform.Find("skillName").GetComponent<UILabel>().text != "");
                Transform sui = skills.gameObject.transform;
                Assert.Equal("skill_10001", sui.Find("skillName").GetComponent<UILabel>().text);
                Assert.Equal("skill_10001", sui.Find("skills/0/name").GetComponent<UILabel>().text);

                EngineLoop.click(sui.Find("btn_up").gameObject);
                Client.Frames(() => sui.Find("skills/0/name").GetComponent<UILabel>().text == "skill_10002");
                PFightSpirit spirit = mode.fightSpiritlist.Find(s => s.fsId == 1);
                // Per these asserts, the first row shown holds skills[1], which is now 10002.
                Assert.Equal(10002u, spirit.skills[1]);
                Assert.Equal("skill_10002", sui.Find("skills/0/name").GetComponent<UILabel>().text);
                skills.CloseView();
                EngineLoop.click(ui.Find("btn_close").gameObject);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ASpiritNotOwnedIsAwakenedForItsDiamonds()
        {
            // Spirit 3, not owned, listed after the two owned; its btn_awake and confirm (108.2) bring it owned (108.1)
            // with talent 10002, 300 diamonds paid.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // The mode is taken before try so the finally block can clean its list.
            FightAwakeMode mode = Singleton<FightAwakeMode>.Instance;
            const string View = "ViewTree/MiddleLayer/FightAwakeView/";
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/juese/btn_head");
                EngineLoop.click(Client.Shown("ViewTree/BaseLayer/MainView/gongneng/grid/btnFightAwake"));
                // Row 2 is spirit 3, listed after the two owned spirits.
                Client.TapShown(View + "left/grid/2");
                Assert.Equal("300", Client.Shown(View + "none/money").GetComponent<UILabel>().text);
                Client.Tap(View + "none/btn_awake");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                UILabel diamonds = EngineLoop.Find("ViewTree/TopLayer/MoneyView/lingshi/value").GetComponent<UILabel>();
                // Paying 300 leaves the MoneyView's diamonds at 900.
                Client.Frames(() => diamonds.text == "900");
                Assert.True(EngineLoop.Find(View + "have").activeSelf);
                Assert.Equal("skill_10002", EngineLoop.Find(View + "talent/name").GetComponent<UILabel>().text);
                Assert.Equal(3, mode.fightSpiritlist.Count);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                // The client merges each list into the one it holds: a later world's list would keep spirit 3.
                mode.fightSpiritlist?.RemoveAll(s => s.fsId == 3);
                Client.Stop(server);
            }
        }
    }
}
