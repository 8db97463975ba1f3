using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Feeds a treasure experience item: opened from the item (BY_GOODSID), it lists the player's
    /// treasures, and a tap on one uses one item on it. The first card is the guide's button.
    /// Internal like TrumpExpViewOpenType, which Show takes.
    /// </summary>
    class TrumpExpView : BaseView<TrumpExpView>
    {
        private readonly List<Button> items = new List<Button>();
        private GameObject grid;
        private GameObject template;
        private uint goodsId;

        public override string url
        {
            get { return "UI/Trump/TrumpExpView.assetbundle"; }
        }

        protected override void Init()
        {
            grid = FindChild("list/grid");
            template = FindChild("list/grid/item");
            template.SetActive(false);
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        public void Show(uint id, TrumpExpViewOpenType type)
        {
            if (type == TrumpExpViewOpenType.BY_GOODSID)
            {
                goodsId = id;
                OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            List<TrumpVo> trumps = Singleton<TrumpMode>.Instance.GetAllTrump();
            for (int i = 0; i < trumps.Count; i++)
            {
                if (i == items.Count)
                {
                    items.Add(grid.AddChild(template).AddMissingComponent<Button>());
                }
                uint trumpId = trumps[i].trumpId;
                items[i].gameObject.SetActive(true);
                items[i].onClick = go => Singleton<TrumpControl>.Instance.SendUseTrumpExpItem(0, trumpId, goodsId, 1);
            }
            for (int i = trumps.Count; i < items.Count; i++)
            {
                items[i].gameObject.SetActive(false);
            }
            guideButton = items.Count > 0 && trumps.Count > 0 ? items[0] : null;
        }
    }
}
