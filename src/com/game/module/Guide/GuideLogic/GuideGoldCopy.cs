/*
 * Walks the player through three clicks as nested callbacks: btnLilian on the left main view, then
 * one item in ExperienceView, then btnFightNormal in DailyDungeonEnterView. Each stage sets the
 * guide target and shows a GuideView hint at it. For every stage but the last, the click callback
 * closes the hint and registers the next stage on the next view's after-open delegate. The stages
 * can only advance in this order, because each delegate is assigned only after the previous button
 * has been clicked.
 */
namespace com.game.module.Guide.GuideLogic
{
    public class GuideGoldCopy : GuideBase
    {
        public GuideGoldCopy()
        {

        }

        public override void BeginGuide()
        {
            ////         开启左侧连线 -- 点击副本按钮
            SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainLeftView>.Instance.btnLilian, () =>
            {
                ////         关闭view
                com.game.module.test.Singleton<GuideView>.Instance.CloseView();

                ////        转场动画播放完后开启 冒险面板 -- 开启冒险面板引导
                com.game.module.test.Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = () =>
                {
                    // Waits 0.1 seconds after ExperienceView reports it has opened before
                    // searching its items.
                    vp_Timer.In(0.1f, () =>
                    {
                        // If the item list is empty or no item has id 137, nothing is targeted and
                        // the guide stops here, with the first hint already closed.
                        for (int i = 0; i < com.game.module.test.Singleton<ExperienceView>.Instance.items.Count; i++)
                        {
                            if (com.game.module.test.Singleton<ExperienceView>.Instance.items[i].id == 137)
                            {
                                SetCurrentGuideButton(com.game.module.test.Singleton<ExperienceView>.Instance.items[i].btnUc, () =>
                                {
                                    ////        关闭引导
                                    com.game.module.test.Singleton<GuideView>.Instance.CloseView();

                                    ////     弹出副本选择面 -- 开启金币副本引导
                                    com.game.module.test.Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonEnterView>.Instance.AfterOpenGuideDelegate = () =>
                                    {
                                        // This last stage's click callback only closes the hint
                                        // and registers no further delegate, so the guide ends
                                        // here.
                                        SetCurrentGuideButton(com.game.module.test.Singleton<Assets.Scripts.com.game.module.DungeonEnter.DailyDungeonEnterView>.Instance.btnFightNormal, () =>
                                        {
                                            ////        点击进入副本 关闭引导
                                            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
                                        }, null);
                                        ////        开启提示
                                        com.game.module.test.Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideExploration_300"));
                                    };
                                }, null);
                                ////        开启提示
                                com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideAdventure_200"));
                                // break stops at the first matching item, so only one hint is
                                // opened even if more items share the id.
                                break;
                            }
                        }
                    }, null);
                };
            }, null);
            ////        开启提示
            com.game.module.test.Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, string.Empty);
        }
    }
}
