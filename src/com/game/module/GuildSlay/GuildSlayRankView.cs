/*
 * Tab view listing the guild damage ranking with paged loading. On open it shows the shared bottom
 * bar, resets the page and requests the first page. Each UPDATE_RANK redraws rows from the mode's
 * flashIndex onward, cloning rows when the list outgrows the pool. The "tb/z" child requests the
 * next page and is shown only while more pages exist.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    class GuildSlayRankView : BaseView<GuildSlayRankView>
    {
        GameObject none;
        UITable table;
        System.Collections.Generic.List<GuildSlayRankItem> items = new System.Collections.Generic.List<GuildSlayRankItem>();
        UIWidgetContainer AddMore;

        public override ViewLayer layerType
        {
            get {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            items.Clear();
            table = FindInChild<UITable>("tb");
            // One table child is left out of the pool, and the remaining rows must be named by
            // index.
            for (int i = 0; i < table.transform.childCount - 1; i++)
            {
                GuildSlayRankItem item = new GuildSlayRankItem();
                item.buildView(table.transform.Find(i.ToString()).gameObject);
                item.Hide();
                items.Add(item);
            }
            none = FindChild("none");
            none.SetActive(true);
            AddMore = FindInChild<UIWidgetContainer>("tb/z");
            // The button's visibility is not set here; the first UpdateRank decides it.
            AddMore.onClick = OnMore;
        }

        private void OnMore(GameObject go)
        {
            Singleton<GuildSlayControl>.Instance.GetRankList();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<GuildSlayView>.Instance.ShowBottom();            
            // Reset so the mode treats the coming reply as a first page and replaces the list.
            Singleton<GuildSlayMode>.Instance.Page = 0;
            Singleton<GuildSlayControl>.Instance.GetRankList();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == GuildSlayMode.UPDATE_RANK)
            {
                UpdateRank();
            }
        }

        void UpdateRank()
        {
            var rankList = Singleton<GuildSlayMode>.Instance.rankList;
            none.SetActive(rankList.Count <= 0);
            // Redraws from flashIndex: 0 after a first page, or the old list length after an
            // appended page.
            for (int i = Singleton<GuildSlayMode>.Instance.flashIndex; i < rankList.Count || i < items.Count; i++)
            {                
                if (i >= items.Count)
                {
                    GuildSlayRankItem item = new GuildSlayRankItem();
                    // New rows copy the last pooled row, so the pool must not be empty.
                    item.buildView(NGUITools.AddChild(table.gameObject, items[items.Count - 1].view));
                    items.Add(item);
                }
                if (i < rankList.Count)
                {
                    var info = rankList[i];
                    items[i].SetInfo(info);
                    items[i].Show();
                }
                else
                {
                    items[i].Hide();
                }
            }
            // The button stays visible while Page is below PageSum.
            AddMore.SetActive(Singleton<GuildSlayMode>.Instance.Page < Singleton<GuildSlayMode>.Instance.PageSum);
            table.Reposition();
        }
    }
}
