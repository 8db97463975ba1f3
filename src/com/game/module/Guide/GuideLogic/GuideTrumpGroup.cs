/*
 * Points the player from the main view's trump button to the group toggle inside TrumpListView,
 * continuing when the list runs its updateCallback.
 */
using Com.Game.Module.Trump;
using com.game.module.main;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTrumpGroup : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenTrump();
        }



        private void GuideOpenTrump()
        {     
            SetCurrentGuideButton(MainBottomRightView.Instance.btnFabao, BeforeClickMainViewTrumpButton);
            GuideView.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpEquip_200"));
        }

        private void BeforeClickMainViewTrumpButton()
        {
            GuideView.Instance.CloseView();
            TrumpListView.Instance.updateCallback = AfterOpenTrumpView;

        }

        private void AfterOpenTrumpView()
        {
            // The callback is cleared first so later list updates do not re-run this step; if the
            // toggle is missing or already on, no hint is shown and the guide ends here.
            TrumpListView.Instance.updateCallback = null;
            UIToggle tog = TrumpListView.Instance.btnPetGroup;
            if(tog!=null)
            {
                if(tog.value == false)
                {
                    SetCurrentGuideToggle(tog, BeforeClickToggle);
                    GuideView.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpGroup_100"));
                    CurrentGuideButton = null;
                    TrumpListView.Instance.guideButton = null;
                }
            }
          



        }

        private void BeforeClickToggle()
        {
            UIToggle tog = TrumpListView.Instance.btnPetGroup;

            // Returns early unless the toggle is on, so the hint closes only once the group tab is
            // actually selected.
            if (!tog.value)
                return;

            GuideView.Instance.CloseView();
        }
 
    }
}
