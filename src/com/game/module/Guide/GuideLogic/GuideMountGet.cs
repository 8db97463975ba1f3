/*
 * When the top-right mount send button is active, points a down prompt at it and closes the prompt
 * on click; otherwise the guide shows nothing.
 */
using com.game.module.main;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideMountGet : GuideBase
    {
        public override void BeginGuide()
        {
            if (Singleton<MainTopRightView>.Instance.btnMountSend.gameObject.activeInHierarchy)
            {
                this.SetCurrentGuideButton(Singleton<MainTopRightView>.Instance.btnMountSend, this.BeforeClickFashionSendButton);
                Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
            }
        }

        private void BeforeClickFashionSendButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
