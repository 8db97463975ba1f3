/*
 * Turns task trace strings into navigation text and into actions when a task is clicked. A trace
 * is a dot-separated string whose first item is a tag such as n, t, protect or fb, followed by a
 * map id, a target id and optional coordinates. GetTraceInfo picks which trace applies from the
 * task state, and both GetTaskDescribe and OnTaskClick split that trace and switch on its tag. A
 * click may first transform the player or spawn an escort NPC; both load asynchronously, and the
 * static flag _isChangingBody blocks further requests until a load callback or ResetStatus clears
 * it. Movement ends in DoMapMove, which walks on the current map or hands a path to AutoRoad for
 * another map.
 */
using UnityEngine;
using com.game.module.NpcDialog;
using com.game.vo;
using com.game.data;
using com.game.module.map;
using com.u3d.bases.display;
using com.game.module.effect;
using com.game.manager;
using System;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.effect;
using Com.Game.Module.Copy;
using Assets.Scripts.com.game.module.SilkRoad;
using com.game;
using com.game.utils;
using com.game.Public.Message;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.autoroad;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Shop;

namespace com.game.module.Task
{
    /// <summary>
    /// Every member except the empty constructor is static, so the three static fields are shared
    /// by every caller.
    /// </summary>
    public class TaskUtil
    {
        /// <summary>
        /// The task whose transformation is in progress. ChangeBodyCallback passes it back to
        /// OnTaskClick so navigation resumes once the new model has loaded. Only DoChangeBody sets
        /// it.
        /// </summary>
        private static TaskVo _taskVo;
        public static EventDelegate.Callback changeCallback;
        /// <summary>
        /// Busy flag shared by the transform, restore and escort-NPC flows. It is set before an
        /// asynchronous model load starts and cleared in ChangeBodyCallback, LoadProtectNpcCallback
        /// or ResetStatus. While it is true, DoChangeBody, DoCancelChangeBody, DoCreateProtectNpc
        /// and the transform branch of OnTaskClick do nothing.
        /// </summary>
        static bool _isChangingBody = false;

        public TaskUtil()
        { 
        }

        /// <summary>
        /// 得到显示在任务导航的文本.
        /// </summary>
        public static string GetTaskDescribe(TaskVo taskVo)
        {
            string key;
            string result = string.Empty;
            string[] items;

            // IsTaskGuildFirst also sets the dialog model's current NPC, so calling it just to
            // test the condition changes dialog state.
            if (IsTaskGuildFirst(taskVo))
            {
                key = GetTaskIsGuildFirst(taskVo);
                items = key.Split('.');
            }
            else
            {
                key = GetTraceInfo(taskVo);
                // subType 5 traces hold several comma-separated segments. For example, trace
                // "n.1.2,n.1.3" with NpcTalkNum 1 selects "n.1.3", giving items {"n","1","3"}.
                if (taskVo.SysTaskVo.subType == 5)
                {
                    // Once the task is finished or committable, the index is reset to 0 on the
                    // task itself. The first segment is then shown, and later callers also see 0.
                    if (taskVo.Statu == TaskStatu.StatuFinished || taskVo.CanCommit)
                    {
                        taskVo.NpcTalkNum = 0;
                    }
                    // NpcTalkNum must be below the segment count; a larger value throws an index
                    // error.
                    items = key.Split(',')[taskVo.NpcTalkNum].Split('.');
                }
                else
                {
                    if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 1)
                    {
                        items = key.Split('.');
                        // For finished subType 1 tasks, items[1] must be a goods id, and that
                        // item's name fills the localized template.
                        SysItemVo item = BaseDataMgr.instance.getGoodsVo(uint.Parse(items[1]));
                        return string.Format(LanguageManager.GetWord("TaskUtil_600"), item.name);
                    }

                    if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 9)
                    {
                        return LanguageManager.GetWord("TaskUtil_1500");
                    }

                    if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 10)
                    {
                        return LanguageManager.GetWord("TaskUtil_1600");
                    }

                    if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 12)
                    {
                        return LanguageManager.GetWord("TaskUtil_1700");
                    }

