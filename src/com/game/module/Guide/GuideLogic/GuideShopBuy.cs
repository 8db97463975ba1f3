/*
 * Walks the player through buying in the mall in two highlighted steps: the mall's guide button,
 * then the buy button of the purchase window. Each step sets the current guide button with a click
 * callback and then opens an arrow on it. Clicking the first button closes the arrow and hooks the
 * next step onto the buy view's guideCallback.
 */
using com.u3d.bases.display.controler;
using com.game.module.test;
using Com.Game.Module;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideShopBuy : GuideBase
    {
        public GuideShopBuy()
        {
        }
        public override void BeginGuide()
        {
            // If the mall has no guide button yet, nothing is shown and the player is not stopped.
            if (Singleton<com.game.module.Mall.MallView>.Instance.guideButton == null)
            {
                return;
            }
            (AppMap.Instance.me.Controller as MeControler).StopWalk(true);

            SetCurrentGuideButton(Singleton<com.game.module.Mall.MallView>.Instance.guideButton, BeforeClickShopItem);
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideShopBuy_100"));
        }
        private void BeforeClickShopItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<com.game.module.Mall.MallView>.Instance.buyView.guideCallback = AfterOpenMallPuyView;
        }
        private void AfterOpenMallPuyView()
        {
            SetCurrentGuideButton(Singleton<com.game.module.Mall.MallView>.Instance.buyView.btnBuy, BeforeClickBuyButton);
            Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideShopBuy_200"));
        }
        private void BeforeClickBuyButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
