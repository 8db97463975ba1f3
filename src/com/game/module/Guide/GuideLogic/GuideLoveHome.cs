/*
 * Guides the player through four clicks: btnPersonalZone on the bottom-right main view,
 * GuideBtnTabZone in LoveView, btnHome in PersonalZoneView and btnBaby in LoveMainView. Each click
 * handler closes the current hint. Every handler but the last also registers the next method on
 * the next view's AfterOpenGuideDelegate. So each stage runs only after the previous button was
 * clicked and the next view has reported being open.
 */
using Assets.Scripts.com.game.module.Love;
using com.game.module.Love;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideLoveHome : GuideBase
    {
        public GuideLoveHome()
        {

        }

        public override void BeginGuide()
        {
            // SetCurrentGuideButton comes first, and the hint is then opened at
            // CurrentGuideButton's transform.
            SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnPersonalZone, BeforeClickZoneButton);
            //// 开启空间引导
            com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
        }

        /// <summary>
        /// 预览界面
        /// </summary>
        private void BeforeClickZoneButton()
        {
            ////         关闭view
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();

            ////        转场动画播放完后开启 完成按钮引导
            com.game.module.test.Singleton<LoveView>.Instance.AfterOpenGuideDelegate = AfterOpenLoveView;
        }

        private void AfterOpenLoveView()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<LoveView>.Instance.GuideBtnTabZone, BeforeClickLoveHomeToggle);
            //// 开启lovehomeitem引导
            com.game.module.test.Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, string.Empty);
        }

        /// <summary>
        /// 预览界面
        /// </summary>
        private void BeforeClickLoveHomeToggle()
        {
            //// 关闭引导
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            // The delegate is registered in the click handler, so AfterOpenPersonalZone runs only
            // once PersonalZoneView calls it.
            com.game.module.test.Singleton<PersonalZoneView>.Instance.AfterOpenGuideDelegate = AfterOpenPersonalZone;
        }

        /// <summary>
        /// 恋人空间首页
        /// </summary>
        void AfterOpenPersonalZone()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<PersonalZoneView>.Instance.btnHome, BeforeClickLoveHomeBtn);
            com.game.module.test.Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, string.Empty);
        }

        /// <summary>
        /// 预览界面2
        /// </summary>
        private void BeforeClickLoveHomeBtn()
        {
            ////        关闭引导
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            ////        转场动画播放完后开启 完成按钮引导
            com.game.module.test.Singleton<LoveMainView>.Instance.AfterOpenGuideDelegate = () =>
            {
                // Unlike the earlier stages, this one waits 0.2 seconds after LoveMainView opens
                // before targeting btnBaby.
                vp_Timer.In(.2f, () =>
                {
                    this.AfterOpenLoveHomeView();
                }, null);
            };
        }

        private void AfterOpenLoveHomeView()
        {
            // Closes any hint still showing before the last one is opened.
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            SetCurrentGuideButton(com.game.module.test.Singleton<LoveMainView>.Instance.btnBaby, end);
            ////        开启提示
            com.game.module.test.Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, string.Empty);
        }

        /// <summary>
        /// The final click handler closes the hint and registers no further delegate, which ends
        /// the guide.
        /// </summary>
        private void end()
        {
            //// 关闭引导
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
