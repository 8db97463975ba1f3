using com.game;
using com.game.module.GuildTreasures;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuildTreasuresTests
    {
        [Fact]
        public void TreasuresSentOnEnteringShowAndARefreshBringsNewOnes()
        {
            // On entering: one offer (treasure 1, kind 2, 1 star), 4 shovels, 3 free refreshes.
            // A refresh (97.5) brings the same offer with 2 stars.
            GameServer.Server server = Client.Serve(Client.World + "reply 97.1 [ u8 1 u8 2 u8 1 ]\nreply 97.2 u8 4\nreply 97.4 u8 3\n" +
                "on 97.5\nreply 97.5 u16 0\nreply 97.1 [ u8 1 u8 2 u8 2 ]\n");
            try
            {
                Client.EnterWorld(server);
                GuildTreasureMode mode = Singleton<GuildTreasureMode>.Instance;
                Client.Frames(() => mode.Remain == 3 && mode.ShovelCount == 4 && mode.TreasureList?.Count == 1);
                Singleton<GuildTreasuresMainView>.Instance.OpenView();
                Client.Frames(() => Singleton<GuildTreasuresView>.Instance.IsOpened);

                Transform root = Singleton<GuildTreasuresMainView>.Instance.gameObject.transform.Find("treasures");
                Assert.Contains("treasure_102", root.Find("0/name").GetComponent<UILabel>().text);
                Assert.Equal("15", root.Find("0/0").GetComponent<UILabel>().text);
                Assert.Equal("4", root.Find("btn_buy").GetComponent<Button>().label.text);

                EngineLoop.click(root.Find("btn_flash").gameObject);
                Client.Frames(() => mode.TreasureList[0].star == 2);
                // Two stars add 2 to the base of 2: 5 x 4.
                Assert.Equal("20", root.Find("0/0").GetComponent<UILabel>().text);
                Singleton<GuildTreasuresMainView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
