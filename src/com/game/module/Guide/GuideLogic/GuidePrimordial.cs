/*
 * Guides from the role panel to the primordial spirit page and on to the climb tower. The steps
 * are the role button, the spirit button, the primordial toggle (skipped if it is already on),
 * upgrade, and the WanXianTai button. After those come an effect on ClimbTowerMainView's guide
 * button and a prompt on ClimbTowerInfoView's fight button. View-opening steps are chained through
 * each view's AfterOpenGuideDelegate or updateCallback, with 0.3 second delays after the role and
 * practice views open. Prompts carry localized texts.
 */
using com.game.module.main;
using com.game.module.PrimordialSpirit;
using com.game.module.test;

using Com.Game.Module.ClimbTower;
using Com.Game.Module.Role;

using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuidePrimordial : GuideBase
    {
        public override void BeginGuide()
        {
            Singleton<MainTopGongNengView>.Instance.ShowView(false);
            // Unlike the later steps, the role-button handler is in the third slot with null in
            // the second.
            this.SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnRole, null, this.BeforeClickRenwuButton);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void BeforeClickRenwuButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<RolePropView>.Instance.AfterOpenGuideDelegate = () =>
            {
                vp_Timer.In(0.3f, this.AfterOpenRoleView);
            };
        }

        private void AfterOpenRoleView()
        {
            this.SetCurrentGuideButton(Singleton<RolePropView>.Instance.btnSpirit, this.beforeOpenPracticeView);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_100"));
        }

        private void beforeOpenPracticeView()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<PracticeMainView>.Instance.AfterOpenGuideDelegate = () =>
            {
                vp_Timer.In(0.3f, this.AfterOpenPrimordialView);
            };
        }

        private void AfterOpenPrimordialView()
        {
            // If the primordial toggle is already on, its prompt is skipped and the upgrade step
            // runs at once. Otherwise the toggle handler closes the prompt and leads to the same
            // step.
            if (!Singleton<PracticeMainView>.Instance.chkPrimordial.value)
            {
                this.SetCurrentGuideToggle(Singleton<PracticeMainView>.Instance.chkPrimordial, this.AfterClickPrimordialButton);
                Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform, LanguageManager.GetWord("GuidePrimordial_400"));
            }
            else
            {
                this.AfterOpenPrimordialView1();
            }
        }

        private void AfterOpenPrimordialView1()
        {
            this.SetCurrentGuideButton(Singleton<PrimordialSpiritView>.Instance.btnUpgrade, this.BeforeClickUpgradeButton);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform, LanguageManager.GetWord("GuidePrimordial_500"));
        }

        private void AfterClickPrimordialButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            this.AfterOpenPrimordialView1();
        }

        private void BeforeClickUpgradeButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Upgrade and WanXianTai both belong to PrimordialSpiritView, so the next prompt
            // follows right after the click without a view hook.
            this.SetCurrentGuideButton(Singleton<PrimordialSpiritView>.Instance.btnOpenWanXianTai, this.BeforeClickWanxiantaiButton);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform, LanguageManager.GetWord("GuidePrimordial_600"));
        }

        private void BeforeClickWanxiantaiButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ClimbTowerMainView>.Instance.updateCallback = this.ClimbTowerUpdateCallback;
        }

        private void ClimbTowerUpdateCallback()
        {
            // The tower view gets no prompt, only a UI effect on its guideButton, raised 34 units
            // on y. The next step waits for the info view to open.
            Singleton<GuideView>.Instance.ShowUIEffect(Singleton<ClimbTowerMainView>.Instance.guideButton.gameObject.transform, new Vector3(0f, 34f, 0f));
            Singleton<ClimbTowerInfoView>.Instance.AfterOpenGuideDelegate = this.AfterAdventureInfoView;
        }

        private void AfterAdventureInfoView()
        {
            // The effect from the tower view is removed before the fight-button prompt is shown.
            Singleton<GuideView>.Instance.HideUIEffect();
            this.SetCurrentGuideButton(Singleton<ClimbTowerInfoView>.Instance.btnOpenFight, this.BeforeClickCloseButton);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform, LanguageManager.GetWord("GuidePrimordial_900"));
        }

        private void BeforeClickCloseButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
