using com.game;
using com.game.module.Love;
using com.game.module.test;
using Assets.Scripts.com.game.module.Love;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class LoveZoneTests
    {
        // My zone (player 10001 "hero", level 30, guild Owls): 4 roses, 7 likes, no partner.
        private const string Zone = "u64 10001 str hero [ ] u8 0 u16 30 u8 1 u8 1 u64 5000 str Owls u8 0 u32 0 u32 0 u32 0 u32 10 u32 4 " +
            "str \"\" u32 0 u64 0 str \"\" u8 0 str \"\" str \"\" u32 7";

        [Fact]
        public void APersonalZoneShowsThePlayersZoneFromTheServer()
        {
            GameServer.Server server = Client.Serve(Client.World + "on 76.1\nreply 76.1 " + Zone + "\non 76.2\nreply 76.2 u8 1 u8 1 [ ]\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppNet.main.connected);
                PersonalZoneView zone = Singleton<PersonalZoneView>.Instance;
                // As a friend's or my partner's zone link opens it, with the player's id.
                Singleton<LoveView>.Instance.OpenView(LoveViewType.PersonalZone, 10001ul);
                Client.Frames(() => zone.gameObject != null && zone.gameObject.activeSelf);
                Assert.True(Singleton<LoveView>.Instance.IsOpened);
                Assert.Equal("hero", zone.FindInChild<UILabel>("name").text);
                Assert.Equal("4", zone.FindInChild<UILabel>("flower").text);
                Assert.Equal("7", zone.FindInChild<UILabel>("praisetxt").text);
                Singleton<LoveView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