                    if (taskVo.Statu == TaskStatu.StatuFinished && taskVo.SysTaskVo.subType == 13)
                    {
                        // subType 13 names the NPC from the task's npcMid, not from the trace.
                        SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(taskVo.SysTaskVo.npcMid));
                        return string.Format(LanguageManager.GetWord("TaskUtil_1800"), npc.name);
                    }

                    // Branch tasks show the task name instead of the trace, with the suffix
                    // appended only when the task can be committed.
                    if (taskVo.type == TaskType.ZhiXian)
                    {
                        if (taskVo.CanCommit)
                        {
                            return taskVo.SysTaskVo.name + LanguageManager.GetWord("TaskUtil_3500");
                        }
                        return taskVo.SysTaskVo.name;
                    }
                    items = key.Split('.');
                }
            }

            // The switch covers the tags that produce text. Tags such as qh, which OnTaskClick
            // handles, and the empty item from an empty trace match no case and give empty text.
            switch (items[0])
            {
                case "t":
                    // Side effect: the trap id from items[2] is stored on the task. GetTrapDisplay
                    // parses the same item.
                    taskVo.ItemId = int.Parse(items[2]);
                    result = GetCollectionTaskDescribe(items, taskVo);
                    break;
                case "n":
                    result = GetFindNpcTaskDescribe(items);
                    break;
                case "tznpc":
                    {
                        // The NPC name comes from the task's npcMid; the trace items are not read
                        // here.
                        SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(taskVo.SysTaskVo.npcMid));
                        result = GetTzNpcTaskDescribe(npc.name);
                    }
                    break;
                case "protect":
                    result = GetProtectTaskDescribe(items);
                    break;
                case "fb":
                    result = GetFindCopyTaskDescribe(items);
                    break;
                case "fbjq":
                    result = GetMapEnterTaskDescribe(items);
                    break;
                case "zs":
                    result = GetFindFlowerzsTaskDescribe(items);
                    break;
                case "sd":
                    result = GetFindFlowersdTaskDescribe(items, taskVo);
                    break;
                case "gm":
                    result = GetFindGoodsTaskDescribe(items, taskVo);
                    break;
                case "hd":
                    result = GetFindActivityTaskDescribe(items, taskVo);
                    break;
                case "sh":
                    result = LanguageManager.GetWord("TaskUtil_1900");
                    break;
                case "cj":
                    result = LanguageManager.GetWord("TaskUtil_2000");
                    break;
                case "sr":
                    // Progress comes from the task's Num and Sum counters, not from the trace.
                    result = getSilkRoadDesc(taskVo);
                    break;
                case "pfb":
                case "jfb":
                case "kfb":
                    // The three copy tags share one renderer, and items[1] picks the copy name.
                    result = GetFindFbTaskDescribe(items, taskVo);
                    break;
            }
            return result;
        }

        private static string getSilkRoadDesc(TaskVo taskVo)
        {
            return string.Format(LanguageManager.GetWord ("TaskUtil_2100"), taskVo.Num, taskVo.Sum);
        }

        /// <summary>
        /// Expects an n trace and reads the NPC id from items[2]. An unknown NPC gives empty text.
        /// The [ffff00]...[-] markup colours the name in the label.
        /// </summary>
        private static string GetFindNpcTaskDescribe(string[] items)
        {
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[2]));
            if (npc == null)
            {
                return string.Empty;
            }
            return string.Format("{0} [ffff00]{1}[-]", LanguageManager.GetWord("TaskUtil_100"), npc.name);
        }

        private static string GetTzNpcTaskDescribe(string name)
        {
            return string.Format("{0} [ffff00]{1}[-]", LanguageManager.GetWord("TaskUtil_2200"), name);
        }

        private static string GetChangeTaskDescribe(string[] items)
        {
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[3]));
            if (npc == null)
            {
                return string.Empty;
            }
            return string.Format("{0} [ffff00]{1}[-]", LanguageManager.GetWord("TaskUtil_100"), npc.name);
        }

        /// <summary>
        /// Reads the escorted NPC id from items[1] of the raw protect trace, before OnTaskClick
        /// rewrites it.
        /// </summary>
        private static string GetProtectTaskDescribe(string[] items)
        {
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(items[1]));
            if (npc == null)
            {
                return string.Empty;
            }
            return string.Format("{0} [ffff00]{1}[-]", LanguageManager.GetWord("TaskUtil_2300"), npc.name);
        }

        private static string GetFindCopyTaskDescribe(string[] items)
        {
            // For fb traces, items[2] is looked up as a map id. The name is read directly, so the
            // id must exist in the map data.
            SysMapVo map = BaseDataMgr.instance.GetMapVo(uint.Parse(items[2]));
            return string.Format("{0} [00ff00]{1}[-]", LanguageManager.GetWord("TaskUtil_200"), map.name);
        }

        private static string GetMapEnterTaskDescribe(string[] items)
        {
            // fbjq traces carry the map id at items[1], the same item OnTaskClick passes to
            // changeScene.
            SysMapVo map = BaseDataMgr.instance.GetMapVo(uint.Parse(items[1]));
            return string.Format("{0} [00ff00]{1}[-]", LanguageManager.GetWord("TaskUtil_2400"), map.name);
        }

        private static string GetFindFlowerzsTaskDescribe(string[] items)
        {
            // zs traces carry the goods id at items[1].
            SysItemVo item = BaseDataMgr.instance.getGoodsVo(uint.Parse(items[1]));
            return string.Format("{0} [00ff00]{1}[-]", LanguageManager.GetWord("TaskUtil_300"), item.name);
        }

        private static string GetFindFlowersdTaskDescribe(string[] items, TaskVo vo)
        {
            SysItemVo item = BaseDataMgr.instance.getGoodsVo(uint.Parse(items[1]));
            // Once the task can be committed, template TaskUtil_400 wraps the verb and the item
            // name. Otherwise the coloured name simply follows the verb.
            if (vo.CanCommit)
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_400"), LanguageManager.GetWord("TaskUtil_500"), item.name);
            }
            return string.Format("{0} [00ff00]{1}[-]", LanguageManager.GetWord("TaskUtil_500"), item.name);
        }

        private static string GetFindGoodsTaskDescribe(string[] items, TaskVo vo)
        {
            // items[1] holds one goods id or one id per job, and jobs are taken as 1-based. For
            // example, with three ids and job 2, index 1 is used; with a single id, every job uses
            // index 0.
            int[] jobGoodsList = StringUtils.GetStringToInt(items[1]);
            int currentJobIndex = 0;
            if (jobGoodsList.Length > 1)
            {
                currentJobIndex += MeVo.instance.job - 1;
            }
            uint goodsId = (uint)jobGoodsList[currentJobIndex];
            string chooseCount = items[2];
            string goodsName = string.Empty;

            // Equipment and other goods sit in separate tables, so the id's class decides which
            // lookup supplies the name.
            if (GoodsConst.IsEquip(goodsId))
            {
                goodsName = BaseDataMgr.instance.getEquipVo(goodsId).name;
            }
            else
            {
                goodsName = BaseDataMgr.instance.getGoodsVo(goodsId).name;
            }

            // When finished, progress shows count of count. Otherwise it shows the live Num
            // against the required count in items[2]; for example, Num 1 and items[2] "3" give 1
            // of 3.
            return string.Format(LanguageManager.GetWord("TaskUtil_700"), 
                                                LanguageManager.GetWord("TaskUtil_800"), 
                                                goodsName, 
                                                vo.Statu == TaskStatu.StatuFinished ? chooseCount : vo.Num.ToString(), 
                                                chooseCount);
        }

        private static string GetFindActivityTaskDescribe(string[] items, TaskVo vo)
        {
            // items[1] is a guide-limit config id; progress again comes from Num and Sum.
            SysGuideLimitVo data = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(uint.Parse(items[1]));

			return string.Format ("{0} [00ff00]{1}({2}/{3})[-]",LanguageManager.GetWord ("TaskUtil_900"),data.name,vo.Num,vo.Sum);
        }

        private static string GetCollectionTaskDescribe(string[] items, TaskVo vo)
        {
            // The trap id sits at items[2]; progress is Num of Sum.
            SysTrapVo data = BaseDataMgr.instance.GetDataById<SysTrapVo>(uint.Parse(items[2]));
            return string.Format(LanguageManager.GetWord("TaskUtil_2500"), data.name, vo.Num.ToString(), vo.Sum.ToString());
        }

        private static string GetFindFbTaskDescribe(string[] items, TaskVo vo)
        {
            string fbname = string.Empty;
            // items[1] "0", "1" or "2" selects the copy name. Any other value leaves the name
            // empty, but the text is still formatted.
            switch (items[1])
            {
                case "0":
                    fbname = LanguageManager.GetWord("TaskUtil_1000");
                    break;
                case "1":
                    fbname = LanguageManager.GetWord("TaskUtil_1100");
                    break;
                case "2":
                    fbname = LanguageManager.GetWord("TaskUtil_1200");
                    break;
                default:
                    break;
            }
            // Non-main tasks that are ready to commit get the TaskUtil_1300 wording. Main tasks
            // always use TaskUtil_1400.
            if (vo.type != TaskType.Main && vo.CanCommit)
            {
                return string.Format(LanguageManager.GetWord("TaskUtil_1300"), fbname);
            }
            return string.Format(LanguageManager.GetWord("TaskUtil_1400"), fbname);
        }

        /// <summary>
        /// Resolves the scene object a trace points at, so auto-pathing can walk to it. It returns
        /// null for fb (GetMapPointDisplay returns null) and for any other tag. LocalMapMove then
        /// falls back to coordinates or gives up.
        /// </summary>
        public static BaseDisplay GetTaskDisplay(string[] items)
        {
            switch (items[0])
            {
                case "n":
                    return GetNpcDisplay(items);
                case "tznpc":
                    return GetServerNpc(items);
                case "fb":
                    return GetMapPointDisplay(items);
                case "t":
                    return GetTrapDisplay(items);
                default:
                    return null;
            }
        }

        private static NpcDisplay GetNpcDisplay(string[] items)
        {
            // The NPC id sits at items[2], the same position GetFindNpcTaskDescribe reads.
            uint npcId = uint.Parse(items[2]);
            return AppMap.Instance.GetNpcDisplay(npcId);
        }

        public static ServerNpcDisplay GetServerNpc(string[] items)
        {
            // Uses the same id position as n traces, but server NPCs are looked up by string key.
            uint npcId = uint.Parse(items[2]);
            return AppMap.Instance.GetServerNpc(npcId.ToString());
        }

        private static TrapDisplay GetTrapDisplay(string[] items)
        {
            // Trap ids are parsed as ulong to match the map's trap lookup.
            ulong trapId = ulong.Parse(items[2]);
            return AppMap.Instance.GetTrapDisplay(trapId);
        }

        private static MapPointDisplay GetMapPointDisplay(string[] items)
        {
            return null;
        }


        /// <summary>
        /// 获取主线任务追踪文本
        /// </summary>
        /// <param name="taskVo"></param>
        /// <returns></returns>
        public static string GetTraceInfo(TaskVo taskVo)
        {
			// Before acceptance the accept trace is used. A committable or finished task uses the
			// completion trace. Otherwise the unfinished trace is used, except for subType 13,
			// which uses the runtime npcTrace held on the task. Any other state gives empty, which
			// splits into a single empty item matching no tag.
			if(taskVo == null || taskVo.SysTaskVo == null)
			{
				return string.Empty;
			}
            string trace = string.Empty;
            switch (taskVo.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    trace = taskVo.SysTaskVo.trace_accept;
                    break;
                case TaskStatu.StatuAccepted:
                    if (taskVo.CanCommit)
                        trace = taskVo.SysTaskVo.trace_com;
                    else
                        if (taskVo.SysTaskVo.subType == 13)
                            trace = taskVo.npcTrace;
                        else
                            trace = taskVo.SysTaskVo.trace_uncom;
                    break;
                case TaskStatu.StatuFinished:
                    trace = taskVo.SysTaskVo.trace_com;
                    break;
            }
            return trace;
        }

        /// <summary>
        /// 获取任务服务器类型
        /// </summary>
        /// <param name="taskVo"></param>
        /// <returns>0=客户端任务 1=不需要通知服务器的对话任务 2=需要通知服务器的对话任务</returns>
        public static int GetTaskTriggerType(TaskVo taskVo)
        {
            // Only 0 or 2 are returned: 2 for accepted tasks and 0 for every other state.
            int type = 0;/*客户端任务*/
            if (taskVo.Statu == TaskStatu.StatuAccepted)
            {
                type = 2;
            }
            return type;
        }

        public static string GetTaskIsGuildFirst(TaskVo taskVo)
        {
            // Its NPC item matches the id IsTaskGuildFirst stores in the dialog model. It returns
            // null otherwise, so callers test IsTaskGuildFirst first, as GetTaskDescribe does.
            if (taskVo.SysTaskVo.type == 3 && taskVo.Statu == TaskStatu.StatuUnAccept)
            {
                return "n.10001.100101";
            }
            return null;
        }

        /// <summary>
        /// 公会问答任务
        /// </summary>
        /// <param name="taskVo"></param>
        /// <returns></returns>
        public static bool IsTaskGuildFirst (TaskVo taskVo)
        {
            // Applies the same test as GetTaskIsGuildFirst plus a zero guild task count. When
            // true, it also points the dialog model at the same NPC id as the fixed trace.
            if (taskVo.SysTaskVo.type == 3 && taskVo.Statu == TaskStatu.StatuUnAccept && Singleton<TaskModel>.Instance.taskGuildCount == 0)
            {
                Singleton<com.game.module.NpcDialog.NpcDialogModel>.Instance.CurrentNpcId = 100101;
                return true;
            }
            return false;
        }

        public static string GetNpcTalkAccept(SysTask task)
        {
			if(task == null)
			{
				return string.Empty;
			}
            // Per-job dialog: if the job-2 or job-3 text is blank or "0", every job gets
            // talk_accept_1. Otherwise jobs 1 to 3 get their own text, and any other job gets an
            // empty string.
            if (task.talk_accept_2 == "0" || task.talk_accept_2 == string.Empty
                || task.talk_accept_3 == "0" || task.talk_accept_3 == string.Empty)
            {
                return task.talk_accept_1;
            }
            byte myJob = MeVo.instance.job;
            if (myJob == 1)
                return task.talk_accept_1;
            if (myJob == 2)
                return task.talk_accept_2;
            if (myJob == 3)
                return task.talk_accept_3;
            return string.Empty;
        }

        /// <summary>
        /// Applies the same per-job fallback rule as GetNpcTalkAccept, using the completion dialog
        /// fields.
        /// </summary>
        public static string GetNpcTalkComplete(SysTask task)
        {
			if(task == null)
			{
				return string.Empty;
			}
            if (task.talk_com_2 == "0" || task.talk_com_2 == string.Empty
                || task.talk_com_3 == "0" || task.talk_com_3 == string.Empty)
            {
                return task.talk_com_1;
            }
            byte myJob = MeVo.instance.job;
            if (myJob == 1)
                return task.talk_com_1;
            if (myJob == 2)
                return task.talk_com_2;
            if (myJob == 3)
                return task.talk_com_3;
            return string.Empty;
        }

        /// <summary>
        /// Returns the localized category name for a task type. Unlisted types give an empty name,
        /// which still gets the suffix when AddSuffix is true.
        /// </summary>
        public static string GetTaskTypeDesc(TaskType type,bool AddSuffix = true)
        {
            string typeDesc = string.Empty;
            switch (type )
            {
                case TaskType.Main:
                    typeDesc = LanguageManager.GetWord("TaskUtil_2600");
                    break;
                case TaskType.Week:
                    typeDesc = LanguageManager.GetWord("TaskUtil_2700");
                    break;
                case TaskType.Guild:
                    typeDesc = LanguageManager.GetWord("TaskUtil_2800");
                    break;
                case TaskType.Map:
                    typeDesc = LanguageManager.GetWord("TaskUtil_2900");
                    break;
                case TaskType.Practice:
                    typeDesc = LanguageManager.GetWord("TaskUtil_3000");
                    break;
                case TaskType.Exp:
                    typeDesc = LanguageManager.GetWord("TaskUtil_3100");
                    break;
                case TaskType.Reward:
                    typeDesc = LanguageManager.GetWord("TaskUtil_3200");
                    break;
                case TaskType.SilkRoad:
                    typeDesc = LanguageManager.GetWord("TaskUtil_3300");
                    break;
                case TaskType.ZhiXian:
                    typeDesc = LanguageManager.GetWord("TaskUtil_3600");
                    break;
                default:
                    break;
            }
            return AddSuffix ? typeDesc + LanguageManager.GetWord("TaskUtil_3400") : typeDesc;           
        }

        public static string GetTaskTypeDesc(TaskVo vo, bool AddSuffix = true)
        {
            // Main tasks, silk-road tasks and tasks without count info show only the name. Others
            // append accepted over total, for example "(3/10)".
            if (vo.type == TaskType.Main || vo.type==TaskType.SilkRoad || vo.taskCountInfo == null)
            {
                return GetTaskTypeDesc(vo.type, AddSuffix);
            }
            else
            {
                return GetTaskTypeDesc(vo.type, AddSuffix) + string.Format("({0}/{1})", vo.taskCountInfo.accept, vo.taskCountInfo.total);
            }
        }
        

        /// <summary>
        /// Hands a path on another map to AutoRoad. With at least five items the target point is
        /// items[3], items[4]; otherwise 0,0 is passed. The target id in items[2] and the tag in
        /// items[0] go with it, so at least three items are required.
        /// </summary>
        private static void CrossMapMove(string[] items, uint taskTargetMapId)
        {
            
            if (items.Length >= 5)
            {
                AutoRoad.intance.moveTo(new RunPathVo(taskTargetMapId, float.Parse(items[3]), float.Parse(items[4]), items[2], items[0]), null);
            }
            else
            {
                AutoRoad.intance.moveTo(new RunPathVo(taskTargetMapId, 0, 0, items[2], items[0]), null);
            }
        }

        /// <summary>
        /// With coordinates (five or more items), it always starts a move and returns true. It
        /// walks to the display when one with a game object exists, else to point (items[3], 0,
        /// items[4]). Without coordinates, it moves only to such a display and returns false when
        /// there is none.
        /// </summary>
        private static bool LocalMapMove(string[] items)
        {
            
            if (items.Length >= 5)
            {
                BaseDisplay display = GetTaskDisplay(items);
                // A display whose GoBase is null has no game object to walk to, so the coordinates
                // are used instead.
                if (display == null || display.GoBase == null)
                    AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler, new Vector3(float.Parse(items[3]), 0, float.Parse(items[4])));
                else
                    AutoRoad.intance.moveTo(display);
                return true;
            }
            else
            {
                BaseDisplay display = GetTaskDisplay (items);

                if (display == null)
                {
                    return false;
                }

                if(display.GoBase == null)
                {
                    return false;
                }
                
                AutoRoad.intance.moveTo(display);
                return true;
            }
        }
        

        /**
         * 清除状态
         */
        public static void ResetStatus()
        {
            // Clears the busy flag so the next transform, restore or escort request is not
            // blocked. The stored task and route are left as they are.
            _isChangingBody = false;
        }

        /**
         * 是否变身任务.
         */
        public static bool IsChangeTask(TaskVo taskVo=null)
        {

            // While FollowLove is set, no task counts as a transformation task.
            if(MeVo.instance.FollowLove != null)
            {
                return false;
            }

            // Without an argument, the current main task is checked.
            if (taskVo == null)
            {
                taskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            }

			if (taskVo == null)
			{
				return false;
			}

            //接取任务以后才变身.
            if (taskVo.SysTaskVo.change.StartsWith("change_accept"))
            {
                // change_accept must be tested before the plain change prefix, because it also
                // starts with change. Such tasks count only after acceptance: Accepted or Finished
                // gives true, UnAccept gives false. Any other change prefix counts in every state.
                return taskVo.Statu != TaskStatu.StatuUnAccept;
            }

            //提交任务以后才还原.
            return taskVo.SysTaskVo.change.StartsWith("change");
        }

        /** 是否保护任务*/
        public static bool IsProtectTask()
        {
            // True when the trace for the current main task's present state begins with protect.
            TaskVo taskVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (taskVo == null)
            {
                return false;
            }
            string trace = GetTraceInfo(taskVo);
            return trace.StartsWith("protect");
        }

        private static bool CheckNeedChange(MeDisplay me)
        {
            if (MeVo.instance.ChangedBody)
            {
                return false;
            }
            return true;
        }

        /** 
         * 是否需要保护npc的任务
         */
        private static bool CheckNeedProtect(MeDisplay me, uint npcId)
        {
            // DoCreateProtectNpc gives the escort monster id 999999. If one already exists, no
            // second escort is spawned.
            if (AppMap.Instance.GetMonster (999999.ToString ()) != null) {
                return false;
            }

            // An escort is needed when the target NPC is absent or more than 1.5 units from the
            // player. Within 1.5 units, DoCreateProtectNpc moves without spawning.
            BaseDisplay npc = AppMap.Instance.GetNpc(npcId.ToString());
            if (npc == null)
            {
                return true;
            }
            return Vector3.Distance(me.GoBase.transform.position, npc.GoBase.transform.position) > 1.5f;
        }

        /// <summary>
        /// Starts the asynchronous transform for a task whose change config has the model id at
        /// items[1]. The flag and _taskVo are set before loading, so ChangeBodyCallback can clear
        /// the flag and resume OnTaskClick with the same task.
        /// </summary>
        public static void DoChangeBody(TaskVo taskVo)
        {
            MeDisplay me = AppMap.Instance.me;
            // Does nothing without a loaded player or while another load is pending.
            if (me == null || me.GoBase == null || _isChangingBody)
            {
                return;
            }
            _isChangingBody = true;
            _taskVo = taskVo;
            string[] items = taskVo.SysTaskVo.change.Split('.');
            uint modelId = uint.Parse(items[1]);
            DisplayCreater.SetMeVoChange(MeVo.instance, modelId, ChangeBodyCallback);
            me.ChangeBody(MeVo.instance, true, 0);


        }

        public static void DoCancelChangeBody()
        {
            MeDisplay me = AppMap.Instance.me;
            // Restoring is skipped while the current main task still counts as a transformation
            // task (IsChangeTask with no argument).
            if (me == null || me.GoBase == null || _isChangingBody || IsChangeTask())
            {
                return;
            }
            if (MeVo.instance.ChangedBody)
            {
                _isChangingBody = true;
                // Reuses ChangeBodyCallback, which clears the flag. If ChangedBody is false by
                // then, the follow effect and the replayed click are skipped.
                DisplayCreater.CheckChangeCard(MeVo.instance, ChangeBodyCallback);
                me.ChangeBody(MeVo.instance, MeVo.instance.ChangedBody, -1);
            }
        }

        /// <summary>
        /// Runs when the new model has loaded. It clears the busy flag and rebuilds the HUD for the
        /// new model. Only when the player is now transformed does it add follow effect "999" and
        /// replay OnTaskClick for _taskVo. That second click passes the transform check because
        /// ChangedBody is true, and goes on to navigation.
        /// </summary>
        private static void ChangeBodyCallback(BaseDisplay player)
        {
            _isChangingBody = false;
            PlayerMgr.InitPlayerHud(player as PlayerDisplay);

            if (MeVo.instance.ChangedBody)
            {
                EffectMgr.Instance.CreateMainFollowEffect("999", player.GoBase, Vector3.zero, true, null);
                OnTaskClick(_taskVo);
            }
        }

        /// <summary>
        /// items is the rewritten n trace, and npcId is the escort id taken from the original
        /// protect item. The escort is spawned as a monster only when CheckNeedProtect says one is
        /// needed; otherwise the move starts at once.
        /// </summary>
        public static void DoCreateProtectNpc(string[] items, string trace, uint npcId)
        {
            MeDisplay _me = AppMap.Instance.me;
            if (_me == null || _me.GoBase == null || _isChangingBody)
            {
                return;
            }
            if (CheckNeedProtect(_me, uint.Parse(items[2])))
            {
                MonsterVo monsterVo = new MonsterVo();
                monsterVo.isProtectTaskNpc = true;
                monsterVo.job = 10;
                monsterVo.monsterId = npcId;
                // CheckNeedProtect looks up this fixed id to avoid spawning a second escort.
                monsterVo.Id = 999999;
                monsterVo.Name = "npc_" + npcId;
                // The escort is placed half a unit beside the player, and the scene's z coordinate
                // goes into Y.
                monsterVo.X = AppMap.Instance.me.GoBase.transform.position.x - 0.5f;
                monsterVo.Y = AppMap.Instance.me.GoBase.transform.position.z + 0.5f;
                monsterVo.CurHp = 100000;

                monsterVo.ModelLoadCallBack = LoadProtectNpcCallback;

                // The flag blocks repeat clicks until LoadProtectNpcCallback runs, and _items
                // keeps the route for that callback.
                _isChangingBody = true;
                _items = items;
                DisplayCreater.CreateNpcToMonster(monsterVo);
            }
            else
            {
                DoMapMove(items);
            }
        }

        /// <summary>
        /// Route saved by DoCreateProtectNpc for LoadProtectNpcCallback. Only the latest request is
        /// kept.
        /// </summary>
        private static string[] _items;
        /// <summary>
        /// Once the escort model loads, it is marked with effect "999", the move to the trace
        /// target starts, and then the busy flag is cleared.
        /// </summary>
        private static void LoadProtectNpcCallback (BaseDisplay display)
        {
            EffectMgr.Instance.CreateMainFollowEffect("999", display.GoBase, Vector3.zero, true, null);
            DoMapMove(_items);
            _isChangingBody = false;
        }
        
        private static void DoMapMove(string[] items)
        {
            // items[1] is the target map id. On the current map, the main-task guide flag is
            // cleared and a local move is tried; any other map goes through CrossMapMove.
            uint mapid = uint.Parse(items[1]);
            if (mapid == MapParser.Instance.MapId)
            {
                Singleton<MapMode>.Instance.NeedGuideMainTask = false;
                if (LocalMapMove(items)==false)
                {
                    return;
                }
            }
            else
            {
                CrossMapMove(items, mapid);
            }
        }

        public static void AutoTask(uint taskId)
        {
            // Auto-running needs level 15 or above and no guide being shown.
            if (MeVo.instance.Level < 15)
                return;
            if (Singleton<com.game.module.Guide.GuideModel>.Instance.IsShowGuide)//如果正在执行引导则返回，不进行任何操作
                return;

            TaskVo taskVo = Singleton<TaskModel>.Instance.GetTaskVoById(taskId);
            if (taskVo != null)
            {
                // A committable shop task (subType 3) closes the shop first. This happens even
                // when the task panel is open, which then stops the auto-run.
                if (taskVo.SysTaskVo.subType == 3 && taskVo.CanCommit)//是否为商店类任务
                {
                    Singleton<ShopView>.Instance.CloseView();
                }
                if (Singleton<TaskDrawView>.Instance.IsOpened)//如果任务界面已经打开则返回，不进行任何操作
                    return;
                OnTaskClick(taskVo);
            }
        }

        public static void OnTaskClick(TaskVo taskVo)
        {
            // Each check below can end the click, in this order: scene change, pending or needed
            // transformation, level requirement, guild membership, and direct commit. Only after
            // all of them is the trace dispatched by tag.
            if (taskVo == null || Singleton<MapMode>.Instance.IsChangingScene)
            {
                return;
            }

            if (IsChangeTask(taskVo))
            {
                if (_isChangingBody)
                {
                    return;
                }
                if (MeVo.instance.ChangedBody == false)
                {
                    // Returns here; ChangeBodyCallback replays this click once the model has
                    // loaded.
                    DoChangeBody(taskVo);
                    return;
                }
            }

			int level = 1;
			// A level of "[]" means no requirement (level 1). Otherwise the first number parsed
			// from it is the minimum; for example, 20 against player level 18 opens the level-up
			// panel for 20.
			if(taskVo.SysTaskVo.level != "[]")
			{
            	level = StringUtils.GetStringToInt(taskVo.SysTaskVo.level)[0];
			}
            if (level > MeVo.instance.Level)
            {
                Singleton<NeedLevelUpPanel>.Instance.ShowPanel(level);
                return;
            }

            if (taskVo.type == TaskType.Guild && MeVo.instance.guildId == 0)
            {
                UIGuideConst.openByUIGuideID(7);
                return;
            }

            // Non-main tasks that can be committed are committed on click. The exceptions are
            // subTypes 3, 5, 11 and 12, which fall through to navigation.
            if (taskVo.type != TaskType.Main && taskVo.CanCommit && taskVo.SysTaskVo.subType != 3 
                && taskVo.SysTaskVo.subType !=5  && taskVo.SysTaskVo.subType != 11 && taskVo.SysTaskVo.subType != 12)
            {
                Singleton<TaskModel>.Instance.CommitTask(taskVo.TaskId, 0);
                return;
            }

            string trace = GetTraceInfo(taskVo);
            if (taskVo.SysTaskVo.subType == 5)
            {
                // For subType 5, only the segment at NpcTalkNum is followed, matching what
                // GetTaskDescribe shows.
                trace = GetTraceInfo(taskVo).Split(',')[taskVo.NpcTalkNum];
            }
            string[] items = trace.Split('.');
            switch (items[0])
            {
                // These tags share the map, target and coordinate layout that DoMapMove expects.
                case "n":
                case "t":
                case "tznpc":
                    DoMapMove(items);
                    break;
                case "fbjq":
                    uint mapData = uint.Parse(items[1]);
                    if (!Singleton<MapMode>.Instance.IsChangingScene)
                    {
                        
                        Singleton<MapMode>.Instance.changeScene(mapData);
                    }
                    break;
                case "protect":
                    // The escort NPC id is read before the rewrite. For example,
                    // "protect.7.1001.2001" keeps 7 as pNpcId and becomes "n.1001.2001", so
                    // DoCreateProtectNpc and DoMapMove see an n trace.
                    uint pNpcId = uint.Parse(items[1]);
                    trace = System.Text.RegularExpressions.Regex.Replace (trace, "protect\\.[0-9]+", "n");
                    items = trace.Split ('.');
                    DoCreateProtectNpc(items, trace, pNpcId);
                    break;
                case "fb":
                    // This flag is set before the copy opens; the local-map branch of DoMapMove
                    // clears it.
                    Singleton<MapMode>.Instance.NeedGuideMainTask = true;
                    uint copyId = uint.Parse(items[2]);
                    Singleton<CopyControl>.Instance.RunAndOpenCopy(copyId, false, true);
                    break;
                case "hd":
                    UIGuideConst.openByUIGuideID(int.Parse(items[1]));
                    break;
                case "qh":
                    Singleton<AlchemyView>.Instance.OpenStrengthenView(int.Parse(items[1]));
                    break;
                case "zs":
                    MessageManager.Show(LanguageManager.GetWord("TaskNavigator_600"));
                    break;
                case "sd":
                    MessageManager.Show(LanguageManager.GetWord("TaskNavigator_700"));
                    break;
                case "sh":
                    Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.LimitStore);
                    break;
                case "pfb":
                    Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.PERSON);
                    break;
                case "jfb":
                    Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.GUILD);
                    break;
                case "kfb":
                    Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.ACITIVE);
                    break;
                case "cj":
                    UIGuideConst.openByUIGuideID(11);
                    break;
                case "gm":
                    // Uses the same per-job goods selection as GetFindGoodsTaskDescribe.
                    int[] jobGoodsList = StringUtils.GetStringToInt(items[1]);
                    int currentJobIndex = 0;
                    if (jobGoodsList.Length > 1)
                    {
                        currentJobIndex += MeVo.instance.job - 1;
                    }
                    uint goodsId = (uint)jobGoodsList[currentJobIndex];
                    SysGuideProduct goodsConfig = BaseDataMgr.instance.GetDataById<SysGuideProduct>(goodsId);
                    if (goodsConfig != null)
                    {
                        int[] gotoInfo = StringUtils.GetArrayStringToInt(goodsConfig.guide_to);
                        if (gotoInfo.Length > 1 && gotoInfo[0] == 155) // 绑定和非绑定道具都购买
                        {
                            Singleton<ShopView>.Instance.BuyItem = goodsId;
                            // items[2] is the purchase count. It must fit a byte (0 to 255), or
                            // parsing throws.
                            Singleton<ShopView>.Instance.BuyCount = byte.Parse(items[2]);
                            AutoRoad.intance.MoveToNpc(100005, true);
                        }
                        else
                        {
                            // Any other guide target opens the view that shows how to get the
                            // goods.
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
                        }
                    }
                    else
                    {
                        // Without guide config for the goods, the same how-to-get view is opened.
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
                    }
                    break;
                case "sr":
                    // Silk-road tasks request the player's silk-road info instead of moving.
                    Singleton<SilkRoadControl>.Instance.GetInfo(MeVo.instance.Id, 1);
                    break;
                default:
                    break;
            }
        }

        public static int TaskListSort(TaskVo vo, TaskVo vo2)
        {
            // Comparison for sorting: lower weight comes first.
            return GetTaskWeight(vo) - GetTaskWeight(vo2);
        }

        public static int GetTaskWeight(TaskVo vo)
        {
            // Takeable tasks weigh their type value, and untakeable ones 100 more; a type whose
            // value is 2 weighs 2 or 102. Untakeable main tasks weigh int.MaxValue, and the TaskId
            // uint.MaxValue entry weighs int.MaxValue - 1. Those sort last and just before last.
            if (vo.TaskId == uint.MaxValue)
            {
                return int.MaxValue - 1;
            }

            //等级太低的主线任务显示在最后
            if (vo.type == TaskType.Main && !vo.CanTake)
            {
                return int.MaxValue;
            }

            return ((vo.CanTake ? 0 : 100) + (int)vo.type);
        }
    }
}
