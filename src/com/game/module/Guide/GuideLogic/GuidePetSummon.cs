/*
 * Guides a pet summon with two prompts. The first is a fly-in prompt with the
 * "GuideSkillLearn_200" text on the refreshed bottom-right Fabao button. The second is a down
 * prompt on TrumpListView's guideButton. The second step is chained through the list view's
 * updateCallback, which the first prompt's handler sets.
 */
using com.game.module.main;
using com.game.module.test;

using Com.Game.Module.Trump;

namespace com.game.module.Guide.GuideLogic
{
    public class GuidePetSummon : GuideBase
    {
        public override void BeginGuide()
        {
            Singleton<MainBottomRightView>.Instance.UpdateButtonOpenStatus(Singleton<MainBottomRightView>.Instance.btnFabao);
            this.SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnFabao, this.onMianViewBtnPetClick);
            Singleton<GuideView>.Instance.OpenFlyButtonGuide(this.CurrentGuideButton.transform, LanguageManager.GetWord("GuideSkillLearn_200"), true);
        }

        private void onMianViewBtnPetClick()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TrumpListView>.Instance.updateCallback = this.OnTrumpListOpen;
        }

        private void OnTrumpListOpen()
        {
            // If the list supplies no guideButton, the guide ends without the second prompt.
            if (Singleton<TrumpListView>.Instance.guideButton != null)
            {
                this.SetCurrentGuideButton(Singleton<TrumpListView>.Instance.guideButton, this.onBtnPetClick);
                Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpSummon_100"));
            }
        }

        private void onBtnPetClick()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
