/*
 * Battle overlay for the soul-boss map that runs the revive countdown. TryOpen shows it only when
 * MapParser reports a soul-boss map. Revive starts an 11-count that Update ticks once per second,
 * and when the count reaches 0 the label hides and the player is revived through
 * RoleMode.ReLife(4).
 */
using com.game.module.battle;
using com.game.module.test;
using Com.Game.Module.Boss;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.SoulBoss
{
    /// <summary>
    /// boss战提示面板
    /// </summary>
    public class SoulBossTipsView : BaseView<SoulBossTipsView>, BattleViewNode
    {
        /// <summary>
        /// 复活
        /// </summary>
        private UILabel labRevive;
        /// <summary>
        /// 复活时间
        /// </summary>
        private float reviveTime = 0;
        /// <summary>
        /// 倒计时时间
        /// </summary>
        private int time = 0;

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        protected override void Init()
        {
            labRevive = FindInChild<UILabel>("revive");
        }


        /// <summary>
        /// 打开界面
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(labRevive, false);
            // Opening the view clears BossMode's over flag and any countdown left from before.
            Singleton<BossMode>.Instance.IsOver = false;
            reviveTime = 0;
            time = 0;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated +=  UpdateBossHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossMode>.Instance.dataUpdated -= UpdateBossHandler;
        }

        private void UpdateBossHandler(object sender, int code)
        {
        }

        /// <summary>
        /// Ticks only while a countdown runs; reviveTime spaces the ticks one second apart.
        /// </summary>
        public override void Update()
        {
            if (time > 0)
            {
                // The first tick comes at once, because reviveTime is already in the past when
                // Revive starts a new count.
                if (Time.time > reviveTime)
                {
                    reviveTime = Time.time + 1;
                    ShowReviveTime();
                }
            }
        }

        /// <summary>
        /// 显示复活时间
        /// </summary>
        private void ShowReviveTime()
        {
            // Starting from 11, the first tick shows 10, and ReLife runs on the tick that reaches
            // 0, about ten seconds later.
            time--;
            NGUITools.SetActive(labRevive, true);
            labRevive.text = time + LanguageManager.GetWord("BossTipsView_700");
            if (time == 0)
            {
                NGUITools.SetActive(labRevive, false);
                Singleton<RoleMode>.Instance.ReLife(4);
            }
        }

        /// <summary>
        /// 开启复活显示
        /// </summary>
        public void Revive()
        {
            // Once the boss fight is over, no countdown is started.
            if (Singleton<BossMode>.Instance.IsOver)
            {
                return;
            }
            time = 11;
        }

        /// <summary>
        /// Opens the view with the battle's top view on a soul-boss map and returns true; on any
        /// other map it closes the view and returns false.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsSoulBoss)
            {
                battle.OpenTopView();
                OpenView();
                return true;
            }
            CloseView();
            return false;
        }
    }
}
