using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Mail
{
    /// <summary>
    /// The mail window's announcement page: the titles of the system announcements on the left,
    /// the text of the chosen one on the right (asked from the server the first time).
    /// </summary>
    public class MailView : BaseView<MailView>
    {
        private UIGrid grid;
        private GameObject itemTemplate;
        private UILabel labContent;
        private uint selectId;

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
            itemTemplate.SetActive(false);
            labContent = FindInChild<UILabel>("content");
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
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
                Select(selectId != 0 ? selectId : mode.notices[0].id);
            }
        }

        private void Select(uint id)
        {
            selectId = id;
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
            labContent.text = content ?? string.Empty;
        }
    }
}
