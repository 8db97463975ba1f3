/*
 * Runs one guild slay fight on screen. The buttons send requests through GuildSlayControl, and the
 * answers come back through GuildSlayMode's dataUpdatedWithParam as a code plus a message object,
 * which this view casts and draws. The board is held by GuildSlaySkillLogic, which reports the
 * value of the current chain through OnLinkValue and hands the chain over when attack is pressed.
 * A start answer makes the view ask for the battle info. Every hit asks again for the battle info
 * and the boss's health, so labels and board are redrawn from server replies rather than changed
 * locally.
 */
using System.Collections.Generic;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace com.game.module.GuildSlay
{
    /// <summary>
    /// The fight tab of the guild slay window: the boss's health, the rounds left, and the board
    /// (GuildSlaySkillLogic) on which a chain of like tiles is linked and sent as an attack.
    /// </summary>
    class GuildSlayFightView : BaseView<GuildSlayFightView>
    {
        private UISlider sldHp;
        private UILabel labHp;
        private UILabel labRound;
        private UILabel labTimes;
        private UILabel labDamage;
        private UILabel labStar;
        private UILabel labValue;
        private UILabel labHurt;
        private Button btnStren;
        private GuildSlaySkillLogic logic;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            sldHp = FindInChild<UISlider>("boss/sld_hp");
            labHp = FindInChild<UILabel>("boss/sld_hp/value");
            labRound = FindInChild<UILabel>("round");
            labTimes = FindInChild<UILabel>("times");
            labDamage = FindInChild<UILabel>("damage");
            labStar = FindInChild<UILabel>("star");
            labValue = FindInChild<UILabel>("value");
            labHurt = FindInChild<UILabel>("hurt");
            // Start, buy and stren only send their requests; anything that changes on screen comes
            // later from the replies handled in DataUpdatedWithParam.
            FindInChild<Button>("btn_start").onClick = delegate { Singleton<GuildSlayControl>.Instance.StartBattle(); };
            FindInChild<Button>("btn_attack").onClick = AttackOnClick;
            FindInChild<Button>("btn_buy").onClick = delegate { Singleton<GuildSlayControl>.Instance.BuyRoundTimes(); };
            btnStren = FindInChild<Button>("btn_stren");
            btnStren.onClick = delegate { Singleton<GuildSlayControl>.Instance.Stren(); };
            // The board gets the three child objects it draws into and the callback that fills
            // labValue whenever the linked chain changes.
            logic = new GuildSlaySkillLogic(FindChild("skill"), FindChild("link"), FindChild("help"), OnLinkValue);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildSlayMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        protected override void HandleAfterOpenView()
        {
            // Only the round counts are drawn on opening; health, attack counts and the board wait
            // for their own replies.
            ShowRounds();
        }

        /// <summary>The damage the linked chain would do.</summary>
        private void OnLinkValue(uint value)
        {
            labValue.text = value.ToString();
        }

        private void AttackOnClick(GameObject go)
        {
            List<PCustomDataType.PKeyValue> link = logic.GetLink();
            // An empty chain sends nothing, so pressing attack with no tiles linked makes no
            // request.
            if (link.Count > 0)
            {
                Singleton<GuildSlayControl>.Instance.Attack(link);
            }
        }

        private void ShowRounds()
        {
            GuildSlayMode mode = Singleton<GuildSlayMode>.Instance;
            labRound.text = string.Format("{0}/{1}", mode.AvailRoundTimes, mode.BuyRoundTimes);
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case GuildSlayMode.UPDATE_HP:
                    GuildSlayBossHpMsg_98_4 hp = (GuildSlayBossHpMsg_98_4)param;
                    // The health is cast to float before dividing, because integer division would
                    // give 0 for any health below full; for example 2500 of 10000 gives 0.25.
                    sldHp.value = (float)hp.hp / hp.hpFull;
                    labHp.text = string.Format("{0}/{1}", hp.hp, hp.hpFull);
                    break;
                case GuildSlayMode.UPDATE_INFO:
                    ShowRounds();
                    break;
                case GuildSlayMode.UPDATE_BATTLEINFO:
                    GuildSlayBattleInfoMsg_98_6 info = (GuildSlayBattleInfoMsg_98_6)param;
                    labTimes.text = string.Format("{0}/{1}", info.attackTimes, info.maxAttackTimes);
                    labDamage.text = info.damage.ToString();
                    labStar.text = info.star.ToString();
                    // Once the stren has been used in this battle the button is greyed out, and it
                    // comes back only when a battle info reports it unused.
                    btnStren.isEnabled = !info.isStren;
                    // An empty map leaves the board as it was, so a reply without a map does not
                    // clear it, and DoHelp runs only after a fresh board is set.
                    if (info.map.Count > 0)
                    {
                        logic.SetData(info.map);
                        logic.DoHelp();
                    }
                    break;
                case GuildSlayMode.UPDATE_START:
                    Singleton<GuildSlayControl>.Instance.GetBattleInfo();
                    break;
                case GuildSlayMode.UPDATE_HURT:
                    labHurt.text = ((GuildSlayAttackMsg_98_7)param).hurt.ToString();
                    // After a hit the counts, damage, stars and board are asked for again, and the
                    // boss health too, since only the hurt value is read from this reply.
                    Singleton<GuildSlayControl>.Instance.GetBattleInfo();
                    Singleton<GuildSlayControl>.Instance.GetBossHp();
                    break;
            }
        }
    }
}
