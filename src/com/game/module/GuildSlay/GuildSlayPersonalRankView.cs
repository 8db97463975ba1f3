/*
 * Popup listing the personal damage ranking page by page, with a separate row for the player's own
 * rank. On open it resets Personal_Page and requests the first personal page and the player's rank
 * info. Each UPDATE_PERSONALRANK redraws rows from Personal_FlashIndex onward, cloning rows as the
 * list grows. The "z" child acts as a load-more button that requests the next page and stays
 * visible while pages remain. UPDATE_MYRANK refreshes the player's own row.
 */
using Com.Game.Module.Guild;
using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    class GuildSlayPersonalRankView : BaseView<GuildSlayPersonalRankView>
    {
        GameObject none;
        UITable table;
        List<GuildSlayPersonalRankItem> items = new List<GuildSlayPersonalRankItem>();
        UIWidgetContainer AddMore;
        /// <summary>
        /// Separate from the pooled table rows; it is bound to the "myRank" child.
        /// </summary>
        GuildSlayPersonalRankItem myRank = new GuildSlayPersonalRankItem();

        public override string url
        {
            get {
                return "UI/GuildSlay/GuildSlayPersonalRankView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsFullUI
        {
            get {
                return false;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate {
                CloseView();
            };
            items.Clear();
            table = FindInChild<UITable>("container/tb");
            // Stops one short of childCount, so one table child is left out of the pool; the
            // pooled rows must be named "0", "1", "2"…
            for (int i = 0; i < table.transform.childCount - 1; i++)
            {
                GuildSlayPersonalRankItem item = new GuildSlayPersonalRankItem();
                item.buildView(table.transform.Find(i.ToString()).gameObject);
                item.Hide();
                items.Add(item);
            }
            none = FindChild("none");
            // The empty-list label stays visible until a rank page arrives.
            none.SetActive(true);
            AddMore = FindInChild<UIWidgetContainer>("container/tb/z");
            AddMore.onClick = OnMore;
            // Hidden until UpdateRank learns that further pages exist.
            AddMore.SetActive(false);

            myRank.buildView(FindChild("myRank"));
            myRank.Hide();
            SetMyRank();
        }

        void SetMyRank()
        {
            // With no MyRank the player's row stays hidden until an UPDATE_MYRANK arrives.
            if (Singleton<GuildSlayMode>.Instance.MyRank != null)
            {                
                myRank.SetInfo(Singleton<GuildSlayMode>.Instance.MyRank.personalRank, 
                    MeVo.instance.Name,
                    (GuildPosition)MeVo.instance.guildPosition,
                    Singleton<GuildSlayMode>.Instance.MyRank.personalDamage);
                myRank.Show();
            }
        }

        private void OnMore(GameObject go)
        {
            Singleton<GuildSlayControl>.Instance.GetPersonalRank();
        }

        protected override void HandleAfterOpenView()
        {            
            // Resetting the page before requesting pairs with the mode's rule that a reply with
            // page 1 or lower replaces the list.
            Singleton<GuildSlayMode>.Instance.Personal_Page = 0;
            Singleton<GuildSlayControl>.Instance.GetPersonalRank();
            Singleton<GuildSlayControl>.Instance.GetMyRankInfo();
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
            if (code == GuildSlayMode.UPDATE_PERSONALRANK)
            {
                UpdateRank();
            }
            else if (code == GuildSlayMode.UPDATE_MYRANK)
            {
                SetMyRank();
            }
        }

        void UpdateRank()
        {            
            var rankList = Singleton<GuildSlayMode>.Instance.PersonalRankList;
            none.SetActive(rankList.Count <= 0);
            // Starts at Personal_FlashIndex, so appending a page redraws only the new rows while
            // earlier rows keep their content.
            for (int i = Singleton<GuildSlayMode>.Instance.Personal_FlashIndex; i < rankList.Count || i < items.Count; i++)
            {
                if (i >= items.Count)
                {
                    GuildSlayPersonalRankItem item = new GuildSlayPersonalRankItem();
                    // Clones the last pooled row; this needs at least one pooled row.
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
            // Shows the load-more button while the current page is below the total. For example,
            // page 2 of 3 shows it and page 3 of 3 hides it.
            AddMore.SetActive(Singleton<GuildSlayMode>.Instance.Personal_Page < Singleton<GuildSlayMode>.Instance.Personal_PageSum);
            table.Reposition();
        }
    }
}
