using com.game.module.Manor;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ManorTests
    {
        /// <summary>The count of the bag's goods of that id (111: item 1001; 102: the stone 100001), none when gone.</summary>
        private static int Bag(uint id) => Com.Game.Module.Role.GoodsMode.Instance.GetPGoodsById(id)?.count ?? 0;

        [Fact]
        public void TheTerritoryButtonListsTheServersTerritoriesAndOpensTheBidOnTheBiddingOne()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ManorView view = Singleton<ManorView>.Instance;
                bool listed = false;
                DataUpateHandlerWithParam handler = (sender, code, param) => listed |= code == ManorMode.UPDATE_INFO;
                Singleton<ManorMode>.Instance.dataUpdatedWithParam += handler;
                // The territory button shows while the war takes bids.
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_manor");
                Client.Frames(() => listed);
                Singleton<ManorMode>.Instance.dataUpdatedWithParam -= handler;

                // 10000 is not yet open for bids; 20011 takes bids and has none yet.
                GameObject bid = view.FindChild("xiazhu");
                Assert.Equal("map_10000", view.FindInChild<UILabel>("mapList/grid/10000/name").text);
                Assert.Equal("manor_20011", view.FindInChild<UISprite>("mapList/grid/20011/icon").spriteName);
                Assert.True(bid.activeSelf);
                Assert.False(view.FindChild("desc").activeSelf);
                Assert.True(view.FindInChild<Button>("btn_ok").isEnabled);

                // A territory's icon shows its holder and the daily gift of its stars (SysRewardTerritoryWarVo 2: item 1001).
                Client.Tap("ViewTree/HighLayer/ManorView/mapList/grid/10000/icon");
                const string info = "ViewTree/HighLayer/ManorInfoView/";
                Assert.Equal("Owls", Client.Shown(info + "guildName").GetComponent<UILabel>().text);
                Assert.Contains("item_1001", EngineLoop.Find(info + "tip1/giftName").GetComponent<UILabel>().text);
                Client.Tap(info + "btn_close");
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheTerritoriesWindowOpenedAgainListsTheTerritories()
        {
            // Destroyed on close: the window loaded again lists the territories in its new rows and centres one.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ManorView view = Singleton<ManorView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_manor");
                Client.Shown("ViewTree/HighLayer/ManorView/mapList/grid/20011/icon");
                Client.Tap("ViewTree/HighLayer/ManorView/btn_close");
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_manor");
                Client.Frames(() => view.IsOpened);
                Assert.Equal("map_10000", Client.Shown("ViewTree/HighLayer/ManorView/mapList/grid/10000/name").GetComponent<UILabel>().text);
                Assert.True(Client.Shown("ViewTree/HighLayer/ManorView/xiazhu").activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheHeadOfTheGuildInTheWarOf10001ChoosesASide()
        {
            // "newfam" founded: it holds 10001, whose war's sides are chosen (4) and whose buff war it won; the
            // window's btn_r centres 10001, its btn_ok opens the choice, whose btn_ok chooses (104.9) and closes it.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/HighLayer/ManorView/";
            try
            {
                GuildTests.CreateGuild();
                Client.Tap(GuildTests.Window + "btn_close");
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_manor");
                Client.Shown(view + "mapList/grid/10001/icon");
                while (EngineLoop.Find(view + "btn_ok").GetComponent<Button>().label.text != "ManorView_600")
                {
                    Client.TapShown(view + "lr/btn_r");
                }
                Client.Tap(view + "btn_ok");
                Client.TapShown("ViewTree/HighLayer/ManorSelectDefView/btn_ok");
                Client.Frames(() => EngineLoop.Find("ViewTree/HighLayer/ManorSelectDefView") == null);
                Assert.Null(EngineLoop.Find("ViewTree/HighLayer/ManorSelectDefView"));
                Singleton<ManorView>.Instance.CloseView();
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheGuildInTheLordWarOf10002EntersItAndTheWarsSkillFellsTheBoss()
        {
            // "newfam" founded attacks 10002 in its lord war (6): btn_ok enters map 62006, whose fight part shows the
            // boss's HP and the hero's skill of slot 8 (10008); its tap fells the boss: the kills (104.6, 104.7).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/HighLayer/ManorView/";
            const string war = "ViewTree/BaseLayer/BattleView/ManorWar/";
            try
            {
                GuildTests.CreateGuild();
                Client.Tap(GuildTests.Window + "btn_close");
                Client.Tap("ViewTree/BaseLayer/MainView/topright/horizontal/btn_manor");
                Client.Shown(view + "mapList/grid/10002/icon");
                while (EngineLoop.Find(view + "btn_ok").GetComponent<Button>().label.text != "ManorView_800")
                {
                    Client.TapShown(view + "lr/btn_r");
                }
                Client.Tap(view + "btn_ok");
                UILabel hp = Client.Shown(war + "top/hp/txt").GetComponent<UILabel>();
                Client.Frames(() => hp.text == "1000/1000");
                Assert.Equal(62006u, com.game.MapParser.Instance.MapId);
                Assert.Equal("10008", EngineLoop.Find(war + "skill/btn/icon").GetComponent<UISprite>().spriteName);

                Client.Tap(war + "skill/btn");
                Client.Frames(() => EngineLoop.Find(war + "topL/myKill").GetComponent<UILabel>().text == "1" && hp.text == "0/1000");
                Assert.Equal("1", EngineLoop.Find(war + "topL/myKill").GetComponent<UILabel>().text);
                Assert.Equal("0/1000", hp.text);
                Assert.NotEqual("", EngineLoop.Find(war + "top/jifen_l").GetComponent<UILabel>().text);
            }
            finally
            {
                Singleton<ManorView>.Instance.CloseView();
                // The lord war's part has no way out (the server ends the war): the test goes back to the city.
                Singleton<com.game.module.map.MapMode>.Instance.changeScene(10000);
                Client.Frames(() => com.game.MapParser.Instance.MapId == 10000 && Singleton<MainView>.Instance.IsOpened);
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void InTheGuildsCityTheWelfareRowTakesTheTerritorysDailyGift()
        {
            // On 10001, held by "newfam": the welfare row of the gift (guide 263) takes it (104.8): 1 of item 1001.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/topright/btn_map");
                EngineLoop.press(Client.Shown("ViewTree/MiddleLayer/MapView/worldMap/1"));
                EngineLoop.release();
                Client.Frames(() => com.game.MapParser.Instance.MapId == 10001 && Singleton<MainView>.Instance.IsOpened);
                GuildTests.CreateGuild();
                Client.Tap(GuildTests.Window + "function/ckb_benefit");
                Client.TapShown(GuildTests.Window + "benefit/ScrolView/grid/0005_6/btn_see");
                Client.Frames(() => Bag(111) == 4);
                Assert.Equal(4, Bag(111));
                Client.Tap(GuildTests.Window + "btn_close");
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }
    }
}
