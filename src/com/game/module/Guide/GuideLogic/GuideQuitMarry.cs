/*
 * Points a down prompt at the main view's quit button and closes the prompt when it is clicked.
 */
using com.game.module.main;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideQuitMarry : GuideBase
    {
        public override void BeginGuide()
        {
            this.SetCurrentGuideButton(Singleton<MainView>.Instance.btnQuit, this.BeforeClickQuitButton);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void BeforeClickQuitButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
