/*
 * Guides the player from btnMrfl on the bottom-right main view to a button inside DailyGoalView.
 * The first click closes the hint and registers GuideGrowOpenViewCallback, so the second stage
 * runs only once that view calls it back.
 */
namespace com.game.module.Guide.GuideLogic
{
    public class GuideGrowGoal : GuideBase
    {
        public GuideGrowGoal()
        {

        }

        public override void BeginGuide()
        {
            //// 如果成长目标按钮隐藏
            com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.UpdateButtonOpenStatus(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnMrfl);
            SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnMrfl, () =>
            {
                ////        关闭view
                com.game.module.test.Singleton<GuideView>.Instance.CloseView();

                com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.GuideGrowOpenViewCallback = () =>
                {
                    // Waits 0.3 seconds after the callback before reading guideButton.
                    vp_Timer.In(0.3f, () =>
                    {
                        // If DailyGoalView has no guideButton by then, no second hint is shown and
                        // the guide ends with the first hint already closed.
                        if (com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.guideButton != null)
                        {
                            this.SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.DailyGoal.DailyGoalView>.Instance.guideButton, () =>
                            {
                                //// 点击成就升级按钮
                                com.game.module.test.Singleton<GuideView>.Instance.CloseView();
                            }, null);
                            ////        开启提示
                            com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
                        }
                    }, null);
                };
            }, null);
            ////        开启提示
            com.game.module.test.Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, string.Empty, true);
        }
    }
}
