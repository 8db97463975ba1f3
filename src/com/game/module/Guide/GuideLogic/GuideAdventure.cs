/*
 * Chains the adventure guide through view callbacks. The main-view button is highlighted first.
 * Its click hooks ExperienceView so that, shortly after it opens, the item with id 20 is centered
 * and its button highlighted. That click hooks AdventureMainView, whose update hooks
 * AdventureInfoView, which highlights the start button. Each step only arms the next one, and the
 * last click just closes the guide.
 */
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Adventure;
using com.game.utils;
using com.game.vo;
namespace com.game.module.Guide.GuideLogic
{
    public class GuideAdventure : GuideBase
    {

        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<MainLeftView>.Instance.btnLilian, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideAdventure_100"));
        }
        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = delegate
            {
                // The next step runs 0.1 seconds after the view reports that it has opened.
                vp_Timer.In(0.1f, AfterExperienceView);
            };

        }
        private void AfterExperienceView()
        {
            for (int i = 0; i < Singleton<ExperienceView>.Instance.items.Count; i++)
            {
                // If no item has id 20, no further step is armed and the guide ends here.
                if (Singleton<ExperienceView>.Instance.items[i].id == 20)
                {
                    Singleton<ExperienceView>.Instance.CenterOnItem(Singleton<ExperienceView>.Instance.items[i], delegate
                        {
                            // The lambda captures i; the loop breaks right after, so i still
                            // points at the matched item when centering finishes, as long as items
                            // is unchanged.
                            SetCurrentGuideButton(Singleton<ExperienceView>.Instance.items[i].btnUc, BeforeClickActiveArenaButton);
                            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideAdventure_200"));                            
                        }
                    );
                    break;
                }
            }
        }


        private void BeforeClickAdventureCenter()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Re-runs the item search each time ExperienceView calls updateCallback.
            Singleton<ExperienceView>.Instance.updateCallback = AfterExperienceView;
        }
        private void BeforeClickActiveArenaButton(){
            Singleton<GuideView>.Instance.CloseView();
            Singleton<AdventureMainView>.Instance.UpdateCallback = AdventureUpdateCallback;
          
        }
        private void AdventureUpdateCallback()
        { 
            Singleton<AdventureInfoView>.Instance.AfterOpenGuideDelegate = AfterAdventureInfoView;
        }
        private void AfterAdventureInfoView()
        {
            SetCurrentGuideButton(Singleton<AdventureInfoView>.Instance._btn_ks, BeforeClickKaishiButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideAdventure_300"));
        }
        private void BeforeClickKaishiButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
