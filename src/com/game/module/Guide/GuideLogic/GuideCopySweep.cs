/*
 * Runs a three-mark guide with up-pointing arrows: the level-up panel's guideBtn, the copy point
 * view's GuideThreeStarBtn, then the copy detail view's btn_fast_fight1. Handover runs through
 * CopyPointView.updateCallback and CopyDetailView.AfterOpenGuideDelegate, and OnEnd only closes
 * GuideView.
 */
using Com.Game.Module.Copy;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideCopySweep : GuideBase
    {
        public GuideCopySweep() : base()
        {
        }

        public override void BeginGuide()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.Task.NeedLevelUpPanel>.Instance.guideBtn, OnClickStep1, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform);
        }

        private void OnClickStep1()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<CopyPointView>.Instance.updateCallback = OnStep2;
        }

        private void OnStep2()
        {
            Button target = com.game.module.test.Singleton<CopyPointView>.Instance.GuideThreeStarBtn;
            // With no three-star button on the view, OnStep2 returns and the guide stops.
            if (target == null)
            {
                return;
            }
            SetCurrentGuideButton(target, OnStep3, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform);
        }

        private void OnStep3()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<CopyDetailView>.Instance.AfterOpenGuideDelegate = OnStep4;
        }

        private void OnStep4()
        {
            Button tenButton = com.game.module.test.Singleton<CopyDetailView>.Instance.btn_fast_fight1;
            // The isEnabled check comes before SetCurrentGuideButton, so a disabled button is
            // never marked and the guide simply stops.
            if (tenButton.isEnabled == false)
            {
                return;
            }
            SetCurrentGuideButton(tenButton, OnEnd, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform);
        }

        private void OnEnd()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
