/*
 * Walks the player through equipping a trump as a chain of callbacks. Most steps register a button
 * with the next handler through SetCurrentGuideButton and anchor a GuideView hint on
 * CurrentGuideButton as that call leaves it. Each handler then closes the hint and hooks a view's
 * callback, so the following step runs once that view reports it is open. The path runs from the
 * main view's trump button through TrumpListView, TrumpInfoView and TrumpEquipView, and the info
 * step waits 0.1 seconds after the view's signal.
 */
using Com.Game.Module.Trump;
using Com.Game.Utils;
using com.game.module.main;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTrumpEquip : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenTrump();
        }


        private void GuideOpenTrump()
        {
            // On a first trigger the trump button is first refreshed to its opened state and
            // pointed out with a flying hint and text _100; otherwise it gets a plain down hint
            // with text _200.
            if (GuideManager.Instance.CheckFisrtTrigger())
            {
                MainBottomRightView.Instance.UpdateButtonOpenStatus(MainBottomRightView.Instance.btnFabao);
                SetCurrentGuideButton(MainBottomRightView.Instance.btnFabao, BeforeClickMainViewTrumpButton);
                GuideView.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpEquip_100"), true);
            }
            else
            {
                SetCurrentGuideButton(MainBottomRightView.Instance.btnFabao, BeforeClickMainViewTrumpButton);
                GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpEquip_200"));
            }



        }

        private void BeforeClickMainViewTrumpButton()
        {
            GuideView.Instance.CloseView();
            TrumpListView.Instance.updateCallback = AfterOpenTrumpView;
        }

        private void AfterOpenTrumpView()
        {
            Button btnBaoku = TrumpListView.Instance.guideButton;
            // If the list offers no guide button the chain stops here; once the hint is placed,
            // guideButton is cleared so this step does not find the same button again.
            if (btnBaoku != null)
            {
                SetCurrentGuideButton(btnBaoku, BeforeClickTrumpItem);
                GuideView.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpEquip_300"));
                TrumpListView.Instance.guideButton = null;
            }
        }

        private void BeforeClickTrumpItem()
        {
            GuideView.Instance.CloseView();
            TrumpListView.Instance.resetScrollViewPosition();
            TrumpInfoView.Instance.AfterOpenGuideDelegate = () =>
            {
                vp_Timer.In(0.1f, AfterOpenTrumpInfoView);
            };
        }

        private void AfterOpenTrumpInfoView()
        {
            Button btnequip = TrumpInfoView.Instance.GetGuideEquip();
            // Without an equip button in the info view no hint follows and the chain ends.
            if(btnequip!=null)
            {
                SetCurrentGuideButton(btnequip, BeforeClickEquipItem);
                GuideView.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpEquip_400"));
            }
           
        }

        private void BeforeClickEquipItem()
        {
            GuideView.Instance.CloseView();
            TrumpEquipView.Instance.AfterOpenGuideDelegate = AfterOpenTrumpEquipView;
        }

        private void AfterOpenTrumpEquipView()
        {
           
            // No new button is registered here, so the hint lands on the equip button set by the
            // previous step again.
            GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpEquip_500"));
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
