/*
 * Shows the result of one qualifying battle. The caller passes the result message to
 * OpenView(_data), which stores it before opening so HandleAfterOpenView can read it. The panel
 * sets the title from the result code, shows the score change and the win/total count, and adds
 * one cloned icon per item reward. The attached auto-go-city component's callback ends the fight
 * through KingWarControl.
 */
using com.game.manager;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
    internal class KingWarResultView : BaseView<KingWarResultView>
    {
        public override string url
        {
            get { return "UI/KingWar/KingWarResultView.assetbundle"; }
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

        private UILabel labJifen;//积分
        private UILabel labPhase;//胜率
        private UILabel labTitle;
        private UIGrid grid;
        private GameObject rewardTemp;

        protected override void Init()
        {
            // AddMissingComponent reuses a BattleResultAutoGoCity already on the object instead of
            // adding a second one.
            autoGoCity = NGUITools.AddMissingComponent<BattleResultAutoGoCity>(FindChild("AutoGoCity"));
            autoGoCity.callBack = () =>
            {
                Singleton<KingWarControl>.Instance.FightEnd();
            };

            labJifen = FindInChild<UILabel>("jifen");
            labPhase = FindInChild<UILabel>("phase");
            labTitle = FindInChild<UILabel>("title");
            grid = FindInChild<UIGrid>("grid");
            rewardTemp = FindChild("grid/item");
            // The reward row is kept hidden as a template; only its clones are shown.
            rewardTemp.SetActive(false);
        }

        private static System.Action bnf;
        private KingWarQualifyBattleResultMsg_65_10 data;
        private BattleResultAutoGoCity autoGoCity;
        /// <summary>
        /// Use this overload rather than the plain OpenView, because the open handler reads data
        /// and would fail if it were still null.
        /// </summary>
        public void OpenView(KingWarQualifyBattleResultMsg_65_10 _data)
        {
            data = _data;
            OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            // Result 1 is a win, 2 a loss and 3 a draw. Any other value leaves the title text and
            // colour unchanged.
            switch (data.result)
            {
                case 1:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_100");//胜利
                    labTitle.color = Color.yellow;
                    break;
                case 2:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_200");//失败
                    labTitle.color = Color.white;
                    break;
                case 3:
                    labTitle.text = LanguageManager.GetWord("PvPDuelResultView_300");//平局
                    labTitle.color = new Color(0.9529412f, 0.59607846f, 0f);
                    break;
                default:
                    break;
			}

            // The bracketed hex prefix is an NGUI colour tag. isScoreInc picks the sign, so a
            // score of 15 with isScoreInc false shows as -15.
            labJifen.text = "[279800]" + (data.isScoreInc ? "+" : "-") + data.score;
            // Shown as wins over total battles, for example 3/5.
            labPhase.text = string.Format("{0}/{1}", data.win, data.times);

            // Each reward clones the template: key is the goods id and val the count. Reposition
            // then lays out the grid after all clones are added.
            foreach (var item in data.itemReward)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, rewardTemp);
                go.SetActive(true);
                ItemContainer rewardIcon = NGUITools.AddMissingComponent<ItemContainer>(go).initContainer();
                rewardIcon.setGoods(item.key);
                rewardIcon.setItemCount(item.val);
                rewardIcon.updateGoodsSprite();
            }
            grid.Reposition();
        }
    }
}
