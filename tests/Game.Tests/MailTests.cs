using com.game;
using com.game.module.Mail;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MailTests
    {
        [Fact]
        public void TheMailButtonShowsThePushedNoticeAndFetchesItsContent()
        {
            // Notice 5 pushed on entering the world; the count request that the main screen sends (12.6) finds 2 unread mails.
            GameServer.Server server = Client.Serve(Client.World + "reply 12.9 [ u32 5 str Welcome str \"\" ]\n" +
                "on 12.6\nreply 12.6 u16 0 u8 2 u8 0\non 12.10\nreply 12.10 u32 5 str \"Hello all\"\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => AppNet.main.connected);
                MailMode mode = Singleton<MailMode>.Instance;
                mode.StartTips();
                Client.Frames(() => mode.notices.Count > 0 && mode.normalCount == 2);
                Assert.True(mode.ShowTips);

                MailView view = Singleton<MailView>.Instance;
                EngineLoop.click(Singleton<MainFunctionView>.Instance.FindChild("function/nodes/grid/btn_youjian"));
                Client.Frames(() => mode.noticeContents.ContainsKey(5));
                Assert.True(view.IsOpened);
                Assert.Equal("Welcome", view.FindInChild<UILabel>("list/grid/5/title").text);
                Assert.Equal("Hello all", view.FindInChild<UILabel>("content").text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
