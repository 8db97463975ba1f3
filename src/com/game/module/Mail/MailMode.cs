using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.Mail
{
    /// <summary>
    /// The unread mail counts, the mailbox and the system announcements (公告), filled by
    /// MailControl. dataUpdated codes: UPDATE_NEW_MAIL, UPDATE_NOTICE (the list),
    /// UPDATE_NOTICE_CONTENT, UPDATE_MAIL_LIST (the mailbox changed).
    /// </summary>
    public class MailMode : BaseMode<MailMode>
    {
        public const int UPDATE_NEW_MAIL = 1;
        public const int UPDATE_NOTICE = 2;
        public const int UPDATE_NOTICE_CONTENT = 3;
        public const int UPDATE_MAIL_LIST = 4;

        public byte normalCount;
        public byte guildCount;
        public List<PMailNotice> notices = new List<PMailNotice>();
        public Dictionary<uint, string> noticeContents = new Dictionary<uint, string>();
        public MailBoxListVo box = new MailBoxListVo();
        /// <summary>The announcements are opened by themselves once a session; cleared after.</summary>
        public bool IsFirst = true;
        /// <summary>Mail arrived since the mail window was last opened (the small icon on the main screen).</summary>
        public bool ShowMainViewSmallIconTips;

        /// <summary>Unread mail waits.</summary>
        public override bool ShowTips
        {
            get { return normalCount + guildCount > 0; }
            set { }
        }

        /// <summary>There are announcements to show when entering the world.</summary>
        public bool IsOpenFirstGongGao
        {
            get { return notices.Count > 0; }
        }

        /// <summary>Asks the server for the unread mail counts, so the tips start right.</summary>
        public void StartTips()
        {
            AppNet.gameNet.send(new MemoryStream(), 12, 6);
        }

        public void GetGongGaoInfo()
        {
            AppNet.gameNet.send(new MemoryStream(), 12, 9);
        }

        public void GetGongGaoContent(uint id)
        {
            MemoryStream msdata = new MemoryStream();
            Proto.proto_util.writeUInt(msdata, id);
            AppNet.gameNet.send(msdata, 12, 10);
        }

        /// <summary>Asks for the mailbox (12.1).</summary>
        public void GetMailList()
        {
            AppNet.gameNet.send(new MemoryStream(), 12, 1);
        }

        /// <summary>Deletes mails (12.3: the ids).</summary>
        public void DelMail(List<uint> ids)
        {
            MemoryStream msdata = new MemoryStream();
            Proto.proto_util.writeLoopUInt(msdata, ids);
            AppNet.gameNet.send(msdata, 12, 3);
        }

        /// <summary>Takes a mail's attachment (12.4: the mail id).</summary>
        public void TakeAttach(uint id)
        {
            MemoryStream msdata = new MemoryStream();
            Proto.proto_util.writeUInt(msdata, id);
            AppNet.gameNet.send(msdata, 12, 4);
        }

        /// <summary>Deletes every mail of a sort (12.7), or takes every attachment of a sort (12.8).</summary>
        public void DelAll(MailType sort)
        {
            SendSort(7, sort);
        }

        public void GetAllAttach(MailType sort)
        {
            SendSort(8, sort);
        }

        private static void SendSort(byte method, MailType sort)
        {
            MemoryStream msdata = new MemoryStream();
            Proto.proto_util.writeUByte(msdata, (byte)sort);
            AppNet.gameNet.send(msdata, 12, method);
        }

        public PMailBasicInfo FindMail(uint id)
        {
            return box.MailList.Find(m => m.id == id);
        }

        public void UpdateMailList(byte totalCount, List<PMailBasicInfo> mails)
        {
            box.TotalCount = totalCount;
            box.MailList = mails;
            box.ListMail.RemoveAll(m => !mails.Contains(m));
            box.ListGuild.RemoveAll(m => !mails.Contains(m));
            DataUpdate(UPDATE_MAIL_LIST);
        }

        public void DeleteMails(byte totalCount, List<uint> ids)
        {
            box.TotalCount = totalCount;
            box.MailList.RemoveAll(m => ids.Contains(m.id));
            box.ListMail.RemoveAll(m => ids.Contains(m.id));
            box.ListGuild.RemoveAll(m => ids.Contains(m.id));
            DataUpdate(UPDATE_MAIL_LIST);
        }

        public void DeleteAll(byte sort)
        {
            box.Clear(sort);
            DataUpdate(UPDATE_MAIL_LIST);
        }

        /// <summary>The attachments of these mails were taken.</summary>
        public void AttachTaken(List<uint> ids)
        {
            foreach (uint id in ids)
            {
                PMailBasicInfo mail = FindMail(id);
                if (mail != null) mail.attachStatus = (byte)MailConst.attachStatus.HasGetAttachment;
            }
            DataUpdate(UPDATE_MAIL_LIST);
        }

        public void UpdateNewMail(byte normal, byte guild)
        {
            normalCount = normal;
            guildCount = guild;
            ShowMainViewSmallIconTips = normal + guild > 0;
            DataUpdate(UPDATE_NEW_MAIL);
        }

        public void UpdateNotices(List<PMailNotice> mailNotices)
        {
            notices = mailNotices;
            DataUpdate(UPDATE_NOTICE);
        }

        public void UpdateNoticeContent(uint id, string content)
        {
            noticeContents[id] = content;
            DataUpdate(UPDATE_NOTICE_CONTENT);
        }
    }
}
