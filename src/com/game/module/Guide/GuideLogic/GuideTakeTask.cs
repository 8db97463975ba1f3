/*
 * Guides the player from the task navigator button into the task window, onto the can-take tab,
 * and to its go button. The window's after-open hook waits 0.3 seconds before the tab step. Each
 * click callback closes the current arrow before the next one is set.
 */
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.module.Task;
using com.game.module.Task;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTakeTask : GuideBase
    {
        public GuideTakeTask()
        {
        }
        public override void BeginGuide()
        {
            GuideOpenTaskView();
        }
        private void GuideOpenTaskView()
        {
            SetCurrentGuideButton(Singleton<TaskNavigator>.Instance.btnTaskView, BeforeClickTaskViewButton);
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
        }
        private void BeforeClickTaskViewButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TaskView>.Instance.AfterOpenGuideDelegate = delegate
            {
                //等待开屏动画完成再点按钮
                vp_Timer.In(0.3f, AfterOpenTaskView);
            };
        }
        private void AfterOpenTaskView()
        {
            // When the taken tab is on, the can-take toggle is pointed at first. Otherwise that
            // step runs at once.
            if (Singleton<TaskView>.Instance.togTaken.value)
            {
                SetCurrentGuideToggle(Singleton<TaskView>.Instance.togCanTake, AfterOpenCanTakeView);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
            }
            else
            {
                AfterOpenCanTakeView();
            }
        }
        private void AfterOpenCanTakeView()
        {
            Singleton<GuideView>.Instance.CloseView();
            // The toggle callback is removed whichever way this step was reached, so switching
            // tabs later does not restart it.
            RemoveToggleDelegate(Singleton<TaskView>.Instance.togCanTake, AfterOpenCanTakeView);
            SetCurrentGuideButton(Singleton<TaskView>.Instance.btnGo, BeforeClickGoButton);
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
        }
        private void BeforeClickGoButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
