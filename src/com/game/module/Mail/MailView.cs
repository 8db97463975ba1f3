/*
 * Runs the mail window over MailMode's data. Opening decides the first page, asks for the mailbox
 * and draws the announcements. MailMode's dataUpdated codes then redraw the announcement list, the
 * shown text or the mail list as replies come in. The tabs only call ShowPage, which switches
 * between the announcement panel and the mail page and keeps curSort, the sort that the take-all
 * and delete-all buttons send. Rows in both lists are cloned from a hidden template once and then
 * found again by their id as object name, so a redraw reuses rows instead of adding new ones.
 * selectMailId and selectId keep the chosen mail and announcement across redraws.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Mail
{
    /// <summary>
    /// The mail window. Its tabs: the mails and the guild's mails (the mailbox, asked on opening:
    /// the list, the chosen mail with its attachments to take, deleting it, taking or deleting all
    /// of the tab), and the announcement page: the titles of the system announcements on the left,
    /// the text of the chosen one on the right (asked from the server the first time). The first
    /// opening of a session shows the announcements (once a session), the later ones the mails.
    /// </summary>
    public class MailView : BaseView<MailView>
    {
        private UIGrid grid;
        private GameObject itemTemplate;
        private UILabel labContent;
        private uint selectId;
        private GameObject mailPage;
        private UIGrid mailGrid;
        private GameObject mailTemplate;
        private GameObject mailNone;
        private GameObject detail;
        /// <summary>
        /// One container per slot, fixed at MailConst.ATTACHITEM_COUNT; a mail with more
        /// attachments shows only that many.
        /// </summary>
        private ItemContainer[] attachItems = new ItemContainer[MailConst.ATTACHITEM_COUNT];
        private Button btnTake;
        private UIToggle tabMail;
        private UIToggle tabNotice;
        private MailType curSort = MailType.mail;
        private uint selectMailId;
        private bool showNotice;

        public override string url
        {
            get { return "UI/Mail/MailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("list/grid");
            itemTemplate = FindChild("list/grid/item");
            // The templates are hidden so that only clones stand in the lists.
            itemTemplate.SetActive(false);
            labContent = FindInChild<UILabel>("content");
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };

            MailMode mode = Singleton<MailMode>.Instance;
            mailPage = FindChild("mail");
            mailGrid = FindInChild<UIGrid>("mail/grid");
            mailTemplate = FindChild("mail/grid/item");
            mailTemplate.SetActive(false);
            mailNone = FindChild("mail/none");
            detail = FindChild("mail/detail");
            for (int i = 0; i < attachItems.Length; i++)
            {
                // Each slot is found by its index as child name, from 0 up to the count less one,
                // and is given an ItemContainer if it has none.
                attachItems[i] = FindChild("mail/detail/items/" + i).AddMissingComponent<ItemContainer>().initContainer();
            }
            btnTake = FindInChild<Button>("mail/detail/btn_take");
            // These handlers read selectMailId and curSort when clicked, so they act on whatever
            // is chosen at that moment.
            btnTake.onClick = delegate { mode.TakeAttach(selectMailId); };
            FindInChild<Button>("mail/detail/btn_del").onClick = delegate { mode.DelMail(new List<uint> { selectMailId }); };
            FindInChild<Button>("mail/btn_take_all").onClick = delegate { mode.GetAllAttach(curSort); };
            FindInChild<Button>("mail/btn_del_all").onClick = delegate { mode.DelAll(curSort); };
            tabMail = FindInChild<UIToggle>("tab/ckb_mail");
            tabMail.onStateChange = state => { if (state) ShowPage(MailType.mail); };
            FindInChild<UIToggle>("tab/ckb_guild").onStateChange = state => { if (state) ShowPage(MailType.guild); };
            tabNotice = FindInChild<UIToggle>("tab/ckb_notice");
            tabNotice.onStateChange = state => { if (state) ShowPage(MailType.gongGao); };
        }

        public override void OpenView()
        {
            // Computed before the view opens. Clearing IsFirst means only the first opening of a
            // session can start on the announcements.
            showNotice = Singleton<MailMode>.Instance.IsFirst && Singleton<MailMode>.Instance.IsOpenFirstGongGao;
            Singleton<MailMode>.Instance.IsFirst = false;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MailMode>.Instance.dataUpdated += MailUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MailMode>.Instance.dataUpdated -= MailUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<MailMode>.Instance.ShowMainViewSmallIconTips = false;
            ShowNotices();
            // The mailbox is asked for on every opening, and its reply redraws the list through
            // MailUpdated.
            Singleton<MailMode>.Instance.GetMailList();
            UIToggle tab = showNotice ? tabNotice : tabMail;
            tab.value = true;
            // ShowPage is also called directly, so the page matches the chosen tab whether or not
            // setting the toggle raises its change.
            ShowPage(showNotice ? MailType.gongGao : MailType.mail);
        }

        /// <summary>The announcements, or the mailbox of a sort.</summary>
        private void ShowPage(MailType sort)
        {
            curSort = sort;
            // The announcement list and its text show only on the announcement page, and the mail
            // page only on the two mail tabs.
            grid.transform.parent.gameObject.SetActive(sort == MailType.gongGao);
            labContent.gameObject.SetActive(sort == MailType.gongGao);
            mailPage.SetActive(sort != MailType.gongGao);
            if (sort != MailType.gongGao) ShowMails();
        }

        /// <summary>One row a mail of the tab (its title, sender, and marks for unread and an attachment to take); the chosen one below.</summary>
        private void ShowMails()
        {
            MailBoxListVo box = Singleton<MailMode>.Instance.box;
            List<PMailBasicInfo> mails = curSort == MailType.mail ? box.ListMail : box.ListGuild;
            foreach (Transform row in mailGrid.transform)
            {
                // Every row is hidden first and only rows of mails still in the list are shown
                // again, so rows of deleted mails stay hidden rather than being destroyed.
                row.gameObject.SetActive(false);
            }
            foreach (PMailBasicInfo mail in mails)
            {
                Transform row = mailGrid.transform.Find(mail.id.ToString());
                GameObject go = row != null ? row.gameObject : NGUITools.AddChild(mailGrid.gameObject, mailTemplate);
                go.name = mail.id.ToString();
                go.SetActive(true);
                NGUITools.FindInChild<UILabel>(go, "title").text = mail.title;
                NGUITools.FindInChild<UILabel>(go, "sender").text = mail.sender;
                NGUITools.FindChild(go, "unread").SetActive(mail.readStatus == (byte)MailConst.readStatus.UnRead);
                NGUITools.FindChild(go, "attach").SetActive(mail.attachStatus == (byte)MailConst.attachStatus.HasAttachment);
                uint id = mail.id;
                // The id is copied into a local so that each row's click carries its own mail id.
                go.AddMissingComponent<Button>().onClick = delegate { SelectMail(id); };
            }
            mailGrid.Reposition();
            mailNone.SetActive(mails.Count == 0);
            // A selection that has left the list falls back to the first mail, or to 0 when the
            // tab has none; for example, deleting mail 7 from [5, 7, 9] chooses 5.
            if (!mails.Exists(m => m.id == selectMailId))
            {
                selectMailId = mails.Count > 0 ? mails[0].id : 0;
            }
            SelectMail(selectMailId);
        }

        /// <summary>Reads a mail: its text and attachments show, and it is read.</summary>
        private void SelectMail(uint id)
        {
            selectMailId = id;
            PMailBasicInfo mail = Singleton<MailMode>.Instance.FindMail(id);
            detail.SetActive(mail != null);
            if (mail == null) return;
            // Choosing a mail marks it read on the client and hides the unread mark on its row at
            // once.
            mail.readStatus = (byte)MailConst.readStatus.AleadyRead;
            NGUITools.FindChild(mailGrid.gameObject, id + "/unread").SetActive(false);
            NGUITools.FindInChild<UILabel>(detail, "title").text = mail.title;
            NGUITools.FindInChild<UILabel>(detail, "sender").text = mail.sender;
            NGUITools.FindInChild<UILabel>(detail, "content").text = mail.content;
            for (int i = 0; i < attachItems.Length; i++)
            {
                attachItems[i].gameObject.SetActive(i < mail.attach.Count);
                if (i >= mail.attach.Count) continue;
                attachItems[i].setGoods(mail.attach[i].key, 0, true);
                attachItems[i].setItemCount(mail.attach[i].val, true);
                attachItems[i].updateGoodsSprite();
            }
            // The take button shows only while the mail still has an attachment to take.
            btnTake.SetActive(mail.attachStatus == (byte)MailConst.attachStatus.HasAttachment);
        }

        private void MailUpdated(object sender, int code)
        {
            if (code == MailMode.UPDATE_NOTICE)
            {
                ShowNotices();
            }
            else if (code == MailMode.UPDATE_NOTICE_CONTENT)
            {
                ShowContent();
            }
            else if (code == MailMode.UPDATE_MAIL_LIST && curSort != MailType.gongGao)
            {
                // The mail list is redrawn only on a mail tab; while the announcement page is
                // open, it is drawn when a mail tab is chosen again.
                ShowMails();
            }
        }

        /// <summary>One row a notice, the first one chosen.</summary>
        private void ShowNotices()
        {
            MailMode mode = Singleton<MailMode>.Instance;
            for (int i = 0; i < mode.notices.Count; i++)
            {
                PMailNotice notice = mode.notices[i];
                Transform row = grid.transform.Find(notice.id.ToString());
                GameObject go = row != null ? row.gameObject : NGUITools.AddChild(grid.gameObject, itemTemplate);
                go.name = notice.id.ToString();
                go.SetActive(true);
                NGUITools.FindInChild<UILabel>(go, "title").text = notice.title;
                uint id = notice.id;
                go.AddMissingComponent<Button>().onClick = delegate { Select(id); };
            }
            grid.Reposition();
            if (mode.notices.Count > 0)
            {
                // Keeps the chosen announcement across refreshes and picks the first one only
                // while none has been chosen.
                Select(selectId != 0 ? selectId : mode.notices[0].id);
            }
        }

        private void Select(uint id)
        {
            selectId = id;
            // Each id's text is asked for only once. Until it arrives ShowContent shows an empty
            // label, and the UPDATE_NOTICE_CONTENT update then redraws it.
            if (!Singleton<MailMode>.Instance.noticeContents.ContainsKey(id))
            {
                Singleton<MailMode>.Instance.GetGongGaoContent(id);
            }
            ShowContent();
        }

        private void ShowContent()
        {
            string content;
            Singleton<MailMode>.Instance.noticeContents.TryGetValue(selectId, out content);
            // An id without stored text leaves content null, which is shown as empty.
            labContent.text = content ?? string.Empty;
        }
    }
}
