/*
 * Leads the player from the goods view to using an item on a trump's experience: the consume tab
 * and item in the bag, the detail view's use button, then the button TrumpExpView offers for
 * guiding. Steps are mostly chained through each view's AfterOpenGuideDelegate, two of them with a
 * 0.1-second delay, and each handler closes the current hint before hooking the next view. The
 * current guide type is switched to GuideCopy when the item view has no item to point at and
 * whenever the exp view step runs.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.module.map;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTrumpExp : GuideBase
    {

        public override void BeginGuide()
        {
        }

        private void BeforeClickMainViewTrumpButton()
        {
            GuideView.Instance.CloseView();
            GoodsView.Instance.AfterOpenGuideDelegate = () =>
            {
                vp_Timer.In(0.1f, AfterOpenConsumeView);
            };
        }

        private void AfterOpenBagView()
        {
            // If the consume tab (bagToggles[0]) is not selected, the player is told to select it
            // first; otherwise the item lookup runs directly.
            if(GoodsView.Instance.bagToggles[0].value == false)
            {
                SetCurrentGuideToggle(GoodsView.Instance.bagToggles[0], AfterClickConsumeButton);
                GuideView.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpExp_200"));
            }
            else
            {
                AfterOpenConsumeView();
            }
        }

        private void AfterClickConsumeButton()
        {
            // Unhooks itself from the toggle before moving on, so the consume view step is reached
            // only once from here.
            RemoveToggleDelegate(GoodsView.Instance.bagToggles[0], AfterClickConsumeButton);
            GuideView.Instance.CloseView();
            AfterOpenConsumeView();
        }

        private void AfterOpenConsumeView()
        {
            Button btn = GoodsView.Instance.GetGuideItem();
            if(btn!=null)
            {
                SetCurrentGuideButton(btn, BeforeClickTrumpItem);
                // Chooses the hint side from where the item sits on screen through the UI camera:
                // with a screen height of 720 the split is 360, so an item at y 200 (lower half)
                // gets the down hint with text _300 and one at y 500 the right hint with _400.
                if (MapControl.Instance.MyCamera.UiCamera.WorldToScreenPoint(btn.transform.position).y < Screen.height / 2)
                {
                    GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, 
                        LanguageManager.GetWord("GuideTrumpExp_300"));
                }
                else
                {
                    GuideView.Instance.OpenRightGuide(CurrentGuideButton.transform,
                        LanguageManager.GetWord("GuideTrumpExp_400"));
                }
            }
            else
            {
                // With no item to point at, the guide hands over to GuideCopy instead of waiting
                // for a click.
                GuideManager.Instance.CurrentGuideType = GuideType.GuideCopy;

            }
        }

        private void BeforeClickTrumpItem()
        {
            GuideView.Instance.CloseView();
            GoodsDetailView.Instance.AfterOpenGuideDelegate = AfterOpenGoodsDetailView;
        }

        private void AfterOpenGoodsDetailView()
        {
          
            SetCurrentGuideButton(GoodsDetailView.Instance.btnUse, BeforeClickUseButton);
            GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, 
                LanguageManager.GetWord("GuideTrumpExp_500"));
        }

        private void BeforeClickUseButton()
        {
            GuideView.Instance.CloseView();
            TrumpExpView.Instance.AfterOpenGuideDelegate = () =>
            {
                vp_Timer.In(0.1f, AfterOpenTrumpExpView);
            };
        }

        private void AfterOpenTrumpExpView()
        {
            if(TrumpExpView.Instance.guideButton!=null)
            {
                SetCurrentGuideButton(TrumpExpView.Instance.guideButton, BeforeClickFabaoItem);
                GuideView.Instance.OpenUpGuide(CurrentGuideButton.transform, 
                    LanguageManager.GetWord("GuideTrumpExp_600"));
            }

            GuideManager.Instance.CurrentGuideType = GuideType.GuideCopy;
        }

        private void BeforeClickFabaoItem()
        {
            GuideView.Instance.CloseView();
        }
    }
}
