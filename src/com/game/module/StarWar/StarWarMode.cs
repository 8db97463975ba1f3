/*
 * Holds star-war state for the views: an end time built from the server's remaining seconds and a
 * task list sorted by taskId. After each change it raises UPDATE_START, UPDATE_TASK or
 * UPDATE_MESSAGE through DataUpdateWithParam.
 */
using com.game.module.test;
using System;
using System.Collections.Generic;
using com.game.module.Experience;

namespace com.game.module.StarWar
{

    class StarWarMode : BaseMode<StarWarMode>
    {
        public const byte UPDATE_START = 1;
        public const byte UPDATE_TASK = 2;
        public const byte UPDATE_MESSAGE = 3;

        /// <summary>
        /// EndTime starts at 0, so this is false until OnState runs; e.g. OnState(300) at realtime
        /// 100 gives EndTime 400, and this stays true until 400.
        /// </summary>
        public bool IsStart { get { return EndTime > UnityEngine.Time.realtimeSinceStartup; } }
        public float EndTime { get; private set; }

        public void OnState(UInt16 time)
        {
            EndTime = UnityEngine.Time.realtimeSinceStartup + time;
            // 279 is the same value StarWarView returns as its panelID.
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(279, IsStart));
            DataUpdateWithParam(UPDATE_START, null);
        }

        public List<PCustomDataType.PStarWarTask> Tasks { get; private set; }

        public void OnTask(List<PCustomDataType.PStarWarTask> tasks)
        {
            Tasks = tasks;
            Tasks.Sort((l, r) => l.taskId.CompareTo(r.taskId));
            DataUpdateWithParam(UPDATE_TASK, Tasks);
        }

        public void UpdateTask(List<PCustomDataType.PStarWarTask> tasks)
        {
            if(Tasks == null)
            {
                Tasks = tasks;
            }
            else
            {
                foreach (var sw in tasks)
                {
                    // Removing before adding makes each incoming entry replace the stored entry
                    // with that taskId; if the batch repeats an id, the later entry wins.
                    Tasks.RemoveAll((e) => e.taskId == sw.taskId);
                    Tasks.Add(sw);
                }
            }
            Tasks.Sort((l, r) => l.taskId.CompareTo(r.taskId));
            DataUpdateWithParam(UPDATE_TASK, Tasks);
        }

        public void OnShowMessage(string msg)
        {
            DataUpdateWithParam(UPDATE_MESSAGE, msg);
        }
    }
}
