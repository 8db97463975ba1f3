/*
 * Guides the player from the role button to the role view's btnConstellation, then to the first
 * item in the simple bag view, then to the matching button in the equipment tips view.
 * MainTopGongNengView is hidden at the start. Two waits use vp_Timer: the role view's hook delays
 * 0.3 seconds before marking btnConstellation, and the bag step waits 0.3 seconds before reading
 * its first item.
 */
using com.game.module.main;
using Com.Game.Module.Role;
using com.game.module.Alchemy.SimpleBag;
using com.game.module.Task;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideConstellation : GuideBase
    {
        public GuideConstellation()
        {

        }

        public override void BeginGuide()
        {
            // The top function view is hidden with ShowView(false) before the first guide opens;
            // nothing in this class shows it again.
            com.game.module.test.Singleton<MainTopGongNengView>.Instance.ShowView(false);
            SetCurrentGuideButton(com.game.module.test.Singleton<MainBottomRightView>.Instance.btnRole, BeforeClickRenwuButton, null, true);
            // The role button and constellation steps both show the same text key,
            // GuideTianGong_100.
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_100"));
        }

        private void BeforeClickRenwuButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<RolePropView>.Instance.AfterOpenGuideDelegate = delegate ()
            {
                vp_Timer.In(0.3f, AfterOpenRoleView, null);
            };
        }

        private void AfterOpenRoleView()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<RolePropView>.Instance.btnConstellation, beforeConstellationView, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_100"));
        }

        private void beforeConstellationView()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<SimpleBagView>.Instance.AfterOpenGuideDelegate = AfterOpenSimpleBagView;
        }

        private void AfterOpenSimpleBagView()
        {
            // GuideView is closed first; the item is then marked inside the 0.3 second timer
            // callback.
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            vp_Timer.In(0.3f, delegate ()
            {
                ItemContainer container = com.game.module.test.Singleton<SimpleBagView>.Instance.GetFirstOneItem();
                // GetFirstOneItem can return null, and then the guide ends with nothing shown.
                if (container != null)
                {
                    SetCurrentGuideButton(container, beforeClickItem, null, true);
                    com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
                }
            }, null);
        }

        private void beforeClickItem()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<EquiptTipsView>.Instance.AfterOpenGuideDelegate = AfterOpenEquiptTipsView;
        }

        private void AfterOpenEquiptTipsView()
        {
            // The tip button is chosen by the label SimpleBagView holds in BtnName, so the tips
            // view's active buttons are matched against the bag view's choice. A null result ends
            // the guide.
            Button tipBtn = com.game.module.test.Singleton<EquiptTipsView>.Instance.GetActiveBtnByLabel(com.game.module.test.Singleton<SimpleBagView>.Instance.BtnName);
            if (tipBtn != null)
            {
                // SetToLayerViewport is called on the tips view only when a matching button was
                // found, and before it is marked.
                com.game.module.test.Singleton<EquiptTipsView>.Instance.SetToLayerViewport();
                SetCurrentGuideButton(tipBtn, beforeClickEquiptTipBtn, null, true);
                com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform);
            }
        }

        private void beforeClickEquiptTipBtn()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
