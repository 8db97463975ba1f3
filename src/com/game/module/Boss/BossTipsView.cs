/*
 * Drives the overlay during a world boss fight. On BossMode's UPDATE_TIPS it shows the player's
 * rank and damage plus the top three entries; it also counts down a revive and announces the end
 * of the fight. Revive and Over only set counters that Update polls each frame, so the countdown
 * and the opening of BossRewardView happen there. TryOpen shows the overlay only on map 40001 and
 * closes it otherwise.
 */
using System;
using UnityEngine;
using Proto;
using Com.Game.Module.Role;
using com.game;
using com.game.module.test;
using com.game.module.battle;

namespace Com.Game.Module.Boss
{
    public class BossTipsView : BaseView<BossTipsView>,BattleViewNode
    {

        private UILabel labMyTop;
        private UILabel labMyDamage;
        private UILabel labRevive;
        private UILabel labOver;

        private UILabel[] labTopList;
        private UILabel[] labDamageList;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            this.labRevive = this.FindInChild<UILabel>("revive");
            this.labMyTop = this.FindInChild<UILabel>("my/rank");
            this.labMyDamage = this.FindInChild<UILabel>("my/num");
            this.labOver = this.FindInChild<UILabel>("over");
            labMyTop.text = LanguageManager.GetWord("BossTipsView_100");
            labMyDamage.text = "0";

            // Exactly three slots are looked up, under list/1 to list/3, and each starts empty.
            labTopList = new UILabel[3];
            labDamageList = new UILabel[3];
            for (int i = 0; i < 3; i++)
            {
                labTopList[i] = this.FindInChild<UILabel>("list/" + (i + 1) + "/name");
                labTopList[i].text = null;
                labDamageList[i] = this.FindInChild<UILabel>("list/" + (i + 1) + "/num");
                labDamageList[i].text = null;
            }
        }

        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(this.labRevive,false);
            NGUITools.SetActive(this.labOver, false);
            // Each opening clears the finished flag and all three timers, so a countdown or a
            // pending quit from an earlier fight does not carry over.
            Singleton<BossMode>.Instance.IsOver = false;
            reviveTime = 0;
            time = 0;
            quitTime = 0;
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated += UpdateBossHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= UpdateBossHandler;
        }

        private void UpdateBossHandler(object sender, int code)
        {
            if (code == Singleton<BossMode>.Instance.UPDATE_TIPS)
            {
                this.labMyTop.text = Singleton<BossMode>.Instance.MyRank > 0 ? Singleton<BossMode>.Instance.MyRank.ToString() : LanguageManager.GetWord("BossTipsView_600");
                this.labMyDamage.text = Singleton<BossMode>.Instance.MyTotalDamge.ToString();
                for (int i = 0; i < 3; i++)
                {
                    // Slots beyond the length of the rank list are blanked, so a list of two
                    // entries leaves the third row empty.
                    if (i < Singleton<BossMode>.Instance.RankList.Count)
                    {
                        PCustomDataType.PDamageRankRole info = Singleton<BossMode>.Instance.RankList[i];
                        labTopList[i].text = info.name;
                        labDamageList[i].text = info.totalDamage.ToString();
                    }
                    else
                    {
                        labTopList[i].text = null;
                        labDamageList[i].text = null;
                    }
                }
            }
        }

        #region 判断复活时间 和 退出
        private float reviveTime;
        private float quitTime;
        private int time;
        public override void Update()
        {
            // reviveTime holds the moment of the next tick. It starts at 0, so the first tick runs
            // on the first frame after Revive and then once per second.
            if (time > 0 && Time.time > reviveTime)
            {
                reviveTime = Time.time + 1;
                ShowReviveTime();
            }

            // quitTime is reset before the reward view opens, so the view opens only once per Over
            // call.
            if (quitTime > 0 && Time.time > quitTime)
            {
                quitTime = 0;
                Singleton<BossRewardView>.Instance.OpenView(Singleton<BossMode>.Instance.rewardMsg);
            }
        }

        private void ShowReviveTime()
        {
            // Revive sets time to 11, so the label shows 10 down to 1, one step per second. When
            // time reaches 0 the label hides and ReLife(4) is called.
            time--;
            NGUITools.SetActive(this.labRevive, true);
            labRevive.text = time + LanguageManager.GetWord("BossTipsView_700");

            if (time == 0)
            {
                NGUITools.SetActive(this.labRevive, false);
                Singleton<RoleMode>.Instance.ReLife(4);
            }
        }
        #endregion

        #region Boss面板界面接口协议

        public void Revive()
        {
            // Once the fight is over, a revive request is ignored.
            if (Singleton<BossMode>.Instance.IsOver) return;
            time = 11;
        }

        public void Over(byte type)
        {
            Singleton<BossMode>.Instance.IsOver = true;
            switch (type)
            {
                case 1:
                    labOver.text = LanguageManager.GetWord("BossTipsView_800");
                    break;
                case 2:
                    labOver.text = LanguageManager.GetWord("BossTipsView_900");
                    break;
                case 3:
                    labOver.text = LanguageManager.GetWord("BossTipsView_1000");
                    break;
                // An unknown type returns before the label is shown or quitTime is set, but IsOver
                // has already been set to true.
                default:
                    return;
            }
            NGUITools.SetActive(this.labOver, true);
            // The label starts at triple size and tweens to normal size over 0.2 seconds; Update
            // opens the reward view 3 seconds later.
            labOver.transform.localScale = new Vector3(3, 3, 3);
            TweenScale.Begin(labOver.gameObject, 0.2f, Vector3.one);
            quitTime = Time.time + 3;
        }
        #endregion

        #region BattleViewNode实现

        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.MapId == 40001)
            {
                battle.OpenTopView();
                this.OpenView();
                return true;
            }
            else
            {
                this.CloseView();
                return false;
            }
        }
        #endregion
    }
}
