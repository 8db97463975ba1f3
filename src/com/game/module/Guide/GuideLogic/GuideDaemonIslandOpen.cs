/*
 * Opens a right-pointing guide with text GuideDaemonIslandOpen_100, anchored on CurrentGuideButton
 * as GuideBase holds it; this class never sets it. GuideClickActiveDaemonIslandButton opens a
 * left-pointing guide with text GuideDaemonIslandOpen_200 on the same button. Both BeforeClick
 * methods only close GuideView.
 */
using com.game.module.main;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideDaemonIslandOpen : GuideBase
    {
        public GuideDaemonIslandOpen()
        {
        }

        public override void BeginGuide()
        {
            com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideDaemonIslandOpen_100"));
        }

        private void BeforeClickMainViewActiveButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }

        private void AfterOpenActivityView()
        {
        }

        private void GuideClickActiveDaemonIslandButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideDaemonIslandOpen_200"));
        }

        private void BeforeClickActiveDaemonIslandButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
