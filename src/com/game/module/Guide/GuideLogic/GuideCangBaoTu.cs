/*
 * Guides the player from the main bag button to one specific bag item and then to that item's use
 * button. Instead of an open hook, the bag view is given a category, an item id and GuideCallback.
 * AfterOpenBagView then marks whatever the bag view exposes as GuideButton, and the detail view's
 * open hook leads to btnUse.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideCangBaoTu : GuideBase
    {
        public GuideCangBaoTu()
        {

        }

        public override void BeginGuide()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnBeibao, BeforeClickMainViewBagButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
        }

        private void BeforeClickMainViewBagButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<GoodsView>.Instance.GuideCategory = GoodsMode.BagCategory.Item;
            // The id 100019 is passed as is, paired with the Item category set just above.
            com.game.module.test.Singleton<GoodsView>.Instance.GuideGoodsId = 100019;
            com.game.module.test.Singleton<GoodsView>.Instance.GuideCallback = AfterOpenBagView;
        }

        private void AfterOpenBagView()
        {
            // If the bag view exposes no GuideButton, the guide stops without showing anything.
            if (com.game.module.test.Singleton<GoodsView>.Instance.GuideButton != null)
            {
                SetCurrentGuideButton(com.game.module.test.Singleton<GoodsView>.Instance.GuideButton, BeforeClickGoodsItem, null, true);
                com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
            }
        }

        private void BeforeClickGoodsItem()
        {
            // GuideButton is cleared on click, so a later read of it does not return this item's
            // button again.
            com.game.module.test.Singleton<GoodsView>.Instance.GuideButton = null;
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<GoodsDetailView>.Instance.AfterOpenGuideDelegate = AfterOpenGoodsDetailView;
        }

        private void AfterOpenGoodsDetailView()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            SetCurrentGuideButton(com.game.module.test.Singleton<GoodsDetailView>.Instance.btnUse, BeforeClickUseButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
        }

        private void BeforeClickUseButton()
        {
            // Closing GuideView here ends the chain; the use button's click has no further step.
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
