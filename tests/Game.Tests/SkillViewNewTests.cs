/*
 * Checks the skill window against a local server with the shipped world: the learned skills it
 * lists, learning and one-key upgrading, the practice tab's refined skills, and whether the hurt
 * percent it shows matches a world boss's actual hit. Each test enters the world, waits for MeVo's
 * skill lists to arrive from the server, then opens the window with the main view's btn_jineng.
 * After each server answer the test waits for the labels and asserts both the shown text and
 * MeVo's state. Labels show language keys wrapped in NGUI colour markup ([rrggbb]…[-]), which is
 * why the expected strings carry it.
 */
using com.game.module.SkillViewNew;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SkillViewNewTests
    {
        [Fact]
        public void SkillButtonOpensTheSkillsLearnedAndLearningRaisesTheLevel()
        {
            // The shipped skills: 10001 (and 10004) learned. Learning it gives 10002.
            GameServer.Server server = Client.Serve(Client.Shipped);
            SkillNewView view = Singleton<SkillNewView>.Instance;
            try
            {
                Client.EnterWorld(server);
                // The skill list arrives from the server after entering the world, so the window
                // is opened only once 10001 is known.
                Client.Frames(() => MeVo.instance.skills.Contains(10001));
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_jineng");
                // A non-empty skill name means the window has drawn its first skill.
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("lab_skillName").text != "");

                // The first learned skill is shown at its level 1, the next at 2; its upgrade costs nothing and needs level 2.
                Assert.Equal("Lv.1 skill_10001", view.FindInChild<UILabel>("lab_skillName").text);
                Assert.Equal("Lv.1 skill_10001", view.FindInChild<UILabel>("rightBG/panel/gr_skillList/item(Clone)/gr_nameContainer/lab_skillName").text);
                // The next level's attribute row shows the key SkillViewNormal_600 in one colour
                // and the needed level 2 in another.
                Assert.Equal("[8F602F]SkillViewNormal_600：[-][4E321E]2[-]", view.FindInChild<UILabel>("gr_nextAttr/lab_attr(Clone)").text);
                // Upgrading replaces the skill's id: 10001 goes and 10002 comes.
                Client.Tap("ViewTree/MiddleLayer/SkillView/btnGrid/btn_upgrade");
                Client.Frames(() => MeVo.instance.skills.Contains(10002));

                // Learning replaces the old id rather than adding beside it, so 10001 must be
                // gone.
                Assert.DoesNotContain(10001u, MeVo.instance.skills);
                Client.Frames(() => view.FindInChild<UILabel>("lab_skillName").text.EndsWith("skill_10002"));
                Assert.Equal("Lv.2 skill_10002", view.FindInChild<UILabel>("lab_skillName").text);
                // No WaitingView may be left open once the answer has arrived.
                Assert.False(Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheWindowsHurtPercentIsWhatAHitDeals()
        {
            // data_per in hundredths of a percent: 10001's 10000 shows as 100% (10002's 12000 as 120%), and the
            // world boss's 300201 (10000) hits the hero (52000 HP, 900 defence) for its whole 20000 less 900.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/SkillView/";
            try
            {
                Client.Frames(() => MeVo.instance.skills.Contains(10001));
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_jineng");
                // The wait holds until the fourth attribute row, lab_attr(Clone)#3, shows a
                // percent.
                Client.Frames(() => EngineLoop.Find(view + "gr_currAttr/lab_attr(Clone)#3")?.GetComponent<UILabel>().text.Contains("%") == true);
                // data_per 10000 in hundredths of a percent is 10000 / 100 = 100%; the next
                // level's 12000 gives 120%.
                Assert.Equal("[8F602F]SkillViewNormal_400：[-][4E321E]100%[-]", EngineLoop.Find(view + "gr_currAttr/lab_attr(Clone)#3").GetComponent<UILabel>().text);
                Assert.Equal("[8F602F]SkillViewNormal_900：[-][4E321E]120%[-]", EngineLoop.Find(view + "gr_nextAttr/lab_attr(Clone)#3").GetComponent<UILabel>().text);
                Singleton<SkillNewView>.Instance.CloseView();

                // Entry 45 with tab ckb_xshd opens the world boss view from the experience screen.
                ExperienceTests.Join(45, "ckb_xshd");
                Client.Frames(() => EngineLoop.Find("ViewTree/MiddleLayer/WorldBossView/open/btn_start")?.GetComponent<Button>().isEnabled == true); // the boss's state (22.1): attempts left
                Client.TapShown("ViewTree/MiddleLayer/WorldBossView/open/btn_start");
                Client.Frames(() => MeVo.instance.CurHp < 52000);
                // Worked through: 52000 − (20000 − 900) = 52000 − 19100 = 32900.
                Assert.Equal(32900ul, MeVo.instance.CurHp);
            }
            finally
            {
                Singleton<SkillNewView>.Instance.CloseView();
                Singleton<Com.Game.Module.Boss.BossView>.Instance.CloseView();
                Singleton<ExperienceView>.Instance.CloseView();
                // The boss's attempts asked here (22.1) go with this world: a later sign-in's experience list has not asked them.
                Singleton<Com.Game.Module.Boss.BossMode>.Instance.RestTimes = 0;
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheOneKeyUpgradeRaisesTheSkillToItsLastLevel()
        {
            // The shipped skill 10001; its one-key upgrade (13.6) gives 10002, its last level.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            SkillNewView view = Singleton<SkillNewView>.Instance;
            try
            {
                // The one-key upgrade is tapped only once the learned skill is known.
                Client.Frames(() => MeVo.instance.skills.Contains(10001));
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_jineng");
                Client.TapShown("ViewTree/MiddleLayer/SkillView/btnGrid/btn_oneKeyupgrade");
                Client.Frames(() => view.FindInChild<UILabel>("lab_skillName").text.EndsWith("skill_10002"));
                Assert.EndsWith("skill_10002", view.FindInChild<UILabel>("lab_skillName").text);
                Assert.DoesNotContain(10001u, MeVo.instance.skills);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void ThePracticeTabShowsTheRefinedSkillAndItsUpgradeRaisesIt()
        {
            // The shipped refined skill 7001 (13.21) with 30 refine points (13.23); 13.22 gives 7002.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            SkillNewView view = Singleton<SkillNewView>.Instance;
            try
            {
                // Both the refined skill and the refine points must arrive before the window is
                // opened.
                Client.Frames(() => MeVo.instance.refineSkills.Contains(7001) && MeVo.instance.refinePoint == 30);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_jineng");
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("lab_skillName").text != "");
                Client.Tap("ViewTree/MiddleLayer/SkillView/function/chb_practiceSkill");
                Client.Frames(() => view.FindInChild<UILabel>("lab_skillName").text.Contains("refine"));
                Assert.Equal("Lv.1 refine_7001", view.FindInChild<UILabel>("lab_skillName").text);
                // Selecting the practice tab turns the normal tab's toggle off.
                Assert.Equal("off", view.FindInChild<UIToggle>("function/chb_normalSkill").DumpState());

                Client.Tap("ViewTree/MiddleLayer/SkillView/btnGrid/btn_upgrade");
                Client.Frames(() => view.FindInChild<UILabel>("lab_skillName").text == "Lv.2 refine_7002");
                Assert.Equal("Lv.2 refine_7002", view.FindInChild<UILabel>("lab_skillName").text);
                // The refined list holds only 7002: the upgrade replaced 7001.
                Assert.Equal(new[] { 7002u }, MeVo.instance.refineSkills);
                Assert.False(Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }
    }
}
