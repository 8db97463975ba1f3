/*
 * Guides the player from the main screen's skill button to the one-key upgrade button in the skill
 * window. Clicking the skill button closes the arrow and registers a hook on the skill view. When
 * that view reports it has opened, a 0.5 second timer runs before the upgrade button is pointed
 * at, and clicking that button just closes the arrow.
 */
using UnityEngine;
using com.game.module.main;
using com.net.interfaces;
using com.net;
using com.game.module.test;
using com.game.module.SkillViewNew;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideSkillLearn : GuideBase
    {  
        public int guideSkillIndex;

        public GuideSkillLearn()
        {
        }
        public override void BeginGuide()
        {
            GuideOpenRole();
        }
        private void GuideOpenRole()
        {
            // On the first trigger the skill button's open state is refreshed before pointing, and
            // a fly-button guide is used. Later triggers point down at the same button.
            if (GuideManager.Instance.CheckFisrtTrigger())  //首次触发
            {
                Singleton<MainBottomRightView>.Instance.UpdateButtonOpenStatus(Singleton<MainBottomRightView>.Instance.btnSkill);
                SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnSkill, BeforeClickSkillViewButton);
                Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, string.Empty,true);
            }
            else
            {
                SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnSkill, BeforeClickSkillViewButton);
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
            }
        }
        private void BeforeClickSkillViewButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<SkillNewView>.Instance.AfterOpenGuideDelegate = delegate
            {
                //等待开屏动画完成再点按钮
                vp_Timer.In(0.5f, AfterOpenSkillView);
            };
        }
        private void AfterOpenSkillView()
        {
            // SetCurrentGuideButton must run first, because the arrow takes its position from
            // CurrentGuideButton.
            SetCurrentGuideButton(Singleton<SkillNewView>.Instance.btn_oneKeyUpGrade, BeforeClickSkillUpgradeButton);
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
        }
        private void BeforeClickSkillUpgradeButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void BeforeClickCloseButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
        private void BeforeClickLeftButton()
        {
           
        }
    }
}
