/*
 * Shows the guild help-treasure list as a grid of GuildTreasuresItem rows driven by
 * GuildTreasureMode. Show resets the mode's page to 0 and asks the control for page 1.
 * UPDATE_HELP_TREASURE redraws rows from the mode's flashIndex, cloning rows as the list grows,
 * and UPDATE_HELP_TREASURE_ONE patches a single row matched by id. The "z" child acts as a
 * load-more button while pages remain, and Update forwards to every row each frame.
 */
using com.game.module.test;

namespace com.game.module.GuildTreasures
{
    using System.Collections.Generic;
    using UnityEngine;
    using PCustomDataType;

    class GuildTreasureHelpView : BaseView<GuildTreasureHelpView>
    {
        UIGrid grid;
        private List<GuildTreasuresItem> items;
        UIWidgetContainer AddMore;
        private UIScrollView scrollView;

        public GuildTreasureHelpView()
        {
            
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            items = new List<GuildTreasuresItem>();
            grid = FindInChild<UIGrid>("grid");
            scrollView = gameObject.GetComponent<UIScrollView>();
            // Rows named "0" up to childCount - 2 are looked up; one child is left out of the
            // count, and "z" is bound separately as the load-more control. Row numbers passed to
            // each item start at 1.
            for (int i = 0; i < grid.transform.childCount - 1; i++)
            {
                var item = new GuildTreasuresItem(grid.transform.Find(i.ToString()).gameObject, i + 1, GuildTreasuresType.Help);
                items.Add(item);
            }
            AddMore = FindInChild<UIWidgetContainer>("grid/z");
            AddMore.onClick = OnMore;
        }

        private void OnMore(GameObject go)
        {
            Singleton<GuildTreasureControl>.Instance.GetHelpList();
        }

        public void Show(bool isShow)
        {
            gameObject.SetActive(isShow);
            if (isShow)
            {
                scrollView.ResetPosition();
                Singleton<GuildTreasureMode>.Instance.page = 0;
                Singleton<GuildTreasureControl>.Instance.GetHelpList();
            }
        }

        protected override void HandleAfterOpenView()
        {
            UpdateHelpList();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildTreasureMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GuildTreasureMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildTreasureMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GuildTreasureMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case GuildTreasureMode.UPDATE_HELP_TREASURE_ONE:
                    var one = (PHelpTreasure) param;
                    // Rows are matched by the id of the data they last received; an update whose
                    // id matches no row is ignored.
                    var item = items.Find(it => it.pHelpTreasureVo.id == one.id);
                    if (item != null)
                    {
                        item.SetData(one);
                    }
                    break;
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case GuildTreasureMode.UPDATE_HELP_TREASURE:
                    UpdateHelpList();
                    break;
            }
            
        }

        void UpdateHelpList()
        {
            var helpList = Singleton<GuildTreasureMode>.Instance.HelpList;
            if (helpList == null) return;
            // Starting at flashIndex leaves unchanged rows alone: after page 2 is appended to 10
            // entries, only rows 10 onward are set. The loop also runs past the list to hide extra
            // rows, so with 8 entries and 10 rows, rows 8 and 9 are hidden.
            for (int i = Singleton<GuildTreasureMode>.Instance.flashIndex; i < helpList.Count || i < items.Count; i++)
            {
                if (i >= items.Count) // 第一次创建
                {
                    // New rows clone row 0, so at least one prebuilt row must exist in the grid.
                    var item = new GuildTreasuresItem(NGUITools.AddChild(grid.gameObject, items[0].gameObject), i + 1, GuildTreasuresType.Help);
                    item.gameObject.name = i.ToString();
                    items.Add(item);
                }
                if (i < helpList.Count)
                {
                    var data = helpList[i];
                    items[i].SetData(data);   
                }else
                {
                    items[i].gameObject.SetActive(false);
                }   
            }
            // The load-more button stays visible while page < maxPage, for example on page 2 of 3.
            AddMore.SetActive(Singleton<GuildTreasureMode>.Instance.page < Singleton<GuildTreasureMode>.Instance.maxPage);
            grid.Reposition();
        }

        public override void Update()
        {
            if (items != null)
            {
                foreach (var item in items)
                {
                    item.Update();
                }
            }            
        }
    }
}
