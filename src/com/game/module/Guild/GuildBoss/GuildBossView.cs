/*
 * Builds the boss cards from the SysGuildBossVo config list, copying a hidden template row and
 * filling one card per config entry. Opening the view asks the server for boss info and fills the
 * cards at once. When the reply arrives, GuildBossMode raises UPDATE_BOSS_INFO and OnBossUpdated
 * fills them again. That handler is hooked in RegisterUpdateHandler and unhooked in
 * CancelUpdateHandler.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Guild.GuildBoss
{
    /// <summary>
    /// The guild boss list: one GuildBossItem card per boss of the config, refreshed when the boss
    /// info (31_27) arrives. The cards' models are hidden while the enter screen covers the list.
    /// </summary>
    public class GuildBossView : BaseView<GuildBossView>
    {
        private readonly List<GuildBossItem> items = new List<GuildBossItem>();
        private GameObject grid;
        private GameObject template;

        public override string url
        {
            get { return "UI/Guild/GuildBossView.assetbundle"; }
        }

        protected override void Init()
        {
            grid = FindChild("list/grid");
            template = FindChild("list/grid/item");
            // The template stays hidden so only its copies show; each copy is activated when it is
            // made.
            template.SetActive(false);
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildBossMode>.Instance.dataUpdated += OnBossUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBossMode>.Instance.dataUpdated -= OnBossUpdated;
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<GuildBossControl>.Instance.RequestGuildBossInfo();
            UpdateItems();
        }

        protected override void HandleBeforeCloseView()
        {
            foreach (GuildBossItem item in items)
            {
                item.Destroy();
            }
        }

        private void OnBossUpdated(object sender, int code)
        {
            // Any other update code from GuildBossMode is ignored here.
            if (code == Singleton<GuildBossMode>.Instance.UPDATE_BOSS_INFO)
            {
                UpdateItems();
            }
        }

        private void UpdateItems()
        {
            List<SysGuildBossVo> bosses = BaseDataMgr.instance.GetDataListByType<SysGuildBossVo>();
            // Cards are only ever added. With 3 cards and 5 config rows, two copies are made and
            // all five cards are then refilled. Existing cards are reused on every refresh.
            while (items.Count < bosses.Count)
            {
                GameObject go = grid.AddChild(template);
                go.SetActive(true);
                GuildBossItem item = go.AddMissingComponent<GuildBossItem>();
                item.Init();
                items.Add(item);
            }
            for (int i = 0; i < bosses.Count; i++)
            {
                items[i].Set(bosses[i]);
            }
        }

        public void ShowModel(bool show)
        {
            foreach (GuildBossItem item in items)
            {
                // A card without a display or without a GoBase is passed over instead of stopping
                // the loop.
                if (item.display != null && item.display.GoBase != null)
                {
                    item.display.GoBase.SetActive(show);
                }
            }
        }
    }
}
