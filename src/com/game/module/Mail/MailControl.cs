using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.Mail
{
    /// <summary>
    /// The mail replies of module 12 that the client uses: the unread counts and the
    /// announcements with their texts.
    /// </summary>
    public class MailControl : BaseControl<MailControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("3078", Fun_12_6);
            AppNet.main.addCMD("3081", Fun_12_9);
            AppNet.main.addCMD("3082", Fun_12_10);
        }

        private void Fun_12_6(INetData data)
        {
            MailNewMailInformMsg_12_6 msg = new MailNewMailInformMsg_12_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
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
            Singleton<MailMode>.Instance.UpdateNoticeContent(msg.id, msg.content);
        }
    }
}
