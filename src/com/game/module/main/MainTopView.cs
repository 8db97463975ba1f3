/*
 * Shows a guild task panel with the current score, the next score threshold, the reward tier
 * reached and a countdown. The panel is visible only while GuildMode reports IsMTaskMatch and
 * MapParser reports a guild map. DataUpdated re-evaluates this on GuildMode's info code and on
 * MapMode code 40000, and refreshes just the score on GuildMode's score code. updateMTaskScore
 * picks the reward tier from gift list 1000007, setReward fills the four ItemContainers created in
 * Init, and Update redraws the countdown only when the remaining seconds change.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Guild;
using com.game.utils;

namespace com.game.module.main
{
    class MainTopView : BaseView<MainTopView>
    {
        private GameObject goMTask;

        private UILabel labelMTaskScore;
        private UILabel labelTime;
        private List<ItemContainer> listItems = new List<ItemContainer>();
        /// <summary>
        /// Last remaining time shown; Update compares against it so the label is rewritten only
        /// when the value changes.
        /// </summary>
        private int mTaskTime = 0;

        /// <summary>
        /// Loaded lazily on the first score update and released in Clear; the tier search reads
        /// entries as ascending by type, the score each tier needs.
        /// </summary>
        private List<com.game.data.SysGiftVo> mTaskGifts;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            goMTask = FindChild("guildMTask");
            labelMTaskScore = FindInChild<UILabel>("guildMTask/scoreInfo");
            labelTime = FindInChild<UILabel>("guildMTask/time");
            // Expects children named 0 to 3 under guildMTask/items; setReward indexes this list in
            // the same order.
            for (int i = 0; i < 4; i++)
            {
                var IC = FindChild("guildMTask/items/" + i).AddMissingComponent<ItemContainer>();
                IC.initContainer();
                listItems.Add(IC);
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GuildMode>.Instance)
            {
                if (code == Singleton<GuildMode>.Instance.UPDATE_MTASK_SCORE)
                {
                    updateMTaskScore();
                }
                else if (code == Singleton<GuildMode>.Instance.UPDATE_MTASK_INFO)
                {
                    ShowGoMTask();
                }
            }
            else if (sender == Singleton<MapMode>.Instance)
            {
                if (code == 40000)
                {
                    ShowGoMTask();
                }
            }
        }

        private void ShowGoMTask()
        {
            goMTask.SetActive(Singleton<GuildMode>.Instance.IsMTaskMatch && MapParser.Instance.IsGuildMap);
            updateMTaskScore();
        }

        protected override void HandleAfterOpenView()
        {
            ShowGoMTask();
        }

        private void updateMTaskScore()
        {
            // Skips work while the panel is hidden; ShowGoMTask calls this right after setting the
            // panel's visibility, so the label is filled when it is shown.
            if (labelMTaskScore.gameObject.activeInHierarchy)
            {
                if (mTaskGifts == null)
                {
                    mTaskGifts = BaseDataMgr.instance.GetGiftListByID(1000007);
                }
                var tasScore = Singleton<GuildMode>.Instance.MTaskScore;
                // Finds the tier whose type is at most the score while the next tier's type
                // exceeds it; the last tier matches on its own. With tiers 100, 300, 600 and a
                // score of 350, i=1 matches and the label shows 350 against 600; with 700 the last
                // tier matches. A score below the first tier updates nothing.
                for (int i = 0; i < mTaskGifts.Count; i++)
                {
                    var gift = mTaskGifts[i];
                    if (i + 1 == mTaskGifts.Count && gift.type <= tasScore)
                    {
                        labelMTaskScore.text = string.Format(LanguageManager.GetWord("MainTopView_100"), tasScore);
                        setReward(gift.goods);
                    }
                    else if (gift.type <= tasScore && mTaskGifts[i + 1].type > tasScore)
                    {
                        labelMTaskScore.text = string.Format(LanguageManager.GetWord("MainTopView_200"), tasScore, mTaskGifts[i + 1].type);
                        setReward(gift.goods);
                    }
                }
            }
        }

        private void setReward(uint[][][] goods)
        {
            if (listItems == null)
                return;
            for (int i = 0; i < listItems.Count; i++)
            {
                // Only the first goods group is used; slots beyond its length are hidden, and each
                // entry is read as id at index 0 and count at index 1.
                if (i >= goods[0].Length)
                {
                    listItems[i].SetActive(false);
                }
                else
                {
                    var reward = goods[0][i];
                    listItems[i].setGoods(reward[0], 0);
                    listItems[i].setItemCount(reward[1], true);
                    listItems[i].updateGoodsSprite();
                    listItems[i].SetActive(true);
                }
            }
        }

        public override void Update()
        {
            // Remaining seconds are the task end time minus the server timestamp; this is computed
            // every frame, but the label changes only when the value differs from mTaskTime.
            var time = Singleton<GuildMode>.Instance.MTaskTime - com.game.module.SystemData.ServerTime.Instance.Timestamp;
            if (labelTime.gameObject.activeInHierarchy && this.mTaskTime != time)
            {
                this.mTaskTime = time;
                this.labelTime.text = LanguageManager.GetWord("MainTopView_300") + TimeUtil.GetTimeMmss(time);
            }
        }

        public override void Clear()
        {
            // Resets the cached state so the next score update reloads the gift list and the
            // countdown is redrawn.
            listItems.Clear();
            this.mTaskTime = 0;
            if (this.mTaskGifts != null)
            {
                this.mTaskGifts.Clear();
                this.mTaskGifts = null;
            }
        }
    }
}
