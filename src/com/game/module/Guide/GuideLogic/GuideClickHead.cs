/*
 * Points an up-pointing guide at the head button on the main top-left view and closes it when the
 * registered method runs. Unlike the other guides, the method is passed as SetCurrentGuideButton's
 * third argument, with null in the second.
 */
namespace com.game.module.Guide.GuideLogic
{
    public class GuideClickHead : GuideBase
    {
        public GuideClickHead()
        {

        }

        public override void BeginGuide()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainTopLeftView>.Instance.btn_head, null,BeforeClickMainViewBagButton, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform);
        }

        private void BeforeClickMainViewBagButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
