/*
 * Guides a pet upgrade through three down prompts: the Fabao button, TrumpListView's details
 * button, then TrumpInfoView's upgrade button. Each handler closes the current prompt and hooks
 * the next view, first through guideShowOwnTrumpListCallBack and then through
 * AfterOpenGuideDelegate. The next prompt appears only after that view calls back.
 */
using System;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Trump;

namespace com.game.module.Guide.GuideLogic
{
    public class GuidePetUpLv : GuideBase
    {
        public override void BeginGuide()
        {
            this.SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnFabao, this.onMianViewBtnPetClick);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void onMianViewBtnPetClick()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TrumpListView>.Instance.guideShowOwnTrumpListCallBack = this.OnTrumpListOpen;
        }

        private void OnTrumpListOpen()
        {
            // With no trumps in TrumpMode, the guide stops after the list opens and never points
            // at details.
            if (Singleton<TrumpMode>.Instance.AllTrumps.Count <= 0)
                return;

            this.SetCurrentGuideButton(Singleton<TrumpListView>.Instance.btnDetails, this.onBtnDetailsClick);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void onBtnDetailsClick()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TrumpInfoView>.Instance.AfterOpenGuideDelegate = () => {
                this.SetCurrentGuideButton(Singleton<TrumpInfoView>.Instance.btnUpgrade, this.onBtnUpgradeClick);
                Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
            };
        }

        private void onBtnUpgradeClick()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
