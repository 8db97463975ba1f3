/*
 * Shows the cross-server preliminary ranking page by page. Opening sends a request for page 1
 * straight from this view, and each later page is asked for by the more button. The reply is
 * stored by KingWarMode as CrossPrimaryRankInfo, and the view redraws when the mode reports
 * UPDATE_CODE_4. Rows are grid children cloned from a hidden template and reused by name.
 */
using System.IO;
using com.game;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
    /// <summary>
    /// The cross-server ranking of the preliminaries (65_4): the first page is asked on opening,
    /// the next by "more" while pages remain; rows as KingWarView's (rank, name, phase, score).
    /// </summary>
    class KingWarCrossRankView : BaseView<KingWarCrossRankView>
    {
        private UILabel txtMyRank;
        private UIGrid grid;
        private GameObject itemTemplate;
        private Button btnMore;

        public override string url
        {
            get { return "UI/KingWar/KingWarCrossRankView.assetbundle"; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            txtMyRank = FindInChild<UILabel>("myrank");
            grid = FindInChild<UIGrid>("rank/grid");
            itemTemplate = FindChild("rank/grid/item");
            itemTemplate.SetActive(false);
            btnMore = FindInChild<Button>("more");
            // Asks for the page after the one last received; the byte cast keeps only the low
            // byte, so page 255 plus one would be sent as 0.
            btnMore.onClick = go => Request((byte)(Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo.page + 1));
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Request(1);
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == KingWarMode.UPDATE_CODE_4)
            {
                Show();
            }
        }

        private void Request(byte page)
        {
            MemoryStream msdata = new MemoryStream();
            Module_65.write_65_4(msdata, page);
            AppNet.gameNet.send(msdata, 65, 4);
        }

        private void Show()
        {
            KingWarCrossQualifyRankMsg_65_4 info = Singleton<KingWarMode>.Instance.CrossPrimaryRankInfo;
            // A rank of 0 shows the text under language key PVPDuelRankView_100 instead of a
            // number.
            txtMyRank.text = info.myRank > 0 ? info.myRank.ToString() : LanguageManager.GetWord("PVPDuelRankView_100");
            for (int i = 0; i < info.list.Count; i++)
            {
                PCrossKwQualifyRank row = info.list[i];
                // Rows are found by a three-digit name, so row 7 is "007". They are cloned from
                // the template only when absent, so redraws reuse them and the names sort in
                // order.
                Transform child = grid.transform.Find(string.Format("{0:D3}", i));
                GameObject item = child != null ? child.gameObject : NGUITools.AddChild(grid.gameObject, itemTemplate);
                item.name = string.Format("{0:D3}", i);
                item.SetActive(true);
                NGUITools.FindInChild<UILabel>(item, "top").text = row.rank.ToString();
                NGUITools.FindInChild<UILabel>(item, "name").text = row.name;
                NGUITools.FindInChild<UILabel>(item, "txt1").text = Singleton<KingWarMode>.Instance.PhaseNameDic[row.phase];
                NGUITools.FindInChild<UILabel>(item, "txt2").text = row.score.ToString();
            }
            // The button shows while pages remain: page 2 of 3 keeps it, page 3 of 3 hides it.
            btnMore.SetActive(info.page < info.pageSum);
            grid.Reposition();
        }
    }
}
