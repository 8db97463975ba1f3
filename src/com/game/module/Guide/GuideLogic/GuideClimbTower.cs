/*
 * Guides the player from the main left view's btnLilian, through the activity list entry keyed
 * "wxt", to the climb tower view's guideButton, and then to the info view's btnOpenFight. Each
 * step shows text from LanguageManager under keys GuideClimbTower_100 to GuideClimbTower_400.
 * Steps hand over through MainActivityListView's open hook and ClimbTowerMainView's
 * updateCallback. The last hop is marked directly from a click handler.
 */
using com.game.module.main;
using UnityEngine;
using Com.Game.Module.ClimbTower;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideClimbTower : GuideBase
    {
        public GuideClimbTower()
        {

        }

        public override void BeginGuide()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<MainLeftView>.Instance.btnLilian, BeforeClickMainViewRoleButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideClimbTower_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<MainActivityListView>.Instance.AfterOpenGuideDelegate = delegate ()
            {
                // AfterOpenRoleView runs 0.3 seconds after the list's hook fires, not within it.
                vp_Timer.In(0.3f, AfterOpenRoleView, null);
            };
        }

        private void AfterOpenRoleView()
        {
            // The button is looked up by the key "wxt"; a null result ends the guide with nothing
            // shown.
            Button wxtBtn = com.game.module.test.Singleton<MainActivityListView>.Instance.GetGuideButton("wxt");
            if (wxtBtn != null)
            {
                SetCurrentGuideButton(wxtBtn, BeforeClickActiveArenaButton, null, true);
                com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideClimbTower_200"));
            }
        }

        private void BeforeClickActiveArenaButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<ClimbTowerMainView>.Instance.updateCallback = ClimbTowerUpdateCallback;
        }

        private void ClimbTowerUpdateCallback()
        {
            // A right-pointing guide marks the tower view's guideButton, and its handler
            // AfterAdventureInfoView moves on to the info view.
            SetCurrentGuideButton(com.game.module.test.Singleton<ClimbTowerMainView>.Instance.guideButton, AfterAdventureInfoView, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideClimbTower_300"));
        }

        private void AfterAdventureInfoView()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            // The info view's btnOpenFight is read at click time inside the handler, without
            // waiting on any hook of ClimbTowerInfoView.
            SetCurrentGuideButton(com.game.module.test.Singleton<ClimbTowerInfoView>.Instance.btnOpenFight, BeforeClickKaishiButton, null, true);
            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideClimbTower_400"));
        }

        private void BeforeClickKaishiButton()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
