/*
 * Shows a level-finished banner after a battle and, three seconds after opening, asks CopyMode to
 * quit the copy and closes itself; Update polls the deadline that HandleAfterOpenView sets.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.battle;
using Com.Game.Module.Copy;

namespace Assets.Scripts.com.game.module.StateLevel
{
    class StateLevelBattleView : BaseView<StateLevelBattleView>, BattleViewNode
    {
        /// <summary>
        /// Time.time at which the quit fires; 0 means no quit is pending.
        /// </summary>
        private float quitTime;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            base.Init();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            UILabel beatAllLabel = FindInChild<UILabel>("finished");
            NGUITools.SetActive(beatAllLabel, true);
            // Starts at triple size so the 0.2-second tween to Vector3.one shrinks the label into
            // place.
            beatAllLabel.transform.localScale = new Vector3(3f,3f,3f);
            TweenScale.Begin(beatAllLabel.gameObject, 0.2f, Vector3.one);
            this.quitTime = UnityEngine.Time.time + 3;
        }

        public void openFinishedView()
        {
            base.OpenView();

        }

        public override void Update()
        {
            if (quitTime > 0 && UnityEngine.Time.time > this.quitTime)
            {
                // Reset before quitting so the quit and close run once per opening.
                quitTime = 0;
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
                this.CloseView();
            }
        }

        public bool TryOpen(global::com.game.module.battle.BattleView battle)
        {
            return false;
        }
    }
}
