/*
 * Shows the end-of-duel panel in one of two forms: a full result message with the score change, a
 * count and reward items, or a title plus free text. Each OpenView overload stores its inputs in
 * fields and then opens the base view. HandleAfterOpenView reads result to set the title. It takes
 * the reward branch whenever temp is set and the text branch otherwise. The AutoGoCity child ends
 * the fight through JobDuelControl.FightEnd when it fires its callback.
 */
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;

namespace com.game.module.JobDuel
{
    using Proto;
using UnityEngine;

    internal class JobDuelResultView : BaseView<JobDuelResultView>
    {
        private UILabel labJifen;
        private UILabel labTimes;
        private UILabel labTitle;
        private UILabel labDesc;
        private UIGrid grid;
        private GameObject rewardTemp;
        private BattleResultAutoGoCity autoGoCity;
        private JobDuelBattleResultMsg_102_7 temp;
        private byte result;
        private string showString;

        protected override void Init()
        {
            this.autoGoCity = FindChild("AutoGoCity").AddMissingComponent<BattleResultAutoGoCity>();
            // Leaving the result panel through this component is what tells JobDuelControl the
            // fight is over.
            this.autoGoCity.callBack = delegate
            {
                Singleton<JobDuelControl>.Instance.FightEnd();
            };
            this.labJifen = FindInChild<UILabel>("jifen");
            this.labTimes = FindInChild<UILabel>("times");
            this.labTitle = FindInChild<UILabel>("title");
            this.grid = FindInChild<UIGrid>("grid");
            this.rewardTemp = FindChild("grid/item");
            // The grid item is only a template: it stays hidden and each reward gets its own
            // clone.
            this.rewardTemp.SetActive(false);
            this.labDesc = FindInChild<UILabel>("desc");
        }

        protected override void HandleAfterOpenView()
        {
            // Result codes 1, 2 and 3 each pick a title text and colour; any other value leaves
            // the title as it was loaded.
            switch (this.result)
            {
                case 1:
                    this.labTitle.text = LanguageManager.GetWord("PvPDuelResultView_100");
                    this.labTitle.color = UnityEngine.Color.yellow;
                    break;
                case 2:
                    this.labTitle.text = LanguageManager.GetWord("PvPDuelResultView_200");
                    this.labTitle.color =UnityEngine.Color.white;
                    break;
                case 3:
                    this.labTitle.text = LanguageManager.GetWord("PvPDuelResultView_300");
                    this.labTitle.color = new UnityEngine.Color(0.9529412f, 0.59607846f, 0f);
                    break;
            }
            // The message form takes priority, so the text branch runs only when no message is
            // stored.
            if (this.temp != null)
            {
                // A scoreOperate of 1 gives a plus sign and anything else a minus, so score 15
                // with scoreOperate 2 shows -15 after the markup prefix.
                this.labJifen.text = "[279800]" + ((this.temp.scoreOperate == 1) ? "+" : "-") + this.temp.score;
                this.labTimes.text = this.temp.times.ToString();
                foreach (PCustomDataType.PKeyValue reward in this.temp.itemReward)
                {
                    // Clones the hidden template under the grid and activates it, then fills in
                    // the item id and count from the key/value pair.
                    GameObject rewardCell = NGUITools.AddChild(this.grid.gameObject, this.rewardTemp);
                    rewardCell.SetActive(true);
                    ItemContainer itemContainer = rewardCell.AddMissingComponent<ItemContainer>().initContainer();
                    itemContainer.setGoods(reward.key, 0u, true);
                    itemContainer.setItemCount(reward.val, true, false);
                    itemContainer.updateGoodsSprite();
                }
                // Reposition lays out the newly added cells. The description label is hidden
                // because the reward layout takes its place.
                this.grid.Reposition();
                NGUITools.SetActive(this.labDesc, false);
            }
            else if (this.showString != null)
            {
                this.labDesc.text = this.showString;
                // In the text form the reward grid and score fields are hidden, leaving only the
                // title and description.
                this.grid.SetActive(false);
                NGUITools.SetActive(this.labJifen, false);
                NGUITools.SetActive(this.labTimes, false);
            }
        }

        public void OpenView(JobDuelBattleResultMsg_102_7 msg)
        {
            // The result code and message are stored before opening because HandleAfterOpenView
            // reads them.
            this.result = msg.result;
            this.temp = msg;
            base.OpenView();
            // Shown after the panel opens, as an extra notice, only when the message carries
            // reason 1.
            if (msg.reason == 1)
            {
                MessageManager.Show(LanguageManager.GetWord("JobDuelResultView_100"), MessageManager.ShowType.NORMAL);
            }
        }

        public void OpenView(byte result, string show)
        {
            this.result = result;
            this.showString = show;
            // Cleared so HandleAfterOpenView takes the text branch even if an earlier message was
            // stored.
            this.temp = null;
            base.OpenView();
        }

        public override string url
        {
            get
            {
                return "UI/JobDuel/JobDuelResultView.assetbundle";
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.BattleView;
            }

        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
    }
}
