using System.Collections.Generic;
using System.IO;
using com.game.module.effect;
using com.game.module.test;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace com.game.module.Task
{
    /// <summary>
    /// The task replies of module 6 and the level-up effect, which waits while a task finish
    /// effect plays (IsFinishEfffectPlaying) and is then played from hasLevelUp. The tree has a
    /// reply class for the task draw only; the others are read from the structs: 6.1 a PTaskDoing
    /// list (tasks under way), a u32 list (ids that can be accepted), a PTaskCount list (the daily
    /// counts); 6.2 one PTaskDoing (a task accepted or its progress); 6.3 and 6.4 the u32 id of
    /// a task handed in or given up.
    /// </summary>
    public class TaskControl : BaseControl<TaskControl>
    {
        /// <summary>The UI effect played on a level-up; no table names it, so the id is this one.</summary>
        private const string LevelUpEffectId = "levelup";

        public bool IsFinishEfffectPlaying;
        public bool hasLevelUp;

        protected override void NetListener()
        {
            AppNet.main.addCMD("1537", Fun_6_1);
            AppNet.main.addCMD("1538", Fun_6_2);
            AppNet.main.addCMD("1539", Fun_6_3);
            AppNet.main.addCMD("1540", Fun_6_3);
            AppNet.main.addCMD("1556", Fun_6_20);
        }

        private void Fun_6_1(INetData data)
        {
            MemoryStream stream = data.GetMemoryStream();
            List<PTaskDoing> doing = new List<PTaskDoing>();
            List<uint> canTake = new List<uint>();
            List<PTaskCount> counts = new List<PTaskCount>();
            PTaskDoing.readLoop(stream, doing);
            proto_util.readLoopUInt(stream, canTake);
            PTaskCount.readLoop(stream, counts);
            Singleton<TaskModel>.Instance.UpdateTaskList(doing, canTake);
            Singleton<TaskModel>.Instance.UpdateTaskCount(counts);
        }

        private void Fun_6_2(INetData data)
        {
            PTaskDoing task = new PTaskDoing();
            task.read(data.GetMemoryStream());
            Singleton<TaskModel>.Instance.UpdateTask(task);
        }

        /// <summary>A task handed in (6.3) or given up (6.4).</summary>
        private void Fun_6_3(INetData data)
        {
            Singleton<TaskModel>.Instance.RemoveTask(proto_util.readUInt(data.GetMemoryStream()));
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
