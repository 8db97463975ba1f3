/*
 * Guides through the copy award view's card buttons one at a time, by curGuideIndex, until that
 * index passes curGuideMax, then points at btn_ok. CheckShowButton is both the entry point and the
 * loop body: each card click schedules it again after 0.1 seconds.
 */
using Com.Game.Module.Copy;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideCopyAward : GuideBase
    {
        public GuideCopyAward()
        {

        }

        public override void BeginGuide()
        {
            CheckShowButton();
        }

        private void CheckShowButton()
        {
            int index = com.game.module.test.Singleton<CopyAwardView>.Instance.curGuideIndex;
            // Example: with curGuideMax 2, indices 0, 1 and 2 each mark cardButtons[index], and at
            // 3 the close step runs. The index is read from the view each time, so the same card
            // is marked again unless the view advances curGuideIndex.
            if (index > com.game.module.test.Singleton<CopyAwardView>.Instance.curGuideMax)
            {
                ShowCloseButton();
            }
            else
            {
                com.game.module.test.Singleton<GuideView>.Instance.CloseView();
                SetCurrentGuideButton(com.game.module.test.Singleton<CopyAwardView>.Instance.cardButtons[index], BeforeClickCardButton, null, true);
                com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideCopyAward_100"));
            }
        }

        private void BeforeClickCardButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            // The 0.1 second delay makes the re-check read curGuideIndex after the click, not
            // inside the handler.
            vp_Timer.In(0.1f, CheckShowButton, null);
        }

        private void ShowCloseButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            SetCurrentGuideButton(com.game.module.test.Singleton<CopyAwardView>.Instance.btn_ok, BeforeClickCloseButton, null, true);
            // The close step uses a right-pointing guide with text GuideCopyAward_200, and its
            // handler only closes GuideView.
            com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyAward_200"));
        }

        private void BeforeClickCloseButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
