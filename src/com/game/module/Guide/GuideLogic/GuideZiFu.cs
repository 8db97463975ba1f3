/*
 * When the ZIFU function check passes, points at the main view's lilian button, then, 0.1 seconds
 * after ExperienceView signals it is open, at the button of the entry whose id is 108, using text
 * GuideAdventure_200.
 */
using com.game.module.main;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideZiFu : GuideBase
    {
        public override void BeginGuide()
        {
            if (GameConfig.isFuncOpen((int)Who.FUNCTION_OPEN_NEW.ZIFU))
            {
                GuideOpenExperienceView();
            }
        }

        private void GuideOpenExperienceView()
        {
            SetCurrentGuideButton(MainLeftView.Instance.btnLilian, BeforeClickMainViewVipButton);
            GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform,string.Empty);
        }

        private void BeforeClickMainViewVipButton()
        {
            GuideView.Instance.CloseView();
            ExperienceView.Instance.AfterOpenGuideDelegate = () =>
            {
                vp_Timer.In(0.1f, AfterExperienceView);
            };
        }

        private void AfterExperienceView()
        {
            // If no entry has id 108, no hint is shown and the guide stops here.
            for (int i = 0; i < ExperienceView.Instance.items.Count; i++)
            {
                if (ExperienceView.Instance.items[i].id ==108)
                {
                    // The callback reads items[i] when CenterOnItem calls it; the loop variable is
                    // captured by reference, and breaking right away keeps i at the matching
                    // index.
                    ExperienceView.Instance.CenterOnItem(ExperienceView.Instance.items[i],()=>
                    {        
                        SetCurrentGuideButton(ExperienceView.Instance.items[i].btnUc, BeforeClickExperice);
                        GuideView.Instance.OpenUpGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideAdventure_200"));
                    });
                    break;
                }
            }
        }

        private void BeforeClickExperice()
        {
            GuideView.Instance.CloseView();
        }
    }
}
