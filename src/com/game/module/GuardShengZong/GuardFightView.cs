/*
 * Battle overlay for the guard dungeon that shows the guard boss's HP, the enemy count and the
 * wave count from GuardMode. BattleView calls TryOpen, which opens the view only on the guard map
 * and closes it elsewhere. After opening, the labels refresh whenever GuardMode raises
 * UPDATE_GUARD_HP_ENEMYNUM.
 */
using UnityEngine;
using com.game;
using com.game.module.battle;
using Com.Game.Module;
using Com.Game.Utils;
using com.game.module.test;
using Com.Game.Module.FiveRefine;

namespace Com.Game.Module.GuardShengZong
{
    public class GuardFightView : BaseView<GuardFightView>, BattleViewNode
    {
        private UILabel guardHp;
        private UILabel guardEnemy;
        private UILabel guardWave;


        #region 重载函数

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// 子类初始化内部UI控件或事件
        /// </summary>
        protected override void Init()
        {
            guardHp = FindInChild<UILabel>("hpInfo");
            guardEnemy = FindInChild<UILabel>("enemyNum");
            guardWave = FindInChild<UILabel>("waveNum");
        }

        /// <summary>
        /// 释放资源父方法
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        protected override void HandleAfterOpenView()
        {
            UpdateGuardInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated += UpdateGuardHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuardMode>.Instance.dataUpdated -= UpdateGuardHandle;
        }
        #endregion

        /// <summary>
        /// Other GuardMode update codes are ignored, so wave changes with a different code are
        /// shown only at the next refresh.
        /// </summary>
        private void UpdateGuardHandle(object sender, int type)
        {
            if (Singleton<GuardMode>.Instance.UPDATE_GUARD_HP_ENEMYNUM == type)
            {
                UpdateGuardInfo();
            }
        }

        /// <summary>
        /// Returns whether the overlay applies to the current map; on the guard map it also opens
        /// BattleView's top view first.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsGuardMap)
            {
                battle.OpenTopView();
                OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

        /// <summary>
        /// The HP and enemy labels are filled only while on the guard map with a known boss;
        /// otherwise the whole object is hidden. The wave label is still written even when the
        /// object is hidden.
        /// </summary>
        private void UpdateGuardInfo()
        {
            if (MapParser.Instance.IsGuardMap && Singleton<GuardMode>.Instance.guardBoss != null)
            {
                this.gameObject.SetActive(true);
                // Example output: the BattleView_100 word followed by "3500/5000" for a boss at
                // 3500 of 5000 HP.
                guardHp.text = LanguageManager.GetWord("BattleView_100") + Singleton<GuardMode>.Instance.guardBoss.CurHp + "/" + Singleton<GuardMode>.Instance.guardBoss.Hp;
                guardEnemy.text = LanguageManager.GetWord("BattleView_200") + Singleton<GuardMode>.Instance.enemyNum;
            }
            else
            {
                this.gameObject.SetActive(false);
            }
            guardWave.text = LanguageManager.GetWord("BattleView_300") + Singleton<GuardMode>.Instance.curWave + "/" + Singleton<GuardMode>.Instance.maxWave;
        }


    }
}
