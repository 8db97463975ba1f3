/*
 * Marks the Button component of the copy point view's first boxes entry with a down-pointing guide
 * and text GuideCopyAllStar_200; its handler closes the guide. AfterOpenDetail marks the same
 * view's btnOk with text GuideCopyAllStar_300, and its handler also only closes the guide.
 */
using UnityEngine;
using Com.Game.Module.Copy;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideCopyAllStar : GuideBase
    {
        public GuideCopyAllStar()
        {

        }

        public override void BeginGuide()
        {
            // boxes needs at least one element; an empty array throws IndexOutOfRangeException
            // here.
            SetCurrentGuideButton(com.game.module.test.Singleton<CopyPointView>.Instance.boxes[0].GetComponent<Button>(), BeforeClickCopyPointButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyAllStar_200"));
        }

        private void BeforeClickCopyPointButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }

        private void AfterOpenDetail()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<CopyPointView>.Instance.btnOk, BeforeClickEnterCopyButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyAllStar_300"));
        }

        private void BeforeClickEnterCopyButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
