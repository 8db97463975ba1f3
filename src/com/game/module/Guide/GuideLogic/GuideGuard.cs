/*
 * Guides the player from btnLilian on the left main view to the ExperienceView item with id 47,
 * which is scrolled into view first. The first click handler closes the hint and registers
 * ExperienceView's after-open delegate. That delegate calls AfterExperienceView 0.1 seconds later
 * to find the item. Clicking the item runs a handler that only closes the hint.
 */
namespace com.game.module.Guide.GuideLogic
{
    public class GuideGuard : GuideBase
    {
        public GuideGuard()
        {

        }

        public override void BeginGuide()
        {
            ////         开启左侧连线 -- 点击副本按钮
            SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainLeftView>.Instance.btnLilian, BeforeClickMainViewRoleButton);
            ////        开启提示
            com.game.module.test.Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideGuard_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            ////         关闭view
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();

            ////        转场动画播放完后开启 冒险面板 -- 开启竞技场引导
            com.game.module.test.Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = () =>
            {
                ////        ArenaItemUc动画结束后开启 竞技场ItemUc引导
                vp_Timer.In(.1f, () =>
                {
                    this.AfterExperienceView();
                }, null);
            };
        }

        /// <summary>
        /// Searches ExperienceView's items in order for id 47; if none matches, no second hint is
        /// shown.
        /// </summary>
        private void AfterExperienceView()
        {
            for (int i = 0; i < com.game.module.test.Singleton<ExperienceView>.Instance.items.Count; i++)
            {
                if (com.game.module.test.Singleton<ExperienceView>.Instance.items[i].id == 47)
                {
                    // The target is set and the hint opened only when CenterOnItem calls back, not
                    // during the loop.
                    com.game.module.test.Singleton<ExperienceView>.Instance.CenterOnItem(com.game.module.test.Singleton<ExperienceView>.Instance.items[i], () =>
                    {
                        SetCurrentGuideButton(com.game.module.test.Singleton<ExperienceView>.Instance.items[i].btnUc, BeforeClickActiveArenaButton);
                        ////        开启提示
                        com.game.module.test.Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideGuard_200"));
                    });
                    // The lambda captures the loop variable i. Breaking here leaves i at the
                    // matched index, so items[i] inside the later callback still refers to that
                    // item.
                    break;
                }
            }
        }


        private void BeforeClickActiveArenaButton()
        {
            ////        关闭view
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
        }
    }
}
