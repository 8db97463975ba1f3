/*
 * Lists the guild slay rank rewards from the reward config and marks the row matching the player's
 * badge. Init pools the row views already under the table. UpdateRank fills one row per config
 * entry, clones extra rows when the config has more entries than the pool, and hides leftover
 * rows. It runs once when the view opens, using the badge cached in GuildSlayMode. It runs again
 * whenever the mode raises UPDATE_MYRANK with a fresh rank message.
 */
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    class GuildSlayRewardView : BaseView<GuildSlayRewardView>
    {
        UITable table;
        List<GuildSlayRewardItem> items = new List<GuildSlayRewardItem>();

        public override ViewLayer layerType
        {
            get {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            // Init can run again on a rebuilt view, so the pool is emptied before the existing
            // children are wrapped.
            items.Clear();
            table = FindInChild<UITable>("tb");
            for (int i = 0; i < table.transform.childCount; i++)
            {
                GuildSlayRewardItem item = new GuildSlayRewardItem();
                // Children must be named "0", "1", "2"… in order, because each one is looked up by
                // its index string.
                item.buildView(table.transform.Find(i.ToString()).gameObject);
                item.Hide();
                items.Add(item);
            }
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<GuildSlayView>.Instance.ShowBottom();
            // A missing MyRank leaves the badge at 0, which UpdateRank treats as "no badge".
            int myBadge = 0;
            if (Singleton<GuildSlayMode>.Instance.MyRank != null)
            {
                myBadge = Singleton<GuildSlayMode>.Instance.MyRank.badge;
            }
            UpdateRank(myBadge);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == GuildSlayMode.UPDATE_MYRANK)
            {
                var msg = (GuildSlayMyRankInfoMsg_98_3)param;
                UpdateRank(msg.badge);
            }
        }

        void UpdateRank(int myBadge)
        {
            var rankList = BaseDataMgr.instance.GetDataListByType<SysGuildSlayRankRewardVo>();
            // A badge of 0 highlights the last reward row. For example, with 10 config entries and
            // badge 0, myBadge becomes 10 and row index 9 is marked.
            if (myBadge == 0) myBadge = rankList.Count;
            // Runs to the larger of the two counts, so every config entry gets a row and every
            // surplus row is visited to hide it.
            for (int i = 0; i < rankList.Count || i < items.Count; i++)
            {
                if (i >= items.Count)
                {
                    GuildSlayRewardItem item = new GuildSlayRewardItem();
                    // New rows are cloned from the first pooled row, so the table must start with
                    // at least one child.
                    item.buildView(NGUITools.AddChild(table.gameObject, items[0].view));
                    items.Add(item);
                }
                if (i < rankList.Count)
                {
                    var info = rankList[i];
                    items[i].SetInfo(info);
                    items[i].Show();
                    // Badges are 1-based and rows 0-based: badge 3 marks row index 2, and every
                    // other row is unmarked.
                    items[i].IsMy = i == myBadge - 1;
                }
                else
                {
                    items[i].Hide();
                }
            }
            table.Reposition();
        }
    }
}
