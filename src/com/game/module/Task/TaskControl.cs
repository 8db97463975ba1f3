using com.game.module.effect;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace com.game.module.Task
{
    /// <summary>
    /// The task replies of module 6 that the tree has (the task draw) and the level-up effect,
    /// which waits while a task finish effect plays (IsFinishEfffectPlaying) and is then played
    /// from hasLevelUp.
    /// </summary>
    public class TaskControl : BaseControl<TaskControl>
    {
        /// <summary>The UI effect played on a level-up; no table names it, so the id is this one.</summary>
        private const string LevelUpEffectId = "levelup";

        public bool IsFinishEfffectPlaying;
        public bool hasLevelUp;

        protected override void NetListener()
        {
            AppNet.main.addCMD("1556", Fun_6_20);
        }

        private void Fun_6_20(INetData data)
        {
            TaskDrawRewardMsg_6_20 msg = new TaskDrawRewardMsg_6_20();
            msg.read(data.GetMemoryStream());
            Singleton<TaskDrawView>.Instance.OpenView(msg);
        }

        /// <summary>Plays the level-up effect; tasks whose level is now reached can be taken, so the list is shown again.</summary>
        public void LevelUp()
        {
            hasLevelUp = false;
            EffectMgr.Instance.CreateUIEffect(LevelUpEffectId);
            Singleton<TaskModel>.Instance.DataUpdate(TaskModel.UPDATE_TASK_LIST);
        }
    }
}
