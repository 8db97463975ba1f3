/*
 * Guides the player to the trump marking screen: main trump button, the list's details button, the
 * mark tab in TrumpOperationView, the summon button in TrumpMarkView and finally a hole button. It
 * runs only when the function check for BAOWUZHURONG passes, and every hint is shown with empty
 * text. Each handler closes the current hint and either registers the next button directly or
 * hooks a view callback that continues the chain.
 */
using Com.Game.Module.Trump;
using com.game.module.main;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTrumpMark : GuideBase
    {
        public override void BeginGuide()
        {
            if (!GameConfig.isFuncOpen((int)Who.FUNCTION_OPEN_NEW.BAOWUZHURONG))
            {
                return;
            }
            GuideOpenTrump();
        }

        private void GuideOpenTrump()
        {
            SetCurrentGuideButton(MainBottomRightView.Instance.btnFabao, BeforeClickMainViewTrumpButton);
            GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
        }

        private void BeforeClickMainViewTrumpButton()
        {
            GuideView.Instance.CloseView();
            // The list reports back through guideShowOwnTrumpListCallBack here, not through
            // updateCallback as the other trump guides do.
            TrumpListView.Instance.guideShowOwnTrumpListCallBack = AfterOpenTrumpView;
        }

        private void AfterOpenTrumpView()
        {
            SetCurrentGuideButton(TrumpListView.Instance.btnDetails, onBtnDetailsClick);
            GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
        }

        private void onBtnDetailsClick()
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
        
            // If the mark tab is already selected the toggle step is skipped and the summon button
            // is pointed out straight away.
            if(TrumpOperationView.Instance.tog_mark.value==false)
            {
                SetCurrentGuideToggle(TrumpOperationView.Instance.tog_mark, AfterOpenMarkView);
                GuideView.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
               
            }
            else
            {
                AfterOpenMarkView1();
            }

        }

        private void AfterOpenMarkView()
        {
            // Ignores the toggle turning off; once it is on, the handler unhooks itself so a later
            // toggle change does not restart the summon step.
            if (TrumpOperationView.Instance.tog_mark.value == false)
                return;

            RemoveToggleDelegate(TrumpOperationView.Instance.tog_mark, AfterOpenMarkView);
            GuideView.Instance.CloseView();
            AfterOpenMarkView1();
        }

        private void AfterOpenMarkView1()
        {
            SetCurrentGuideButton(TrumpMarkView.Instance.btnSummon, AfterClickSummon);
            GuideView.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
        }

        private void AfterClickSummon()
        {
            GuideView.Instance.CloseView();
            var holeBtn = TrumpMarkView.Instance.GetGuideHole();
            // Without a hole button to point at, the chain ends after closing the summon hint.
            if (holeBtn != null)
            {
                SetCurrentGuideButton(holeBtn, BeforeClickHoleButton);
                GuideView.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
            }
        }

        private void BeforeClickHoleButton()
        {
            GuideView.Instance.CloseView();
        }
    }
}
