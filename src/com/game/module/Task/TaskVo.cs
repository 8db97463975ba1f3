using com.game.data;
using com.game.manager;
using com.game.vo;
using PCustomDataType;

namespace com.game.module.Task
{
    /// <summary>
    /// One task of the player: its id and state from the server, its progress, and what its
    /// SysTask row says (type, required level, NPCs, icons).
    /// </summary>
    public class TaskVo
    {
        public uint TaskId;
        public TaskStatu Statu;
        /// <summary>The task's goal is met and it can be handed in.</summary>
        public bool CanCommit;
        public ushort Num;
        public ushort Sum;
        /// <summary>Index of the current step of a trace with several steps.</summary>
        public int NpcTalkNum;
        public string npcTrace;
        public uint RemainTime;
        /// <summary>Item id of a collection task, set while its description is built.</summary>
        public int ItemId;
        /// <summary>Accepted and total runs of the task's type today.</summary>
        public PTaskCount taskCountInfo;

        public SysTask SysTaskVo
        {
            get { return BaseDataMgr.instance.GetDataById<SysTask>(TaskId); }
        }

        public TaskType type
        {
            get { return SysTaskVo == null ? 0 : (TaskType)SysTaskVo.type; }
        }

        /// <summary>The repeatable-task row of the task's type.</summary>
        public SysDailyTaskVo SysDailyTask
        {
            get { return SysTaskVo == null ? null : BaseDataMgr.instance.GetDataById<SysDailyTaskVo>((uint)SysTaskVo.type); }
        }

        /// <summary>Required level: the first value of the level list, 1 for "[]".</summary>
        public int Level
        {
            get
            {
                string level = SysTaskVo == null ? "[]" : SysTaskVo.level.Trim('[', ']');
                return level.Length == 0 ? 1 : int.Parse(level.Split(',')[0]);
            }
        }

        public bool CanTake
        {
            get { return MeVo.instance.Level >= Level; }
        }

        /// <summary>The NPC effect id of the state: to accept, under way, or to hand in.</summary>
        public int TaskIcon
        {
            get
            {
                if (Statu == TaskStatu.StatuUnAccept)
                {
                    return SysTaskVo.accept_icon;
                }
                return CanCommit ? SysTaskVo.com_icon : SysTaskVo.uncom_icon;
            }
        }

        /// <summary>The NPC that gives the task until it is accepted, then the one that takes it back.</summary>
        public uint TargetNpcId
        {
            get { return Statu == TaskStatu.StatuUnAccept ? SysTaskVo.npcStart : SysTaskVo.npcEnd; }
        }
    }
}
