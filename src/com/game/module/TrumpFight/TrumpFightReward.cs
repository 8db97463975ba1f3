/*
 * Shows the rank reward table for five sections, along with the local player's own section and
 * rank. Init caches the template row and five toggles named function/0 to function/4. Turning a
 * toggle on asks TrumpFightMode for that section's rank rows and rebuilds the grid by reusing,
 * cloning or hiding rows. The bottom labels come from TrumpFightMode's myInfo, mySection and
 * myRank, and are refreshed on open and whenever the model raises update code 1.
 */
using com.game.data;
using com.game.module.test;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.TrumpFight
{
    /**卡牌对战排名奖励*/
    class TrumpFightReward : BaseView<TrumpFightReward>
    {
        private List<UIToggle> toggles;
        /// <summary>
        /// Pool of row objects. Index 0 is the template itself, and later rows are clones kept for
        /// reuse across section changes.
        /// </summary>
        private List<GameObject> items;
        private GameObject template;
        private UIGrid grid;
        private UIScrollView scrollView;

        private UILabel section;
        private UILabel rank;

        public override string url
        {
            get { return "UI/TrumpFight/TrumpFightReward.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<TrumpFightMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<TrumpFightMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            TrumpFightMode model = Singleton<TrumpFightMode>.Instance;
            switch (code)
            {
                case 1:
                    // Code 1 refreshes the bottom section and rank labels; other codes are
                    // ignored.
                    updateMyAreaInfo();
                    break;
            }
        }

        private void updateMyAreaInfo()
        {
            TrumpFightMode model = Singleton<TrumpFightMode>.Instance;
            if (model.myInfo != null)
            {
                // A section or rank of 0 selects the fixed TrumpFightReward_100 or
                // TrumpFightReward_300 text. Otherwise the section is formatted into
                // TrumpFightReward_200 and the rank is shown as a plain number.
                section.text = model.mySection == 0 ? LanguageManager.GetWord("TrumpFightReward_100") : string.Format(LanguageManager.GetWord("TrumpFightReward_200"), model.mySection); //未上榜
                rank.text = model.myRank == 0 ? LanguageManager.GetWord("TrumpFightReward_300") : model.myRank + ""; //未上榜
            }
            else
            {
                // Both labels are cleared when there is no myInfo.
                section.text =
                rank.text = string.Empty;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = OnCloseClick;
            template = FindChild("reward/panel/grid/0");
            grid = FindInChild<UIGrid>("reward/panel/grid");
            scrollView = FindInChild<UIScrollView>("reward/panel");
            section = FindInChild<UILabel>("bottom/area");
            rank = FindInChild<UILabel>("bottom/rank");

            // Every Reposition of the grid also resets the scroll view's position, so a rebuilt
            // list is realigned.
            grid.onReposition = scrollView.ResetPosition;
            items = new List<GameObject>();
            items.Add(template);

            toggles = new List<UIToggle>();
            for (int i = 0; i < 5; i++)
            {
                UIToggle toggle = FindInChild<UIToggle>("function/" + i);
                toggles.Add(toggle);
                toggle.onStateChange = OnStateChange;
            }
        }

        private void OnStateChange(bool state)
        {
            if (state)
            {
                // UIToggle.current is the toggle raising the event, and its position in toggles (0
                // to 4) becomes section id 1 to 5. Only a toggle turning on rebuilds the list.
                int index = toggles.IndexOf(UIToggle.current);
                List<SysPetDuelRankVo> datas = Singleton<TrumpFightMode>.Instance.getRankDataBySection((uint)(index + 1));
                initItems(datas);
                grid.Reposition();
            }
        }

        private void initItems(List<SysPetDuelRankVo> rankRows)
        {
            for (int i = 0; i < rankRows.Count; i++)
            {
                GameObject item = null;
                // Existing rows are reactivated and reused. Rows beyond the pool are cloned from
                // the template under the same parent and named by their index.
                if (items.Count > i)
                {
                    item = items[i];
                    item.SetActive(true);
                }
                else
                {
                    item = NGUITools.AddChild(template.transform.parent.gameObject, template);
                    item.name = i + "";
                    items.Add(item);
                }

                SysPetDuelRankVo vo = rankRows[i];
                UISprite ic = NGUITools.FindInChild<UISprite>(item, "rank/Sprite");
                // The badge sprite number is 9 - rank_id, so rank_id 1 gives "pet_lvl8".
                ic.spriteName = "pet_lvl" + (9 - vo.rank_id);
                UILabel rankLabel = NGUITools.FindInChild<UILabel>(item, "rank");
                // rank[0] equal to 1 picks the TrumpFightReward_400 format and any other value
                // picks TrumpFightReward_500; rank[1] is the number formatted in.
                rankLabel.text = string.Format(vo.rank[0] == 1 ? LanguageManager.GetWord("TrumpFightReward_400") : LanguageManager.GetWord("TrumpFightReward_500"), vo.rank[1]);
                uint[][] rewards = vo.reward;
                // Each row has four reward slots. Each reward entry is a pair of item id and
                // count, and slots beyond rewards.Length are hidden.
                for (int j = 0; j < 4; j++)
                {
                    GameObject go = NGUITools.FindChild(item, "items/" + j);
                    if (rewards.Length > j)
                    {
                        ItemContainer ci = NGUITools.AddMissingComponent<ItemContainer>(go);
                        ci.initContainer();
                        go.SetActive(true);
                        ci.setGoods(rewards[j][0], 0, true);
                        ci.setItemCount(rewards[j][1]);
                        ci.updateGoodsSprite();
                    }
                    else
                    {
                        go.SetActive(false);
                    }
                }
                UISprite pz = NGUITools.FindInChild<UISprite>(item, null);
                // The row background alternates with rank_id parity: even gives liebiaodi2 and odd
                // gives liebiaodi1.
                pz.spriteName = vo.rank_id % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
            }

            // Rows left over from a longer section are hidden rather than destroyed, so they can
            // be reused.
            if (items.Count > rankRows.Count)
            {
                for (int i = rankRows.Count; i < items.Count; i++)
                {
                    items[i].SetActive(false);
                }
            }
        }

        private void OnCloseClick(GameObject go)
        {
            this.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            updateMyAreaInfo();
        }
    }
}
