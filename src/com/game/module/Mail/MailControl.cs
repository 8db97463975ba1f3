/*
 * Reads the module 12 mail replies and applies them to MailMode, whose updates redraw the mail
 * window. Replies with a result code go through Failed first, which shows the error and lets the
 * handler stop. The announcement list and text replies have no code check and are passed on as
 * they come. Taking one attachment and taking all attachments of a sort both end in the same
 * AttachTaken call.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.Mail
{
    /// <summary>
    /// The mail replies of module 12: the mailbox (12.1), a deletion (12.3, 12.7), attachments
    /// taken (12.4, 12.8), the unread counts and the announcements with their texts. A refusal
    /// shows its error.
    /// </summary>
    public class MailControl : BaseControl<MailControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("3078", Fun_12_6);
            AppNet.main.addCMD("3081", Fun_12_9);
            AppNet.main.addCMD("3082", Fun_12_10);
            AppNet.main.addCMD("3073", Fun_12_1);
            AppNet.main.addCMD("3075", Fun_12_3);
            AppNet.main.addCMD("3076", Fun_12_4);
            AppNet.main.addCMD("3079", Fun_12_7);
            AppNet.main.addCMD("3080", Fun_12_8);
        }

        /// <summary>
        /// Shows the error and returns true for any nonzero code, so each handler can apply its
        /// reply only on success in a single line.
        /// </summary>
        private static bool Failed(ushort code)
        {
            if (code != 0)
            {
                ErrorCodeManager.ShowError(code);
            }
            return code != 0;
        }

        private void Fun_12_1(INetData data)
        {
            MailGetBoxListMsg_12_1 msg = new MailGetBoxListMsg_12_1();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code)) Singleton<MailMode>.Instance.UpdateMailList(msg.totalCount, msg.mailList);
        }

        private void Fun_12_3(INetData data)
        {
            MailDelMailMsg_12_3 msg = new MailDelMailMsg_12_3();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code)) Singleton<MailMode>.Instance.DeleteMails(msg.totalCount, msg.mailIds);
        }

        private void Fun_12_4(INetData data)
        {
            MailTakeAttachMsg_12_4 msg = new MailTakeAttachMsg_12_4();
            msg.read(data.GetMemoryStream());
            // The single mail id is wrapped in a list, so one taken attachment and all taken
            // attachments update the mode the same way.
            if (!Failed(msg.code)) Singleton<MailMode>.Instance.AttachTaken(new List<uint> { msg.mailId });
        }

        /// <summary>12.7 is the deletion of a sort's mails here (MailSendMsg_12_7 shares the code; no mail is sent).</summary>
        private void Fun_12_7(INetData data)
        {
            MailDelAllMsg_12_7 msg = new MailDelAllMsg_12_7();
            msg.read(data.GetMemoryStream());
            // The reply names only the sort, and the mode is handed just that sort.
            if (!Failed(msg.code)) Singleton<MailMode>.Instance.DeleteAll(msg.sort);
        }

        private void Fun_12_8(INetData data)
        {
            MailGetAllAttachMsg_12_8 msg = new MailGetAllAttachMsg_12_8();
            msg.read(data.GetMemoryStream());
            if (!Failed(msg.code)) Singleton<MailMode>.Instance.AttachTaken(msg.idlist);
        }

        private void Fun_12_6(INetData data)
        {
            MailNewMailInformMsg_12_6 msg = new MailNewMailInformMsg_12_6();
            msg.read(data.GetMemoryStream());
            // The new-mail notice is dropped on a nonzero code; otherwise the normal and guild
            // unread counts go to the mode.
            if (Failed(msg.code)) return;
            Singleton<MailMode>.Instance.UpdateNewMail(msg.normalCount, msg.guildCount);
        }

        private void Fun_12_9(INetData data)
        {
            MailNoticeInfoMsg_12_9 msg = new MailNoticeInfoMsg_12_9();
            msg.read(data.GetMemoryStream());
            Singleton<MailMode>.Instance.UpdateNotices(msg.list);
        }

        private void Fun_12_10(INetData data)
        {
            MailGetNoticeContentMsg_12_10 msg = new MailGetNoticeContentMsg_12_10();
            msg.read(data.GetMemoryStream());
            // The text is stored under the announcement id, which MailView uses to decide whether
            // it still has to ask for it.
            Singleton<MailMode>.Instance.UpdateNoticeContent(msg.id, msg.content);
        }
    }
}
