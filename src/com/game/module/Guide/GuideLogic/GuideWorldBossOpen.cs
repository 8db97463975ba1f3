/*
 * Shows a single up hint with text GuideWorldBossOpen_100; it registers no button, so
 * CurrentGuideButton must already be set when BeginGuide runs.
 */
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideWorldBossOpen : GuideBase
    {
        public override void BeginGuide()
        {
            GuideView.Instance.OpenUpGuide(CurrentGuideButton.transform, 
                LanguageManager.GetWord("GuideWorldBossOpen_100"));
        }

        private void BeforeClickMainViewActiveButton()
        {
            GuideView.Instance.CloseView();
        }

        private void AfterOpenActivityView()
        {
        }
    }
}
