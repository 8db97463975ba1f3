/*
 * Checks the mail window against the shipped server's mailbox and announcements. The mail tab
 * covers the list, reading a mail, taking an attachment and deleting, and the guild and notice
 * tabs follow. Both tests open the window from the main view's function grid and wait for rows
 * named by mail or notice id under a grid. In finally they close the view and stop the server,
 * whatever the asserts did.
 */
using com.game;
using com.game.module.Mail;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class MailTests
    {
        /// <summary>
        /// Prefix of the mail window's subtree; its grids hold rows named by id.
        /// </summary>
        private const string View = "ViewTree/MiddleLayer/MailView/";

        [Fact]
        public void TheMailboxListsTheMailsAndTakesAnAttachmentAndDeletesAMail()
        {
            // The shipped mailbox (12.1): mail 201 with 2 goods attached, mail 202, the guild's 203.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            // Taken before the try, so finally can close the view even when a tap fails.
            MailView view = Singleton<MailView>.Instance;
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_youjian");
                Client.TapShown(View + "tab/ckb_mail");
                // Waiting on 202 shows the list is built. 203 belongs to the guild, so Find
                // returns null for it on this tab.
                Client.Frames(() => EngineLoop.Find(View + "mail/grid/202")?.activeSelf == true);
                Assert.Equal("mail_201", EngineLoop.Find(View + "mail/grid/201/title").GetComponent<UILabel>().text);
                Assert.Null(EngineLoop.Find(View + "mail/grid/203"));
                // The first mail is read: its text and its 2 attachments.
                Assert.Equal("mail_201_text", EngineLoop.Find(View + "mail/detail/content").GetComponent<UILabel>().text);
                Assert.Equal("5", EngineLoop.Find(View + "mail/detail/items/1/num").GetComponent<UILabel>().text);
                Assert.False(EngineLoop.Find(View + "mail/detail/items/2").activeSelf);

                // Taking the attachment (12.4) marks it taken; deleting (12.3) removes the mail.
                Client.Tap(View + "mail/detail/btn_take");
                // The take button hides once the attachment is taken, and row 201's attach mark
                // hides with it.
                Client.Frames(() => !EngineLoop.Find(View + "mail/detail/btn_take").activeSelf);
                Assert.False(EngineLoop.Find(View + "mail/grid/201/attach").activeSelf);
                Client.Tap(View + "mail/detail/btn_del");
                // The deleted row is hidden rather than removed, and the detail moves on to mail
                // 202's text.
                Client.Frames(() => !EngineLoop.Find(View + "mail/grid/201").activeSelf);
                Assert.Equal("mail_202_text", EngineLoop.Find(View + "mail/detail/content").GetComponent<UILabel>().text);

                // The guild's tab lists the guild's mail.
                Client.Tap(View + "tab/ckb_guild");
                // On the guild tab, 203 is shown and 202 is hidden; both tabs fill the same
                // mail/grid.
                Assert.True(EngineLoop.Find(View + "mail/grid/203").activeSelf);
                Assert.False(EngineLoop.Find(View + "mail/grid/202").activeSelf);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheAnnouncementTabShowsTheNoticesAndFetchesTheChosenOnesText()
        {
            // Announcements 5 and 6 (12.9, asked on entering), the text of 5 (12.10).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            MailView view = Singleton<MailView>.Instance;
            try
            {
                MailMode mode = Singleton<MailMode>.Instance;
                // Announcements are asked for on entering, so the mode is awaited until it holds
                // more than one before the window opens.
                Client.Frames(() => mode.notices.Count > 1);

                Client.Tap("ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_youjian");
                Client.TapShown(View + "tab/ckb_notice");
                // The first notice's text shows in content once the tab opens. The ?. covers
                // content not yet built.
                Client.Frames(() => EngineLoop.Find(View + "content")?.GetComponent<UILabel>().text == "notice_5_text");
                Assert.Equal("notice_5", EngineLoop.Find(View + "list/grid/5/title").GetComponent<UILabel>().text);
                Assert.Equal("notice_6", EngineLoop.Find(View + "list/grid/6/title").GetComponent<UILabel>().text);
                Assert.Equal("notice_5_text", EngineLoop.Find(View + "content").GetComponent<UILabel>().text);
                // The notice tab hides the mail subtree.
                Assert.False(EngineLoop.Find(View + "mail").activeSelf);
            }
            finally
            {
                view.CloseView();
                Client.Stop(server);
            }
        }
    }
}
