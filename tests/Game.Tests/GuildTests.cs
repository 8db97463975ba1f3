using com.game;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Guild;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuildTests
    {
        // Guild 55 "fam" (level 1, 18 members, owner "boss"), not applied to.
        private const string Fam = "u32 55 u64 900 str fam str notice str boss u8 18 bool false u16 1";

        [Fact]
        public void JoinViewListsTheGuildsTheServerSends()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 31.8\nreply 31.8 u16 0 u16 1 u16 1 [ " + Fam + " ]\n");
            try
            {
                Client.EnterWorld(server);
                GuildJoinView view = Singleton<GuildJoinView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened && Singleton<GuildMode>.Instance.GuildOtherList?.list.Count > 0);

                Assert.Equal("fam", Singleton<GuildMode>.Instance.GuildOtherList.list[0].name);
                Transform row = view.gameObject.transform.Find("guildlist/ScrolView/grid/item_0000");
                Assert.Equal("fam", row.Find("fmlname").GetComponent<UILabel>().text);
                Assert.Equal("18/30", row.Find("num").GetComponent<UILabel>().text);
                Assert.Equal("boss", row.Find("owner").GetComponent<UILabel>().text);
                Assert.False(view.gameObject.transform.Find("guildlist/none").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void CreatingAGuildMakesThePlayerItsHeadAndOpensTheGuildView()
        {
            // The new guild 77 "newfam", 1 member; its info comes when the guild view asks for it.
            string info = "u16 0 u32 77 u64 10001 str newfam str hi str hero u8 1 bool false u16 1 " +
                "u32 100 u32 0 u32 5 u8 0 u8 0 u8 0 u8 1 u8 0 u8 0 str hero";
            GameServer.Server server = Client.Serve(Client.World + "on 31.8\nreply 31.8 u16 0 u16 1 u16 0 [ ]\n" +
                "on 31.1\nreply 31.1 u16 0 u32 77\non 31.6\nreply 31.6 " + info + "\n");
            try
            {
                Client.EnterWorld(server);
                Singleton<GuildJoinView>.Instance.OpenView();
                Client.Frames(() => Singleton<GuildJoinView>.Instance.IsOpened);
                // What the create dialog's OK sends.
                Singleton<GuildMode>.Instance.CreateGuild("newfam", 0);
                GuildView view = Singleton<GuildView>.Instance;
                Client.Frames(() => Singleton<GuildMode>.Instance.GetGuildItem(77) != null && view.IsOpened);

                Assert.Equal(77u, MeVo.instance.guildId);
                Assert.Equal((byte)GuildPosition.President, MeVo.instance.guildPosition);
                Assert.False(Singleton<GuildJoinView>.Instance.IsOpened);
                Assert.Equal("newfam", view.gameObject.transform.Find("info/info/guildname/value").GetComponent<UILabel>().text);
                Assert.Equal("1/30", view.gameObject.transform.Find("info/info/membernum/value").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                MeVo.instance.guildId = 0;
                MeVo.instance.guildPosition = 0;
                Client.Stop(server);
            }
        }

        [Fact]
        public void ARefusedGuildCreationShowsItsErrorAndLeavesThePlayerGuildless()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 31.1\nreply 31.1 u16 77 u32 0\n");
            try
            {
                Client.EnterWorld(server);
                Singleton<GuildMode>.Instance.CreateGuild("newfam", 0);
                Client.Frames(() => EngineLoop.Dump("ViewTree/TopUILabyer").Contains("Errorcode 77"));

                Assert.Contains("Errorcode 77", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.Equal(0u, MeVo.instance.guildId);
                Assert.False(Singleton<GuildView>.Instance.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
