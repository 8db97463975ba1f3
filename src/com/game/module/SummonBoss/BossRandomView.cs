/*
 * Shows the boss-guess rounds and handles bets through BossRandomMode. Opening asks the mode for
 * its first data. Each later reply comes as a code on dataUpdated and repaints the left list, the
 * right boss cards, or both. Rate buttons and the cost label use only the mode's guessNum and the
 * bet price table. Bets and reward claims are sent through the mode, and their replies return as
 * UPDATE_BET and UPDATE_REWARD. The templates found in Init are hidden and cloned for each row or
 * slot.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.SummonBoss
{
    /// <summary>
    /// The boss ambush (guess the boss) screen: on the left the day's rounds (BossLeftItem, the
    /// chosen one asks for its details), on the right the chosen round's bosses to bet on
    /// (BossRightItem, each slot holding a clone of the boss card), the bet multiplier, the cost,
    /// the bet button and the two reward buttons. Filled from BossRandomMode.
    /// </summary>
    public class BossRandomView : BaseView<BossRandomView>
    {
        private UIGrid leftGrid;
        private GameObject leftTemplate;
        /// <summary>
        /// Rows cloned from leftTemplate, kept across refreshes and reused by index.
        /// </summary>
        private List<GameObject> leftRows;
        private UIGrid rightGrid;
        private GameObject slotTemplate;
        private GameObject bossItemTemplate;
        private UILabel labMoney;

        public override string url
        {
            get { return "UI/SummonBoss/BossRandomView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 74; }
        }

        private BossRandomMode Mode
        {
            get { return Singleton<BossRandomMode>.Instance; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            leftGrid = FindInChild<UIGrid>("left/grid");
            leftTemplate = FindChild("left/grid/0");
            leftTemplate.SetActive(false);
            leftRows = new List<GameObject>();
            rightGrid = FindInChild<UIGrid>("right/grid");
            slotTemplate = FindChild("right/grid/0");
            slotTemplate.SetActive(false);
            bossItemTemplate = FindChild("right/bossItem");
            bossItemTemplate.SetActive(false);
            labMoney = FindInChild<UILabel>("right/money/num");
            // One rate button for each entry of Mode.nums, found by index. rate is copied into a
            // local inside the loop so each click keeps its own value.
            for (int i = 0; i < Mode.nums.Length; i++)
            {
                byte rate = Mode.nums[i];
                FindInChild<UIWidgetContainer>("right/rate/" + i).onClick = go =>
                {
                    Mode.guessNum = rate;
                    // Choosing a rate repaints the cost at once, with no server round trip.
                    SetMoney(Mode.guessNum, Mode.selectBossNum);
                };
            }
            FindInChild<Button>("right/btn_bet").onClick = go => Mode.RequestBet();
            FindInChild<Button>("right/btn_win").onClick = go => Mode.RequestReward((byte)RewardType.Win);
            FindInChild<Button>("right/btn_fail").onClick = go => Mode.RequestReward((byte)RewardType.Fail);
        }

        protected override void HandleAfterOpenView()
        {
            Mode.RequestOpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Mode.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Mode.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                case BossRandomMode.UPDATE_FIRSTREQUEST:
                case BossRandomMode.UPDATE_LEFTDATA:
                    ShowLeft();
                    break;
                case BossRandomMode.UPDATE_RIGHTBOSS:
                    ShowRight();
                    break;
                case BossRandomMode.UPDATE_BET:
                    ShowLeft();
                    ShowRight();
                    break;
                case BossRandomMode.UPDATE_REWARD:
                    // The reward popup is shown first and then the rounds are repainted; the right
                    // side stays as it was.
                    Mode.OpenCommonNewItemsAlertView(Mode.id, Mode.rewardType);
                    ShowLeft();
                    break;
            }
        }

        /// <summary>One row a round; rows are reused and the rest hidden.</summary>
        private void ShowLeft()
        {
            List<PRandomBoss> rounds = Mode.List_RandomBossInfo ?? new List<PRandomBoss>();
            // The loop runs to the larger of the two counts so that surplus rows get hidden. For
            // example, with 3 rows and 5 rounds, rows 3 and 4 are added; with 5 rows and 2 rounds,
            // rows 2 to 4 are hidden.
            for (int i = 0; i < Mathf.Max(rounds.Count, leftRows.Count); i++)
            {
                // A missing row can only be the next one at the end, since i grows by one and rows
                // are never removed.
                if (i == leftRows.Count)
                {
                    leftRows.Add(NGUITools.AddChild(leftGrid.gameObject, leftTemplate));
                    leftRows[i].name = "row" + i;
                }
                leftRows[i].SetActive(i < rounds.Count);
                if (i < rounds.Count)
                {
                    // A new BossLeftItem wraps its row on every refresh.
                    new BossLeftItem(leftRows[i], rounds[i]).InitItemData(true);
                }
            }
            leftGrid.Reposition();
        }

        /// <summary>The chosen round's bosses, each a boss card in its own slot.</summary>
        private void ShowRight()
        {
            RightInfo info = Mode.rightInfo;
            // Without both the right info and the chosen round, the old cards stay on screen.
            if (info == null || Mode.CureentRandomBossInfo == null)
            {
                return;
            }
            // Every child except the first (the hidden slot template) is removed. The parent is
            // cleared before Destroy, which Unity carries out later in the frame, so the loop
            // condition and Reposition no longer count the old slots.
            while (rightGrid.transform.childCount > 1)
            {
                Transform old = rightGrid.transform.GetChild(rightGrid.transform.childCount - 1);
                old.parent = null;
                Object.Destroy(old.gameObject);
            }
            // All slots are built before any BossRightItem, because each item receives the whole
            // slots array.
            GameObject[] slots = new GameObject[info.list_boss.Count];
            for (int i = 0; i < slots.Length; i++)
            {
                slots[i] = NGUITools.AddChild(rightGrid.gameObject, slotTemplate);
                slots[i].SetActive(true);
                GameObject card = NGUITools.AddChild(slots[i], bossItemTemplate);
                // The clone is renamed so the second loop can find it by this exact name.
                card.name = "bossItem(Clone)";
                card.SetActive(true);
            }
            for (int i = 0; i < slots.Length; i++)
            {
                new BossRightItem(slots[i].transform.Find("bossItem(Clone)").gameObject, slots, info.list_boss[i], Mode.CureentRandomBossInfo, info).InitItemData();
            }
            rightGrid.Reposition();
            SetMoney(Mode.guessNum, Mode.selectBossNum);
        }

        /// <summary>The cost of the bet: the price for betting on bossNum bosses times the multiplier.</summary>
        public void SetMoney(byte bitNum, byte bossNum)
        {
            RightInfo info = Mode.rightInfo;
            uint cost = 0;
            // bossNum picks from list_betMoney with a 1-based index, and 0 or a count beyond the
            // list gives cost 0. For example, with list_betMoney [10, 25, 40], bossNum 2 and
            // bitNum 3, the cost is 25 × 3 = 75.
            if (info != null && bossNum > 0 && bossNum <= info.list_betMoney.Count)
            {
                cost = (uint)info.list_betMoney[bossNum - 1] * bitNum;
            }
            labMoney.text = cost.ToString();
        }
    }
}
