/*
 * Builds TaskVo objects from server task data or from a bare id and state, deriving the status and
 * commit flag; the unaccepted variant reuses that path, and the special task bypasses it.
 */
using System;
using com.game.module.test;
using UnityEngine;


namespace com.game.module.Task
{
    public class TaskVoFactory
    {
        public static TaskVo CreateTaskVo(PCustomDataType.PTaskDoing data)
        {
            TaskVo vo = CreateTaskVo(data.taskId, data.state);
            // Progress fields are read only from the first track entry and are left unset when the
            // track is empty.
            if (data.track.Count > 0)
            {
                vo.Num = data.track[0].n;
                vo.Sum = data.track[0].sum;
                vo.NpcTalkNum = Singleton<TaskModel>.Instance.GetCurrentPlanId(data.track);
                vo.npcTrace = Singleton<TaskModel>.Instance.GetNpcTrace(data.npcInfo);
                vo.RemainTime = data.remainTime;
            }
            return vo;
        }

        public static TaskVo CreateTaskVo(uint TaskId, byte state)
        {
            TaskVo vo = new TaskVo();
            vo.TaskId = TaskId;
            vo.Statu = TaskStatu.StatuAccepted;
            vo.CanCommit = state == 1;
            // State 1 marks a task as committable. Such a task becomes Finished unless its config
            // type is 1, in which case it stays Accepted.
            if (vo.SysTaskVo.type != 1 && vo.CanCommit)
            {
                vo.Statu = TaskStatu.StatuFinished;
            }
            return vo;
        }

        public static TaskVo CreateTaskVoUnAccepted(uint TaskId)
        {
            TaskVo vo = CreateTaskVo(TaskId, 0);
            // The status is overwritten after the base build, and CanCommit stays false because
            // state 0 is passed.
            vo.Statu = TaskStatu.StatuUnAccept;
            return vo;
        }

        public static TaskVo CreateSpecialTask()
        {
            // TaskId is set to the largest uint, and only the status and commit flag are set
            // besides it.
            return new TaskVo()
            {
                TaskId = UInt32.MaxValue,
                Statu = TaskStatu.StatuAccepted,
                CanCommit = false,
            };
        }
    }
}
