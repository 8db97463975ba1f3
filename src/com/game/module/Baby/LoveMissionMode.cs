/*
 * Holds the love task list and the ids of claimed progress rewards. It applies updates from
 * LoveMissionControl, recomputes the ShowTips flag, and notifies listeners with DataUpdate codes
 * UPDATE_TASK or UPDATE_MISSION_REWARD.
 */
using com.game.module.test;
using Proto;
using System.Collections.Generic;
using PCustomDataType;
using com.game.manager;
using com.game.data;
using com.game.vo;

namespace com.game.module.Baby
{
    class LoveMissionMode : BaseMode<LoveMissionMode>
    {
        public const byte UPDATE_TASK = 1;
        public const byte UPDATE_MISSION_REWARD = 2;

        public List<PLoveTask> LoveTasks;

        public List<byte> propressRewardIds = new List<byte>();

        public override bool ShowTips
        {
            get
            {
                return base.ShowTips;
            }

            set
            {
                base.ShowTips = value;
            }
        }

        public void UpdateTask(LoveLoveTaskMsg_77_11 msg)
        {
            // A full message replaces the list. An incremental one replaces each task that has the
            // same id, or appends it. Incremental updates that arrive before any full list are
            // dropped.
            if (!msg.isUpdate)
            {
                LoveTasks = msg.list;
            }
            else if (LoveTasks != null)
            {
                foreach (PLoveTask lt in msg.list)
                {
                    LoveTasks.RemoveAll(o => o.id == lt.id);
                    LoveTasks.Add(lt);
                }
            }
            checkTips();
            DataUpdate(UPDATE_TASK);
        }

        public void UpdatePropressReward(List<byte> data)
        {            
            // Keeps the message's own list; later AddProgressReward calls append to it.
            propressRewardIds = data;
            checkTips();
            DataUpdate(UPDATE_MISSION_REWARD);
        }

        public void AddProgressReward(byte id)
        {
            propressRewardIds.Add(id);
            checkTips();
            DataUpdate(UPDATE_MISSION_REWARD);
        }

        /// <summary>
        /// 获取成就奖励.
        /// </summary>
        public uint[][] GetLoveMissionReward()
        {
            // Reward tiers come from row 1's add_reward. Each row is [required finished tasks,
            // item id, count].
            SysLoveTaskVo loveMissionRewardVo = BaseDataMgr.instance.GetDataById<SysLoveTaskVo>(1);
            return loveMissionRewardVo.add_reward;
        }


        public void checkTips()
        {
            // Counts tasks with ids 1..N, where N is the table size, whose fininshRoles has
            // exactly 2 entries. Tips turn on if an unclaimed tier's threshold is met. With 3
            // finished tasks, tiers 2 and 5, and tier 2 unclaimed, tips are true.
            ShowTips = false;
            if (Singleton<LoveMissionMode>.Instance.LoveTasks == null)
            {
                return;
            }
            uint[][] rewards = GetLoveMissionReward();
            byte value = 0;
            Dictionary<uint, object> missionsDic = BaseDataMgr.instance.GetDicByType<SysLoveTaskVo>();

            for (byte i = 1; i <= missionsDic.Count; i++)
            {
                PLoveTask v = Singleton<LoveMissionMode>.Instance.LoveTasks.Find(o=>o.id == i);
                if (v != null)
                {
                    if (v.fininshRoles.Count == 2)
                    {
                        value++;
                    }
                }

            }

            for (int j = 0; j < rewards.Length; j++)
            {
                // Claimed ids are compared with the tier threshold, so the threshold doubles as
                // the progress id.
                if (!propressRewardIds.Contains((byte)rewards[j][0]))
                {
                    if (value >= rewards[j][0])
                    {
                        ShowTips = true;
                        break;
                    }
                }
            }
        }
    }
}
