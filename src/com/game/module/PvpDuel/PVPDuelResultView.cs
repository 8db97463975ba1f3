/*
 * Shows the outcome of a PVP duel when the view opens. It reads the result message held by
 * PVPDuelMode, sets the title text and colour from the result code, and writes the score change
 * and the times count. It then adds one reward slot to the grid for dragon cards and one for each
 * item reward. The AutoGoCity child's callback ends the fight through PVPDuelControl.
 */
using Proto;
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.PvpDuel
{
    class PvPDuelResultView:BaseView<PvPDuelResultView>
    {
        public override string url
        {
            get
            {

                return "UI/PvpDuel/PVPDuelResultView.assetbundle";
            }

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

        private UILabel labJifen;
        private UILabel labTimes;
        private UILabel labTitle;
        private UIGrid grid;
        private GameObject rewardTemp;
        private BattleResultAutoGoCity autoGoCity;

        protected override void Init()
        {
            // When this callback fires is decided by BattleResultAutoGoCity; this view only
            // supplies the FightEnd call.
            autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
            autoGoCity.callBack = delegate { Singleton<PVPDuelControl>.Instance.FightEnd(); };

            labJifen = FindInChild<UILabel>("jifen");
            labTimes = FindInChild<UILabel>("times");
            labTitle = FindInChild<UILabel>("title");
            grid = FindInChild<UIGrid>("grid");
            rewardTemp = FindChild("grid/item");
            // The template stays hidden; each clone is activated on its own.
            rewardTemp.SetActive(false);
        }

        protected override void HandleAfterOpenView()
        {
            PvpDuelBattleResultMsg_36_9 result = Singleton<PVPDuelMode>.Instance.Result;
            // Codes 1 to 3 each set a title and colour. Any other code leaves the title as it was.
            switch (result.result)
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
                    labTitle.color = new Color(0.9529412f, 0.59607846f, 0);
                    break;
            }
            // scoreOperate 1 gives "+" and any other value gives "-". The streak part is appended
            // only when it is positive. Example: scoreOperate 1, score 20, streak 5 gives
            // "[279800]+20" followed by the localized streak text and "[279800]+5[-])".
            labJifen.text = "[279800]"+(result.scoreOperate == 1 ? "+" : "-") + result.score + (result.winningStreakScore > 0 ? string.Format(LanguageManager.GetWord("PvPDuelResultView_500")+"[279800]{0}[-])", "+" + result.winningStreakScore) : string.Empty);
            labTimes.text = result.times.ToString();

            // The dragon card slot is added before the item slots, so it comes first in the grid.
            if (result.dragonCard > 0)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, rewardTemp);
                go.SetActive(true);
                ItemContainer dragonCardItem = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                dragonCardItem.setGoods(900011);
                dragonCardItem.setItemCount(result.dragonCard);
                dragonCardItem.updateGoodsSprite();
            }

            foreach (PCustomDataType.PKeyValue item in result.itemReward)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, rewardTemp);
                go.SetActive(true);
                ItemContainer itemCon = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                itemCon.setGoods(item.key);
                itemCon.setItemCount(item.val);
                itemCon.updateGoodsSprite();
            }
            // Lays out the newly added children; without it the clones would all sit at the
            // template's spot.
            grid.Reposition();
        }
    }
}
