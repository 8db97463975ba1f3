/*
 * Guides from the main left copy button to the copy point view's elite toggle ckb_JY, then to that
 * view's guideButton, with text keys GuideCopyElite_100 to GuideCopyElite_300. Handover runs
 * through CopyPointView.updateCallback. It is first set to AfterOpenCopyPointView and later
 * reassigned to UpdateCopyPoint, so the last step waits for a further view update after the toggle
 * is on.
 */
using Com.Game.Module.Copy;
using com.game.module.main;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideCopyElite : GuideBase
    {
        public GuideCopyElite()
        {

        }

        public override void BeginGuide()
        {
            GuideOpenCopy();
        }

        private void GuideOpenCopy()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<MainLeftView>.Instance.btnCopy, BeforeClickMainViewCopyButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyElite_100"));
        }

        private void BeforeClickMainViewCopyButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<CopyPointView>.Instance.updateCallback = AfterOpenCopyPointView;
        }

        private void AfterOpenCopyPointView()
        {
            // If ckb_JY is already on, the toggle step is skipped and only the callback is
            // re-armed. UpdateCopyPoint then runs on the view's next update, not now.
            if (com.game.module.test.Singleton<CopyPointView>.Instance.ckb_JY.value == false)
            {
                SetCurrentGuideToggle(com.game.module.test.Singleton<CopyPointView>.Instance.ckb_JY, BeforeClickElite);
                com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyElite_200"));
            }
            else
            {
                com.game.module.test.Singleton<CopyPointView>.Instance.updateCallback = UpdateCopyPoint;
            }
        }

        private void BeforeClickElite()
        {
            // The handler detaches itself from ckb_JY before re-arming updateCallback for the
            // final step.
            RemoveToggleDelegate(com.game.module.test.Singleton<CopyPointView>.Instance.ckb_JY, BeforeClickElite);
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<CopyPointView>.Instance.updateCallback = UpdateCopyPoint;
        }

        private void UpdateCopyPoint()
        {
            // With no guideButton on the copy point view, the guide ends silently.
            if (com.game.module.test.Singleton<CopyPointView>.Instance.guideButton != null)
            {
                SetCurrentGuideButton(com.game.module.test.Singleton<CopyPointView>.Instance.guideButton, BeforeClickGuide, null, true);
                com.game.module.test.Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyElite_300"));
            }
        }

        private void BeforeClickGuide()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
