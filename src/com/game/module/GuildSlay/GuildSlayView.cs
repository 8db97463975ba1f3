/*
 * Drives the guild slay main panel. Init wires three toggles that open or close the fight, rank
 * and reward sub-views, hands each sub-view singleton a child of this panel as its root, and binds
 * the bottom strip of labels and badge. Opening the panel requests battle and general info, fills
 * the guild name and lets Update poll boss HP at once and then every 60 seconds. The mode's
 * UPDATE_MYRANK event fills the bottom rank, damage and badge, and closing the panel closes all
 * three sub-views.
 */
using com.game.Public.Confirm;
using com.game.utils;
using com.game.data;
using com.game.vo;
using Proto;

namespace com.game.module.GuildSlay
{
    using com.game.Public.Message;
    using com.game.module.test;
    using UnityEngine;

    class GuildSlayView : test.BaseView<GuildSlayView>
    {
        /// <summary>
        /// Each of the three toggles has its own handler, which opens its sub-view when the toggle
        /// turns on and closes it when it turns off.
        /// </summary>
        private UIToggle ckb_fight;
        private UIToggle ckb_rank;
        private UIToggle ckb_reward;
        private Button btn_pr;
        /// <summary>
        /// Parent of the guild name, damage, rank, badge and personal-rank button, so ShowBottom
        /// hides or shows them together.
        /// </summary>
        private GameObject bottom;
        private UILabel guildName;
        private UILabel labAtt;
        private UILabel labRank;
        private GameObject badge;
        public GuildSlayView() { }

        public override string url { get { return "UI/GuildSlay/GuildSlayView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return true; } }
        public override int panelID { get { return 241; } }


        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) => { CloseView(); };
            ckb_fight = FindInChild<UIToggle>("function/ckb_fight");
            ckb_fight.onStateChange = OnFight;
            ckb_rank = FindInChild<UIToggle>("function/ckb_rank");
            ckb_rank.onStateChange = OnRank;
            ckb_reward = FindInChild<UIToggle>("function/ckb_reward");
            ckb_reward.onStateChange = OnReward;
            bottom = FindChild("bottom");
            guildName = FindInChild<UILabel>("bottom/guildName");
            labAtt = FindInChild<UILabel>("bottom/att");
            labRank = FindInChild<UILabel>("bottom/rank");
            btn_pr = FindInChild<Button>("bottom/btn_pr");
            btn_pr.onClick = OnPrClick;
            badge = FindChild("bottom/badge");
            // The sub-views do not find their own roots here; they receive children of this panel,
            // so these assignments must come before any of them is opened.
            Singleton<GuildSlayFightView>.Instance.gameObject = FindChild("fight");
            Singleton<GuildSlayRankView>.Instance.gameObject = FindChild("rank");
            Singleton<GuildSlayRewardView>.Instance.gameObject = FindChild("reward");
            // Selecting the fight tab comes after every binding above, so its state-change handler
            // finds the sub-view roots and bottom labels already assigned.
            ckb_fight.value = true;
        }

        private void OnPrClick(GameObject go)
        {
            Singleton<GuildSlayPersonalRankView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<GuildSlayControl>.Instance.GetBattleInfo();
            Singleton<GuildSlayControl>.Instance.GetInfo();
            guildName.text = MeVo.instance.guildName;
            nextUpdateTime = 0;
        }

        private float nextUpdateTime = 0;
        public override void Update()
        {
            // Boss HP is polled on real time, so a paused timescale does not stop it;
            // nextUpdateTime is 0 on each open, so the first poll runs on the first frame.
            if (Time.realtimeSinceStartup > this.nextUpdateTime)
            {
                // Schedules the next poll 60 real seconds ahead: a poll at 100.0 s sets the next
                // one to 160.0 s.
                this.nextUpdateTime = Time.realtimeSinceStartup + 60;
                Singleton<GuildSlayControl>.Instance.GetBossHp();
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribe and cancel mirror each other, so the mode keeps no reference to this
            // view's handler after cancel.
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam += this.DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam -= this.DataUpdatedWithParam;
        }


        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case GuildSlayMode.UPDATE_MYRANK:
                    // For this code the mode must pass a GuildSlayMyRankInfoMsg_98_3 as param,
                    // because the direct cast throws on any other type.
                    var info = (GuildSlayMyRankInfoMsg_98_3)param;
                    labRank.text = info.rank.ToString();
                    labAtt.text = info.damage.ToString();
                    Singleton<GuildSlayMode>.Instance.SetGuildBadge(badge, info.badge);
                    break;
            }
        }

        private void OnReward(bool state)
        {
            if (state)
            {
                // Every tab requests my-rank info when it is selected, so the bottom labels
                // refresh through UPDATE_MYRANK on each tab switch.
                Singleton<GuildSlayControl>.Instance.GetMyRankInfo();
                Singleton<GuildSlayRewardView>.Instance.OpenView();
            }
            else
            {
                Singleton<GuildSlayRewardView>.Instance.CloseView();
            }
        }

        private void OnRank(bool state)
        {
            if (state)
            {
                Singleton<GuildSlayControl>.Instance.GetMyRankInfo();
                Singleton<GuildSlayRankView>.Instance.OpenView();
            }
            else
            {
                Singleton<GuildSlayRankView>.Instance.CloseView();
            }
        }

        public void OnFight(bool state)
        {
            if (state)
            {
                Singleton<GuildSlayControl>.Instance.GetMyRankInfo();
                Singleton<GuildSlayFightView>.Instance.OpenView();
            }
            else
            {
                Singleton<GuildSlayFightView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Defaults to true, so a call with no argument shows the bottom strip.
        /// </summary>
        public void ShowBottom(bool isShow = true)
        {
            bottom.SetActive(isShow);
        }

        protected override void HandleBeforeCloseView()
        {
            // Closes every sub-view, not only the selected one, so none of them stays open once
            // the panel is gone.
            Singleton<GuildSlayFightView>.Instance.CloseView();
            Singleton<GuildSlayRankView>.Instance.CloseView();
            Singleton<GuildSlayRewardView>.Instance.CloseView();
        }
    }

}
