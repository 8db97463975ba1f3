/*
 * Holds the steps of a guide toward a reward in the state level view. First an arrow goes on the
 * current guide button. Once the view reports an update, an arrow goes on the reward button it
 * returns, and clicking that button closes the arrow. BeginGuide itself starts no step.
 */
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module;
using Assets.Scripts.com.game.module.StateLevel;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideStateLevel : GuideBase
    {
        public GuideStateLevel()
        {
        }
        public override void BeginGuide()
        {
            
        }
        private void GuideOpenPrimordial()
        {
            // Reads CurrentGuideButton, so a button must already be set before this runs.
            Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideStateLevel_100"), true);
        }
        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<StateLevelView>.Instance.updateCallback = AfterOpenStateLevelView;
        }
        private void AfterOpenStateLevelView()
        {
            Singleton<GuideView>.Instance.CloseView();
            // A null reward button leaves no arrow shown.
            Button btn =Singleton<StateLevelView>.Instance.GetGuideReward();
            if (btn != null)
            {
                SetCurrentGuideButton(btn, BeforeClickRewardButton);
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideStateLevel_300"));
            }
        }
        private void BeforeClickRewardButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
        private void AfterOpenStateLevelUpView()
        {
        }
        private void BeforeClickOkButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
        private void BeforeClickCloseButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
