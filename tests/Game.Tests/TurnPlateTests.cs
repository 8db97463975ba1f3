using com.game.module.GiftLuckyRoulette;
using com.game.module.main;
using com.game.module.test;
using com.game.module.TurnPlate;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TurnPlateTests
    {
        [Fact]
        public void RouletteButtonOpensTheWheelOnceItsWinnersLogArrives()
        {
            // Roulette 1 "wheel" pushed on entering; its log: "lucky" won 3 of item 1001.
            GameServer.Server server = Client.Serve(Client.World +
                "reply 29.34 [ u16 1 [ u32 1001 u32 1 ] u32 20 u8 1 u32 0 u32 30 u16 10 u8 1 str wheel u32 0 u32 0 str d str s ]\n" +
                "on 29.45\nreply 29.45 u32 1 [ str lucky u32 1001 u32 3 ]\n");
            try
            {
                Client.EnterWorld(server);
                GiftLuckyRouletteMode mode = Singleton<GiftLuckyRouletteMode>.Instance;
                Client.Frames(() => mode.infoList.Count > 0);
                GiftLuckyRouletteView view = Singleton<GiftLuckyRouletteView>.Instance;
                EngineLoop.click(Singleton<MainTopRightView>.Instance.btn_roulette.gameObject);
                Client.Frames(() => view.IsOpened && view.gameObject.activeSelf);
                // The wheel's tab, chosen at the start, asks for its log again and fills the rows.
                UILabel winner = view.gameObject.transform.Find("right_up/logGrid").GetChild(1).Find("name").GetComponent<UILabel>();
                Client.Frames(() => winner.text != "");

                Assert.Equal("lucky", mode.dicLog[1][0].name);
                Assert.Equal("wheel", view.gameObject.transform.Find("menu_grid").GetChild(1).Find("background/label").GetComponent<UILabel>().text);
                Assert.Equal("[8f602f]lucky", winner.text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
