/*
 * Guides the player from btnLoginReward on the top-right main view to a guideButton inside
 * ActivityView. The first click runs BeforeClickDenluButton, which closes the hint and hands
 * AfterOpenLoginAwardView to ActivityView as GuideAwardCallback. That callback targets the view's
 * guideButton and shows the second hint, and clicking it closes the hint.
 */
using com.game.module.LoginAward;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideLoginAward : GuideBase
    {
        public GuideLoginAward()
        {

        }

        public override void BeginGuide()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainTopRightView>.Instance.btnLoginReward, BeforeClickDenluButton);
            ////        开启提示
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideLoginAward_100"));
        }

        public void BeforeClickDenluButton()
        {
            ////        关闭引导
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            // The method is stored as a callback, not called, so the second stage waits for
            // ActivityView to invoke it.
            com.game.module.test.Singleton<Com.Game.Module.Activity.ActivityView>.Instance.GuideAwardCallback = AfterOpenLoginAwardView;
        }

        public void AfterOpenLoginAwardView()
        {
            // When ActivityView has no guideButton, nothing is targeted and the guide ends with
            // the first hint already closed.
            if (com.game.module.test.Singleton<Com.Game.Module.Activity.ActivityView>.Instance.guideButton != null)
            {
                SetCurrentGuideButton(com.game.module.test.Singleton<Com.Game.Module.Activity.ActivityView>.Instance.guideButton, BeforeClickAcceptButton);
                ////        开启提示
                com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideLoginAward_200"));
            }
        }

        /// <summary>
        /// Closing the hint is the final step, since no further callback is registered here.
        /// </summary>
        private void BeforeClickAcceptButton()
        {
            ////        关闭引导
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }

        private void ClickCloseButton()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<LoginAwardView>.Instance.btn_close, BeforeClickCloseButton);
            ////        开启提示
            com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideLoginAward_300"));
        }

        private void BeforeClickCloseButton()
        {
            ////        关闭引导
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
