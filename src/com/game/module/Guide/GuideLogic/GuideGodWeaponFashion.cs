/*
 * Points at btn_head on MainTopLeftView, then at RolePropView's btnCloset 0.3 s after RoleView
 * reports it opened. Each pointer closes when its button is clicked.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.main;
using Com.Game.Module.Role;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideGodWeaponFashion : GuideBase
    {
        public GuideGodWeaponFashion() {}
        public int guideSkillIndex = 0;

        public override void BeginGuide() {
            SetCurrentGuideButton(Singleton<MainTopLeftView>.Instance.btn_head, BeforeClickMainViewRoleButton, null);
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,
                                                      LanguageManager.GetWord("GuideGodWeaponFashion_100"));
        }

        private void BeforeClickMainViewRoleButton() {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<RoleView>.Instance.AfterOpenGuideDelegate = () => {
                // The delay is armed before RoleView opens. AfterOpenRoleView then reads btnCloset
                // from RolePropView, not from RoleView.
                vp_Timer.In(0.3f, AfterOpenRoleView);
            };
        }

        private void AfterOpenRoleView() {
            SetCurrentGuideButton(Singleton<RolePropView>.Instance.btnCloset,
                                  BeforeClickClosetButton, null);
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,
                                                      "");
        }

        private void BeforeClickClosetButton() {
            // Closing this pointer is the guide's last step.
            Singleton<GuideView>.Instance.CloseView();
        }
        
        
    }
}
