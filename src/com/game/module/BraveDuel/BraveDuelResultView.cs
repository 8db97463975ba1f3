/*
 * Shows the outcome of one brave-duel battle from the result message. A BattleResultAutoGoCity
 * component calls BraveDuelControl.FightEnd when its callback fires, ending the fight and closing
 * this view. BraveDuelMode opens the view with the message, which is stored before the base open
 * so HandleAfterOpenView can read it.
 */
using com.game.module.test;
using System;
using UnityEngine;

namespace com.game.module.BraveDuel
{
    class BraveDuelResultView : BaseView<BraveDuelResultView>
    {
        public override string url
        {
            get { return "UI/BraveDuel/BraveDuelResultView.assetbundle"; }
        }

        public override ViewType viewType
        {
            get { return ViewType.BattleView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
            // FightEnd also closes this view and the PVP fight view.
            autoGoCity.callBack = () =>{
                Singleton<BraveDuelControl>.Instance.FightEnd();
            };
            labJifen = FindInChild<UILabel>("jifen");
            labPhase = FindInChild<UILabel>("phase");
            labTitle = FindInChild<UILabel>("title");
            grid = FindInChild<UIGrid>("grid");
            rewardTemp = FindChild("grid/item");
            // The template stays hidden; only its clones are shown.
            rewardTemp.SetActive(false);
        }

        public void OpenView(Proto.BraveDuelBattleResultMsg_111_8 _data)
        {
            data = _data;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Results 1, 2 and 3 pick a localized title and colour: yellow, white, or orange (243,
            // 152, 0). Any other value leaves the title unchanged.
            switch (data.result)
            {
                case 1:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_100");
                    labTitle.color = Color.yellow;
                    break;
                case 2:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_200");
                    labTitle.color = Color.white;
                    break;
                case 3:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_300");
                    labTitle.color = new Color(243f / 255, 152f / 255, 0);
                    break;
                default:
                    break;
            }
            labJifen.text = data.win.ToString();
            // The jifen label shows data.win, and the phase label formats winScore and killScore
            // into a localized text.
            labPhase.text = string.Format(LanguageManager.GetWord("BraveDuelResultView_100"), data.winScore, data.killScore);
            // Each goods entry is an item id (key) and count (val), shown in its own clone of the
            // template under the grid.
            foreach (var item in data.goodsList)
            {
                var tempObj = NGUITools.AddChild(grid.gameObject, rewardTemp);
                tempObj.SetActive(true);
                ItemContainer container = tempObj.AddMissingComponent<ItemContainer>().initContainer();
                container.setGoods(item.key, 0, true);
                container.setItemCount(item.val, true);
                container.updateGoodsSprite();
            }
            grid.Reposition();
        }

        private UILabel labJifen;
        private UILabel labPhase;
        private UILabel labTitle;
        private UIGrid grid;
        private GameObject rewardTemp;
        private BattleResultAutoGoCity autoGoCity;
        private Proto.BraveDuelBattleResultMsg_111_8 data;
        private static Action art;
    }
}
