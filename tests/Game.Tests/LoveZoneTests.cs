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
        [Fact]
        public void APersonalZoneShowsThePlayersZoneFromTheServer()
        {
            // The shipped world: my zone ("hero", level 80, guild Owls): 4 roses, 7 likes, no partner;
            // messages from "rose" and "rival". The love button, then the zone tab.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                PersonalZoneView zone = Singleton<PersonalZoneView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_personalZone");
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/LoveView/tabs/tab_zone"));
                Client.Frames(() => zone.gameObject != null && zone.FindInChild<UILabel>("name").text == "hero");
                Assert.True(Singleton<LoveView>.Instance.IsOpened);
                Assert.Equal("hero", zone.FindInChild<UILabel>("name").text);
                Assert.Equal("4", zone.FindInChild<UILabel>("flower").text);
                Assert.Equal("7", zone.FindInChild<UILabel>("praisetxt").text);
                const string Messages = "ViewTree/MiddleLayer/LoveView/PersonalZoneView/messages";
                Client.Frames(() => EngineLoop.Dump(Messages).Contains("[UILabel \"hello\"]"));
                Assert.Contains("[UILabel \"hello\"]", EngineLoop.Dump(Messages));

                // The signature typed is sent (76.4); the input shows the one the server kept.
                UIInput sign = EngineLoop.Find("ViewTree/MiddleLayer/LoveView/PersonalZoneView/signInput").GetComponent<UIInput>();
                EngineLoop.type(sign.gameObject, "my sign");
                Client.Frames(() => sign.value != "my sign");
                Assert.Equal("glad to meet you", sign.value);
                Client.Tap("ViewTree/MiddleLayer/LoveView/btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
