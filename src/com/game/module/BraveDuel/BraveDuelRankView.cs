/*
 * Shows the brave-duel ranking per section. Opening the view requests the rank list, and the
 * mode's UPDATE_RANK notification fills the list; UPDATE_INFO refreshes the player's own section
 * and position at the bottom. Five toggles choose the section: the selected toggle's index plus
 * one filters rankList. Rows are pooled GameObjects, cloned from the first grid child and reused
 * on every refresh.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.BraveDuel
{
    class BraveDuelRankView:BaseView<BraveDuelRankView>
    {
        private System.Collections.Generic.List<UIToggle> toggles;
        private System.Collections.Generic.List<GameObject> items;
        private GameObject template;
        private UIGrid grid;
        private UIScrollView scrollView;
        private UILabel section;
        private UILabel rank;
        /// <summary>
        /// Zero-based index of the selected toggle; the section shown is curIndex + 1. It stays 0
        /// until a toggle turns on.
        /// </summary>
        private int curIndex;

        public override string url
        {
            get { return "UI/BraveDuel/BraveDuelRankView.assetbundle"; }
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
            // Subscribed here and removed in CancelUpdateHandler; the two must stay paired.
            Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        public void DataUpdatedWithParam (object sender, int code, object param)
        {
            if (code == BraveDuelMode.UPDATE_RANK)
            {
                UpdateItems();
            }
            else if (code == BraveDuelMode.UPDATE_INFO)
            {
                updateMyAreaInfo();
            }
        }

        private void updateMyAreaInfo()
        {
            var mode = Singleton<BraveDuelMode>.Instance;
            if(mode.braveDuelInfo != null)
            {
                // Section 0 shows a localized placeholder, any other section is formatted in.
                // winPos 0 likewise shows a placeholder instead of a position.
                section.text = mode.braveDuelInfo.section == 0 ? LanguageManager.GetWord("TrumpFightReward_100") : string.Format(LanguageManager.GetWord("TrumpFightReward_200"), mode.braveDuelInfo.section);
                rank.text = mode.braveDuelInfo.winPos == 0 ? LanguageManager.GetWord("TrumpFightReward_300") : mode.braveDuelInfo.winPos.ToString();
            }
            else
            {
                // With no info yet, both labels are cleared.
                section.text = rank.text = string.Empty;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = OnCloseClick;
            // The first grid row is the clone template and also pool entry 0.
            template = FindChild("reward/panel/grid/0");
            grid = FindInChild<UIGrid>("reward/panel/grid");
            scrollView = FindInChild<UIScrollView>("reward/panel");
            section = FindInChild<UILabel>("bottom/area");
            rank = FindInChild<UILabel>("bottom/rank");
            // Every grid reposition resets the scroll view to its start.
            grid.onReposition = scrollView.ResetPosition;

            items = new System.Collections.Generic.List<GameObject>();
            items.Add(template);

            toggles = new System.Collections.Generic.List<UIToggle>();
            for (int i = 0; i < 5; i++)
            {
                var toggle = FindInChild<UIToggle>("function/" + i);
                toggles.Add(toggle);
                toggle.onStateChange = OnStateChange;
                // Toggles are zero-based and sections one-based, so toggle 2 starts active for
                // section 3. braveDuelInfo must already be received when Init runs.
                if(i + 1 == Singleton<BraveDuelMode>.Instance.braveDuelInfo.section){
                    toggle.startsActive = true;
                }
            }
        }

        private void OnStateChange(bool state){
            if(state){
                // UIToggle.current is the toggle that fired, and its list position becomes the
                // section index. Only a toggle turning on triggers a refresh.
                curIndex = toggles.IndexOf(UIToggle.current);
                UpdateItems();
            }
        }
        
        private void UpdateItems()
        {
            // Example: with toggle 1 selected, only entries with section 2 are listed.
            var sectionRanks = Singleton<BraveDuelMode>.Instance.rankList.FindAll(e=>e.section == curIndex + 1);
            for (int i = 0; i < sectionRanks.Count; i++)
            {
                GameObject item = null;
                // Existing rows are reused; extra rows are cloned from the template and named by
                // their index.
                if(items.Count > i){
                    item = items[i];
                    item.SetActive(true);
                }
                else{
                    item = NGUITools.AddChild(template.transform.parent.gameObject, template);
                    item.name = i.ToString();
                    items.Add(item);
                }
                var vo = sectionRanks[i];
                var rankLabel = NGUITools.FindInChild<UILabel>(item, "rank");
                rankLabel.text = vo.rank.ToString();
                NGUITools.FindInChild<UILabel>(item, "name").text = vo.name;
                // The server is shown as "S" followed by its id.
                NGUITools.FindInChild<UILabel>(item, "sever").text = "S" + vo.servId;
                NGUITools.FindInChild<UILabel>(item, "win").text = vo.data.ToString();
                var voList = BaseDataMgr.instance.GetDataListByType<SysBraveDuelRankVo>();
                // The reward config row is matched by section and by rank_id equal to the entry's
                // rank. Each reward is a [goods id, count] pair, and at most four are shown.
                var rankVo = voList.Find(e => e.section == curIndex + 1 && e.rank_id == vo.rank);
                var rewards = rankVo.reward;
                for (int j = 0; j < 4; j++)
                {
                    var icon = NGUITools.FindChild(item, "items/" + j);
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
                // Backgrounds alternate by rank parity.
                sprite.spriteName = vo.rank % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
            }

            // Example: 3 entries with 5 pooled rows leaves rows 3 and 4 hidden.
            if(items.Count > sectionRanks.Count){
                for (int i = sectionRanks.Count; i < items.Count; i++)
                {
                    items[i].SetActive(false);
                }
            }

            // Repositioning also resets the scroll view through onReposition.
            grid.Reposition();
        }

        void OnCloseClick(GameObject obj)
        {
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            updateMyAreaInfo();
        }

        public override void OpenView()
        {
            // The rank request is sent before the base open; its reply raises UPDATE_RANK, which
            // fills the list.
            Singleton<BraveDuelControl>.Instance.GetRank();
            base.OpenView();
        }
    }
}
