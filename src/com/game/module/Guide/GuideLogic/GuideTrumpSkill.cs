/*
 * Sets out the trump skill guide path: the main view's trump button hooks TrumpListView's
 * updateCallback, the list's guide button hooks TrumpInfoView's TweenPlayEndCallback, and that
 * callback is AfterOpenTrumpInfoView. Hint texts come from the GuideTrumpSkill_100 and _200 keys,
 * and BeginGuide itself registers nothing.
 */
using Com.Game.Module.Trump;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTrumpSkill : GuideBase
    {

        public override void BeginGuide()
        {
        }

        private void GuideOpenTrump()
        {
            SetCurrentGuideButton(MainBottomRightView.Instance.btnFabao, BeforeClickMainViewTrumpButton);
            GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpSkill_100"));
        }

        private void BeforeClickMainViewTrumpButton()
        {
            GuideView.Instance.CloseView();
            TrumpListView.Instance.updateCallback = AfterOpenTrumpView;
           
        }

        private void AfterOpenTrumpView()
        {
            // If the list offers no guide button the chain stops without a hint.
            Button btn = TrumpListView.Instance.GetGuideButton();
            if(btn!=null)
            {
                SetCurrentGuideButton(btn, BeforeClickTrumpItem);
                GuideView.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpSkill_200"));
            }
           
        }

        private void BeforeClickTrumpItem()
        {
            GuideView.Instance.CloseView();
            TrumpListView.Instance.resetScrollViewPosition();
            // The info step is tied to the end of the info view's tween rather than to an open
            // signal.
            TrumpInfoView.Instance.TweenPlayEndCallback = AfterOpenTrumpInfoView;
        }

        private void AfterOpenTrumpInfoView()
        {
        }

        private void BeforeClickCerButton()
        {
            GuideView.Instance.CloseView();
        }

        private void BeforeClickCloseButton()
        {
            GuideView.Instance.CloseView();
        }
    }
}
