/*
 * Walks the player through a chain of guided clicks. It starts at the bag button and goes to the
 * bag's market button, the market refresh button, the market view's guideButton and the confirm
 * dialog's OK. Back in the bag it continues with the second bag tab, the sort button, the bag's
 * guideButton, the detail compose button and the compose view's compose button. Each step marks
 * one control with SetCurrentGuideButton or SetCurrentGuideToggle and points GuideView at its
 * transform. The registered handler closes GuideView and stores the next step in a hook field of
 * the view that comes next, either AfterOpenGuideDelegate or updateCallback. The class keeps no
 * fields of its own and relies on CurrentGuideButton from GuideBase.
 */
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.BlackMarket;
using Assets.Scripts.com.game.module.Role.Goods;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideBlackMarket : GuideBase
    {
        public GuideBlackMarket()
        {

        }

        /// <summary>
        /// Entry step: the bag button gets BeforeClickMainViewBagButton as its handler, and
        /// CurrentGuideButton must be set before OpenDownGuide reads its transform.
        /// </summary>
        public override void BeginGuide()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnBeibao, BeforeClickMainViewBagButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
        }

        private void BeforeClickMainViewBagButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            // The next step is armed from the click handler of the button that leads to the bag,
            // so the chain resumes only when something invokes the bag view's hook.
            com.game.module.test.Singleton<GoodsView>.Instance.AfterOpenGuideDelegate = AfterOpenBagView;
        }

        private void AfterOpenBagView()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<GoodsView>.Instance.btn_market, BeforeClickMarketButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
        }

        private void BeforeClickMarketButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<BlackMarketView>.Instance.AfterOpenGuideDelegate = AfterOpenMarketView;
        }

        private void AfterOpenMarketView()
        {
            // GuideView is closed again before re-marking, so any guide still shown when the
            // market view reports is cleared before the refresh step.
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            SetCurrentGuideButton(com.game.module.test.Singleton<BlackMarketView>.Instance.btnRefresh, BeforeClickRefreshButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
        }

        private void BeforeClickRefreshButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            // This uses updateCallback instead of the open hook, because RefreshBack reads
            // guideButton, which comes from the market view's refreshed state.
            com.game.module.test.Singleton<BlackMarketView>.Instance.updateCallback = RefreshBack;
        }

        private void RefreshBack()
        {
            // If the refreshed market exposes no guideButton, the chain stops here with no guide
            // shown.
            if (com.game.module.test.Singleton<BlackMarketView>.Instance.guideButton != null)
            {
                SetCurrentGuideButton(com.game.module.test.Singleton<BlackMarketView>.Instance.guideButton, BeforeClickGuideButton, null, true);
                com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
            }
        }

        private void BeforeClickGuideButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            // This is a static field on ConfirmView rather than a singleton instance; the dialog
            // itself is reached later through ConfirmMgr.Instance.CurrentConfirmView.
            com.game.Public.Confirm.ConfirmView.AfterOpenViewGuideDelegate = AfterOpenConfirmView;
        }

        private void AfterOpenConfirmView()
        {
            SetCurrentGuideButton(ConfirmMgr.Instance.CurrentConfirmView.btnOk, BeforeClickOkButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform);
        }

        private void BeforeClickOkButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            // Reassigning the market's updateCallback replaces RefreshBack, so the next market
            // update runs BugBack instead of re-entering the refresh step.
            com.game.module.test.Singleton<BlackMarketView>.Instance.updateCallback = BugBack;
        }

        private void BugBack()
        {
            // BugBack only arms the bag view's open hook, so the chain waits until the bag is
            // opened again. AfterOpenBagView2 then runs 0.1 seconds after that hook fires, not
            // inside it.
            com.game.module.test.Singleton<GoodsView>.Instance.AfterOpenGuideDelegate = delegate ()
            {
                vp_Timer.In(0.1f, AfterOpenBagView2, null);
            };
        }

        private void AfterOpenBagView2()
        {
            // bagToggles index 1 is the tab this step targets. If it is already on, the toggle
            // step is skipped and the sort step starts at once.
            if (com.game.module.test.Singleton<GoodsView>.Instance.bagToggles[1].value == false)
            {
                SetCurrentGuideToggle(com.game.module.test.Singleton<GoodsView>.Instance.bagToggles[1], AfterClickDebrisButton);
                com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform);
            }
            else
            {
                AfterOpenDebrisView();
            }
        }

        private void AfterClickDebrisButton()
        {
            // The handler detaches itself from the tab through RemoveToggleDelegate before moving
            // on to the sort step.
            RemoveToggleDelegate(com.game.module.test.Singleton<GoodsView>.Instance.bagToggles[1], AfterClickDebrisButton);
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            AfterOpenDebrisView();
        }

        private void AfterOpenDebrisView()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<GoodsView>.Instance.btn_sort, BeforeClickSortButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
        }

        private void BeforeClickSortButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<GoodsView>.Instance.updateCallback = SortBagBack;
        }

        private void SortBagBack()
        {
            // Same guard as in RefreshBack: with no guideButton on the bag view after sorting, the
            // guide ends silently.
            if (com.game.module.test.Singleton<GoodsView>.Instance.guideButton != null)
            {
                SetCurrentGuideButton(com.game.module.test.Singleton<GoodsView>.Instance.guideButton, BeforeClickBagItem, null, true);
                com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
            }
        }

        private void BeforeClickBagItem()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<GoodsDetailView>.Instance.AfterOpenGuideDelegate = AfterOpenGoodsDetailView;
        }

        private void AfterOpenGoodsDetailView()
        {
            // The compose step is shown only when btnCompose is active in the hierarchy; otherwise
            // the chain ends at the detail view.
            if (com.game.module.test.Singleton<GoodsDetailView>.Instance.btnCompose.gameObject.activeInHierarchy)
            {
                SetCurrentGuideButton(com.game.module.test.Singleton<GoodsDetailView>.Instance.btnCompose, BeforeClickComposeButton, null, true);
                com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
            }
        }

        private void BeforeClickComposeButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<GoodsComposeView>.Instance.AfterOpenGuideDelegate = AfterOpenGoodsComposeView;
        }

        private void AfterOpenGoodsComposeView()
        {
            // The compose view's btnCompose is the last marked control, and its handler only
            // closes GuideView.
            SetCurrentGuideButton(com.game.module.test.Singleton<GoodsComposeView>.Instance.btnCompose, BeforeClickCloseButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
        }

        private void BeforeClickCloseButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
