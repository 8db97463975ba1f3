/*
 * Drives the five refine screen against the scripted server. One test checks the energy and the
 * stage cards built from the server's stage list. The other enters the first stage, fells its
 * guard with a skill and claims the doubled reward. State is read from the FiveRefineMode and
 * FiveRefineView singletons, the bag through GoodsMode and the map through MapParser. Each wait
 * names the server-driven value that must arrive before the assertions run.
 */
using Com.Game.Module.FiveRefine;
using com.game.module.test;
using com.game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class FiveRefineTests
    {
        /// <summary>The count of the bag's goods of that id (111: item 1001; 102: the stone 100001), none when gone.</summary>
        private static int Bag(uint id) => Com.Game.Module.Role.GoodsMode.Instance.GetPGoodsById(id)?.count ?? 0;

        [Fact]
        public void FiveRefineViewShowsEnergyAndTheStagesTheServerSends()
        {
            // The shipped world: 80 energy; the first stage (map 93001) has 1 star, wave 2 of 3, costs 10;
            // the second (93002) not begun.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                FiveRefineMode mode = Singleton<FiveRefineMode>.Instance;
                // Energy comes with entering the world, so it is waited for before the screen
                // opens; the header then reads 80/100.
                Client.Frames(() => mode.CurEnergy == 80);
                ExperienceTests.Join(53);
                FiveRefineView view = Singleton<FiveRefineView>.Instance;
                // The first card's name label appearing means the stage list has been built into
                // the grid.
                Client.Frames(() => view.IsOpened && EngineLoop.Find("ViewTree/MiddleLayer/FiveRefineView/main/Items/Grid/item(Clone)/lab_name")?.GetComponent<UILabel>().text == "map_93001");

                Assert.Equal(93001u, mode.GetRefineInfo(93001).mapid);
                // 93003 is not among the stages sent, so it has no info.
                Assert.Null(mode.GetRefineInfo(93003));
                Assert.Contains("80/100", view.FindInChild<UILabel>("head/info/jingli").text);
                // refineList is read through Reach.Get. Its itemList holds the cards in stage
                // order, the first for 93001 and the second for 93002.
                GameObject card = ((ItemAsynCreater)Reach.Get(view, "refineList")).itemList[0];
                Assert.Equal("map_93001", card.transform.Find("lab_name").GetComponent<UILabel>().text);
                Assert.Equal("FiveRefineItem_2002/3", card.transform.Find("sldWave/wave").GetComponent<UILabel>().text);
                Assert.True(card.transform.Find("btnGrp/btn_enter").GetComponent<Button>().isEnabled);
                Assert.Equal("map_93002", ((ItemAsynCreater)Reach.Get(view, "refineList")).itemList[1].transform.Find("lab_name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/MiddleLayer/FiveRefineView/head/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheFirstStagesGuardFelledBringsItsResultWhoseDoubleClaimPaysDiamonds()
        {
            // Map 93001's guard felled: the result (8.42: 3/3 waves, 20 of 100001) for price 4703's 5 diamonds
            // a tenth, 10; btn_duobei claims twice (8.43 type 1: 1190 diamonds, 60 of 100001) and the window's
            // closing leaves for the city, where the five refine opens again.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(53);
                Client.TapShown("ViewTree/MiddleLayer/FiveRefineView/main/Items/Grid/item(Clone)#0/btnGrp/btn_enter");
                const string skill = "ViewTree/BaseLayer/BattleView/skills/jineng/btn_jineng1";
                // The skill is tapped only once the single monster has its AI, the skill button
                // exists and skill 4's cooldown is ready, so one tap is enough.
                Client.Frames(() => AppMap.Instance.monsterList.Count == 1 && AppMap.Instance.monsterList[0].Controller?.AiController != null && EngineLoop.Find(skill) != null
                    && AppMap.Instance.me.Controller.SkillController.IsSkillCdReady(4));
                Assert.Equal(93001u, MapParser.Instance.MapId);
                Client.Tap(skill);
                const string result = "ViewTree/MiddleLayer/FiveRefineRewardView/top/";
                GameObject twice = Client.Shown(result + "rank_up/btn_duobei");
                // Entering cost the stage's 10 energy: 80 - 10 = 70.
                Client.Frames(() => Singleton<FiveRefineMode>.Instance.CurEnergy == 70);
                Assert.Equal("FiveRefineRewardView_600[279800]3/3[-]", EngineLoop.Find(result + "txt2").GetComponent<UILabel>().text);
                Assert.Equal("item_100001", EngineLoop.Find(result + "rank_up/body/item1/name").GetComponent<UILabel>().text);
                Assert.Equal("10", EngineLoop.Find(result + "rank_up/btn_duobei/reward/num").GetComponent<UILabel>().text);
                Assert.Equal(70, Singleton<FiveRefineMode>.Instance.CurEnergy);

                EngineLoop.click(twice);
                // The claim's reply, the return to the city map 10000 and the reopened five refine
                // each arrive on their own, so one wait covers them all.
                Client.Frames(() => Singleton<FiveRefineView>.Instance.IsOpened && MapParser.Instance.MapId == 10000 && Bag(102) == 60 && com.game.vo.MeVo.instance.diamond == 1190);
                Assert.Equal(60, Bag(102));
                Assert.Equal(1190u, com.game.vo.MeVo.instance.diamond);
                Assert.True(Singleton<FiveRefineView>.Instance.IsOpened);
                Client.Tap("ViewTree/MiddleLayer/FiveRefineView/head/btn_close");
                // The skill's cooldown runs out, as the next fight (another test's) expects.
                Client.Frames(() => AppMap.Instance.me.Controller.SkillController.IsSkillCdReady(4));
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
