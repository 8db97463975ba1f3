/*
 * Guides quick completion of a reward task with up prompts. The prompts go to the task navigator
 * button, then the taken toggle if it is not already on, then the reward item in TaskView's left
 * grid, then the go button. Opening TaskView hands off through its AfterOpenGuideDelegate with a
 * 0.3 second delay, and the other steps chain directly.
 */
using Assets.Scripts.com.game.module.Task;
using com.game.module.Task;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideQuickFinishTask : GuideBase
    {
        public override void BeginGuide()
        {
            this.GuideOpenTaskView();
        }

        private void GuideOpenTaskView()
        {
            this.SetCurrentGuideButton(Singleton<TaskNavigator>.Instance.btnTaskView, this.BeforeClickTaskViewButton);
            Singleton<GuideView>.Instance.OpenUpGuide(this.CurrentGuideButton.transform);
        }

        private void BeforeClickTaskViewButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TaskView>.Instance.AfterOpenGuideDelegate = () =>
            {
                vp_Timer.In(0.3f, this.AfterOpenTaskView);
            };
        }

        private void AfterOpenTaskView()
        {
            // If the taken toggle is already on, the guide jumps straight to the task item;
            // otherwise it prompts the toggle first.
            if (!Singleton<TaskView>.Instance.togTaken.value)
            {
                this.SetCurrentGuideToggle(Singleton<TaskView>.Instance.togTaken, this.AfterOpenCanTakeView);
                Singleton<GuideView>.Instance.OpenUpGuide(this.CurrentGuideButton.transform);
            }
            else
            {
                this.GuideClickTask();
            }
        }

        private void AfterOpenCanTakeView()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Removes the toggle handler once it has fired, so switching the toggle later does not
            // run the task step again.
            this.RemoveToggleDelegate(Singleton<TaskView>.Instance.togTaken, this.AfterOpenCanTakeView);
            this.GuideClickTask();
        }

        private void GuideClickTask()
        {
            var guideButton = Singleton<TaskView>.Instance.GetLeftGridItemByType(TaskType.Reward);
            // If the grid has no reward task, the guide ends here.
            if (guideButton != null)
            {
                // The item handler sits in the third slot with null in the second, and it then
                // moves directly to the go button.
                this.SetCurrentGuideButton(guideButton, null, this.selectTaskType);
                Singleton<GuideView>.Instance.OpenUpGuide(this.CurrentGuideButton.transform);
            }
        }

        private void selectTaskType()
        {
            Singleton<GuideView>.Instance.CloseView();
            this.SetCurrentGuideButton(Singleton<TaskView>.Instance.btnGo, this.BeforeClickGoButton);
            Singleton<GuideView>.Instance.OpenUpGuide(this.CurrentGuideButton.transform);
        }

        private void BeforeClickGoButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
