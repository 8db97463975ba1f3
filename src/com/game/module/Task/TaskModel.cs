using System;
using System.Collections.Generic;
using System.IO;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.Task
{
    /// <summary>
    /// The player's tasks by id: those under way (from the server's PTaskDoing records) and those
    /// that can be accepted, with the daily counts of each type; and the task requests of module
    /// 6. dataUpdated codes: 7 the main task moved on, 10 the task list, 11 a task accepted or
    /// done, 13 the daily counts; dataUpdatedWithParam 12 carries the one TaskVo whose progress
    /// changed.
    /// </summary>
    public class TaskModel : BaseMode<TaskModel>
    {
        public const int UPDATE_MAIN_TASK = 7;
        public const int UPDATE_TASK_LIST = 10;
        public const int UPDATE_TASK_CHANGED = 11;
        public const int UPDATE_TASK_PROGRESS = 12;
        public const int UPDATE_TASK_COUNT = 13;

        public Dictionary<uint, TaskVo> TaskList = new Dictionary<uint, TaskVo>();
        /// <summary>Guild tasks accepted today.</summary>
        public int taskGuildCount;
        private List<PTaskCount> taskCounts = new List<PTaskCount>();

        public TaskVo CurrentMainTaskVo
        {
            get { return GetTaskVoByType(TaskType.Main); }
        }

        public TaskVo GetTaskVoById(uint taskId)
        {
            TaskVo vo;
            TaskList.TryGetValue(taskId, out vo);
            return vo;
        }

        /// <summary>The task of that type, one under way before one to accept.</summary>
        public TaskVo GetTaskVoByType(TaskType type)
        {
            TaskVo found = null;
            foreach (TaskVo vo in TaskList.Values)
            {
                if (vo.type == type && (found == null || found.Statu == TaskStatu.StatuUnAccept))
                {
                    found = vo;
                }
            }
            return found;
        }

        public List<TaskVo> GetDoingTaskList()
        {
            return Sorted(vo => vo.Statu != TaskStatu.StatuUnAccept);
        }

        public List<TaskVo> GetCanTakeTaskList()
        {
            return Sorted(vo => vo.Statu == TaskStatu.StatuUnAccept);
        }

        public List<TaskVo> GetTaskNavigatorList()
        {
            return Sorted(vo => true);
        }

        /// <summary>Tasks under way that are handed in at an NPC of their own (npcMid).</summary>
        public List<TaskVo> GetDoingTaskTZNPC()
        {
            return Sorted(vo => vo.Statu != TaskStatu.StatuUnAccept && vo.SysTaskVo != null && !string.IsNullOrEmpty(vo.SysTaskVo.npcMid));
        }

        private List<TaskVo> Sorted(Predicate<TaskVo> match)
        {
            List<TaskVo> tasks = new List<TaskVo>(TaskList.Values).FindAll(match);
            tasks.Sort(TaskUtil.TaskListSort);
            return tasks;
        }

        public bool HasCanTakeTask()
        {
            foreach (TaskVo vo in TaskList.Values)
            {
                if (vo.Statu == TaskStatu.StatuUnAccept && vo.CanTake)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The lowest level a task of that type asks for.</summary>
        public int GetTaskTypeOpenLv(TaskType type)
        {
            int lv = int.MaxValue;
            foreach (SysTask sys in BaseDataMgr.instance.GetDataListByType<SysTask>())
            {
                if (sys.type == (int)type)
                {
                    lv = Math.Min(lv, new TaskVo { TaskId = (uint)sys.taskId }.Level);
                }
            }
            return lv == int.MaxValue ? 1 : lv;
        }

        /// <summary>The step under way: the first track not yet done, else the last.</summary>
        public int GetCurrentPlanId(List<PTaskTrack> track)
        {
            int i = track.FindIndex(t => t.n < t.sum);
            return i >= 0 ? i : track.Count - 1;
        }

        /// <summary>The trace to an NPC given by the server, as "n.mapId.npcId"; empty for none.</summary>
        public string GetNpcTrace(uint npcId)
        {
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(npcId);
            return npc == null ? string.Empty : string.Format("n.{0}.{1}", npc.mapid, npcId);
        }

        /// <summary>Whether a task under way collects at this trap (a "t.kind.id" trace step).</summary>
        public bool IsCollection(uint trapId)
        {
            foreach (TaskVo vo in GetDoingTaskList())
            {
                string[] steps = TaskUtil.GetTraceInfo(vo).Split(',');
                string[] items = steps[Math.Min(vo.NpcTalkNum, steps.Length - 1)].Split('.');
                if (items.Length > 2 && items[0] == "t" && items[2] == trapId.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        // ---- filled by the task replies ----

        /// <summary>The whole list: the tasks under way and the ids of those that can be accepted.</summary>
        public void UpdateTaskList(List<PTaskDoing> doing, List<uint> canTake)
        {
            TaskList.Clear();
            foreach (uint id in canTake)
            {
                TaskList[id] = TaskVoFactory.CreateTaskVoUnAccepted(id);
            }
            foreach (PTaskDoing data in doing)
            {
                TaskList[data.taskId] = TaskVoFactory.CreateTaskVo(data);
            }
            DataUpdate(UPDATE_TASK_LIST);
        }

        /// <summary>A task accepted, or its progress changed.</summary>
        public void UpdateTask(PTaskDoing data)
        {
            bool isNew = !TaskList.ContainsKey(data.taskId) || TaskList[data.taskId].Statu == TaskStatu.StatuUnAccept;
            TaskVo vo = TaskVoFactory.CreateTaskVo(data);
            TaskList[data.taskId] = vo;
            if (isNew)
            {
                DataUpdate(UPDATE_TASK_CHANGED);
            }
            else
            {
                DataUpdateWithParam(UPDATE_TASK_PROGRESS, vo);
            }
        }

        /// <summary>A task handed in or given up; the next main task takes the navigator.</summary>
        public void RemoveTask(uint taskId)
        {
            TaskVo vo = GetTaskVoById(taskId);
            TaskList.Remove(taskId);
            DataUpdate(UPDATE_TASK_CHANGED);
            if (vo != null && vo.type == TaskType.Main)
            {
                DataUpdate(UPDATE_MAIN_TASK);
            }
        }

        public void UpdateTaskCount(List<PTaskCount> counts)
        {
            taskCounts = counts;
            foreach (TaskVo vo in TaskList.Values)
            {
                vo.taskCountInfo = taskCounts.Find(c => c.type == (byte)vo.type);
            }
            PTaskCount guild = taskCounts.Find(c => c.type == (byte)TaskType.Guild);
            taskGuildCount = guild == null ? 0 : guild.accept;
            DataUpdate(UPDATE_TASK_COUNT);
        }

        // ---- requests (module 6) ----

        private static void Send(byte cmd, Action<MemoryStream> write = null)
        {
            MemoryStream msdata = new MemoryStream();
            if (write != null)
            {
                write(msdata);
            }
            AppNet.gameNet.send(msdata, 6, cmd);
        }

        public void GetTaskInfo()
        {
            Send(1);
        }

        public void AccetpTask(uint taskId)
        {
            Send(2, ms => proto_util.writeUInt(ms, taskId));
        }

        public void CommitTask(uint taskId, byte choose = 0)
        {
            Send(3, ms => { proto_util.writeUInt(ms, taskId); proto_util.writeUByte(ms, choose); });
        }

        public void GiveUpTask(uint taskId)
        {
            Send(4, ms => proto_util.writeUInt(ms, taskId));
        }

        /// <summary>Finishes the runs left of a task type at once; way 1 from the navigator, 2 from the task window.</summary>
        public void RequsetFinishTaskQuickly(byte type, byte way)
        {
            Send(5, ms => { proto_util.writeUByte(ms, type); proto_util.writeUByte(ms, way); });
        }

        /// <summary>Takes the cards turned over in the task draw.</summary>
        public void RequestGetDrawAward(byte type, byte count)
        {
            Send(20, ms => { proto_util.writeUByte(ms, type); proto_util.writeUByte(ms, count); });
        }
    }
}
