/*
 * Lists brave-duel rank rewards per section from the SysBraveDuelRankVo config, and shows the
 * player's own section and reward tier at the bottom. Init requests fresh info from the server,
 * and the mode's UPDATE_INFO notification refreshes the bottom labels. Five toggles choose which
 * section's config rows fill a pooled row list, cloned from the first grid row.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System;
using UnityEngine;

namespace com.game.module.BraveDuel
{
    class BraveDuelRewardView : BaseView<BraveDuelRewardView>
    {
        private System.Collections.Generic.List<UIToggle> toggles;
        private System.Collections.Generic.List<GameObject> items;
        private GameObject template;
        private UIGrid grid;
        private UIScrollView scrollView;
        private UILabel section;
        private UILabel rank;

        public override string url
        {
            get { return "UI/BraveDuel/BraveDuelRewardView.assetbundle"; }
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
            Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only info updates matter here; rank updates are ignored.
            if (code == BraveDuelMode.UPDATE_INFO)
            {
                updateMyAreaInfo();
            }
        }

        private void updateMyAreaInfo()
        {
            var mode = Singleton<BraveDuelMode>.Instance;
            if (mode.braveDuelInfo != null)
            {
                section.text = mode.braveDuelInfo.section == 0 ? LanguageManager.GetWord("TrumpFightReward_100") : string.Format(LanguageManager.GetWord("TrumpFightReward_200"), mode.braveDuelInfo.section);
                var voList = BaseDataMgr.instance.GetDataListByType<SysBraveDuelRankVo>();
                // rankId 0 shows a localized placeholder. Otherwise the config row for the
                // player's section and rankId is found, and its rank[1] is formatted into the
                // label.
                if(mode.braveDuelInfo.rankId == 0){
                    rank.text = LanguageManager.GetWord("BraveDuelRewardView_100");
                }
                else{
                    var rankVo = voList.Find(e => e.section == mode.braveDuelInfo.section && e.rank_id == mode.braveDuelInfo.rankId);
                    rank.text = string.Format(LanguageManager.GetWord("BraveDuelRewardView_200"), rankVo.rank[1]);
                }
            }
            else
            {
                section.text = rank.text = string.Empty;
            }
        }

        protected override void Init()
        {
            // The info request goes out first; its reply raises UPDATE_INFO. The toggle loop below
            // still reads the info already held, which must exist.
            Singleton<BraveDuelControl>.Instance.GetBraveDuelInfo();
            FindInChild<Button>("btn_close").onClick = OnCloseClick;
            template = FindChild("reward/panel/grid/0");
            grid = FindInChild<UIGrid>("reward/panel/grid");
            scrollView = FindInChild<UIScrollView>("reward/panel");
            section = FindInChild<UILabel>("bottom/area");
            rank = FindInChild<UILabel>("bottom/rank");
            grid.onReposition = scrollView.ResetPosition;

            items = new System.Collections.Generic.List<GameObject>();
            items.Add(template);

            toggles = new System.Collections.Generic.List<UIToggle>();
            for (int i = 0; i < 5; i++)
            {
                var toggle = FindInChild<UIToggle>("function/" + i);
                toggles.Add(toggle);
                toggle.onStateChange = OnStateChange;
                // Toggles are zero-based and sections one-based, so toggle 0 starts active for
                // section 1.
                if(i + 1 == Singleton<BraveDuelMode>.Instance.braveDuelInfo.section){
                    toggle.startsActive = true;
                }
            }
        }

        private void OnStateChange(bool state){
            if(state){
                var index = toggles.IndexOf(UIToggle.current);
                var voList = BaseDataMgr.instance.GetDataListByType<SysBraveDuelRankVo>();
                // Keeps the config rows for section index + 1 whose rank array starts with 2.
                // Example: toggle 0 keeps section 1 rows.
                voList = voList.FindAll(e=>e.section == index + 1 && e.rank[0] == 2);
                initItems(voList);

                // Repositioning after the fill also resets the scroll view.
                grid.Reposition();
            }
        }

        private void initItems(System.Collections.Generic.List<SysBraveDuelRankVo> rankVos)
        {
            for (int i = 0; i < rankVos.Count; i++)
            {
                GameObject item = null;
                // Existing pooled rows are reused; extra rows are cloned from the template and
                // named by index.
                if(items.Count > i){
                    item = items[i];
                    item.SetActive(true);
                }
                else{
                    item = NGUITools.AddChild(template.transform.parent.gameObject, template);
                    item.name = i.ToString();
                    items.Add(item);
                }
                var vo = rankVos[i];
                var rankLabel = NGUITools.FindInChild<UILabel>(item, "rank");
                // The row label formats rank[1] into a localized text.
                rankLabel.text = string.Format(LanguageManager.GetWord("BraveDuelRewardView_300"), vo.rank[1]);
                var rewards = vo.reward;
                for (int j = 0; j < 4; j++)
                {
                    var icon = NGUITools.FindChild(item, "items/" + j);
                    // Each reward is a [goods id, count] pair, and icon slots past the reward
                    // count are hidden.
                    if(rewards.Length > j)
                    {
                        // 物品
                        var container = NGUITools.AddMissingComponent<ItemContainer>(icon);
                        container.initContainer();
                        icon.SetActive(true);
                        container.setGoods(rewards[j][0], 0, true);
                        container.setItemCount(rewards[j][1], true);
                        container.updateGoodsSprite();
                    }
                    else
                    {
                        icon.SetActive(false);
                    }
                }
                var sprite = NGUITools.FindInChild<UISprite>(item);
                // Backgrounds alternate by rank_id parity.
                sprite.spriteName = vo.rank_id % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
            }

            // Pooled rows beyond the config count are hidden, for example rows 4 and up when 4
            // rows match.
            if(items.Count > rankVos.Count){
                for (int i = rankVos.Count; i < items.Count; i++)
                {
                    items[i].SetActive(false);
                }
            }
        }

        void OnCloseClick(GameObject obj)
        {
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // The base step runs first, then the labels are filled from the info currently held.
            base.HandleAfterOpenView();
            updateMyAreaInfo();
        }
    }
}
