using Com.Game.Module.GuardShengZong;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuardShengZongTests
    {
        [Fact]
        public void InAGuildTheExperienceScreensGuardRowShowsTheRunsUsed()
        {
            // The shipped world: the guild created by the player (guild.txt), then row 47: 1 of 3 guard runs
            // used.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                GuildTests.CreateGuild();
                Client.Tap(GuildTests.Window + "btn_close");
                ExperienceTests.Join(47);
                UILabel time = Client.Shown("ViewTree/MiddleLayer/GuardMainView/all/time").GetComponent<UILabel>();
                Client.Frames(() => time.text.Contains("1/3"));
                Assert.StartsWith("GuardMainView_300", time.text);
                Assert.Contains("1/3", time.text);
                Client.Tap("ViewTree/MiddleLayer/GuardMainView/all/btn_close");
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                GuildTests.Leave();
                Client.Stop(server);
            }
        }

        [Fact]
        public void WithoutAGuildTheExperienceScreensGuardRowOnlySaysSo()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceTests.Join(47);
                EngineLoop.Frames(2);
                Assert.Contains("ExperienceMode_100", EngineLoop.Dump("ViewTree/TopUILabyer"));
                Assert.False(Singleton<GuardMainView>.Instance.IsOpened);
                Client.Tap("ViewTree/MiddleLayer/ExperienceView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
