using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.Mail
{
    /// <summary>
    /// The unread mail counts and the system announcements (公告), filled by MailControl.
    /// dataUpdated codes: UPDATE_NEW_MAIL, UPDATE_NOTICE (the list), UPDATE_NOTICE_CONTENT.
    /// </summary>
    public class MailMode : BaseMode<MailMode>
    {
        public const int UPDATE_NEW_MAIL = 1;
        public const int UPDATE_NOTICE = 2;
        public const int UPDATE_NOTICE_CONTENT = 3;

        public byte normalCount;
        public byte guildCount;
        public List<PMailNotice> notices = new List<PMailNotice>();
        public Dictionary<uint, string> noticeContents = new Dictionary<uint, string>();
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

        public void UpdateNewMail(byte normal, byte guild)
        {
            normalCount = normal;
            guildCount = guild;
            ShowMainViewSmallIconTips = normal + guild > 0;
            DataUpdate(UPDATE_NEW_MAIL);
        }

        public void UpdateNotices(List<PMailNotice> list)
        {
            notices = list;
            DataUpdate(UPDATE_NOTICE);
        }

        public void UpdateNoticeContent(uint id, string content)
        {
            noticeContents[id] = content;
            DataUpdate(UPDATE_NOTICE_CONTENT);
        }
    }
}
