/*
 * Fills the NPC dialog each time it opens, using NpcDialogModel's current NPC and TaskModel's task
 * list. It stores the task it found back in NpcDialogModel.CurrentTaskVo for the task button and
 * lets NpcFunctionView draw the function buttons. An unknown NPC id closes the view at once. While
 * open, the view listens to GuildMode so that the robber buttons follow UPDATE_ROBBER_INFO.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.Task;
using Com.Game.Module.Guild;
using UnityEngine;

namespace com.game.module.NpcDialog
{
    /// <summary>
    /// The dialog of the NPC in NpcDialogModel.CurrentNpcId: its name, its fixed words and its
    /// function buttons (NpcFunctionView); with a task at the NPC (CurrentTaskVo, the main task
    /// first), the task's talk and its button, which accepts it or hands it in. ServerNpcId is the
    /// map instance of the NPC, which the guild robber buttons use.
    /// </summary>
    public class NpcDialogView : BaseView<NpcDialogView>
    {
        public uint ServerNpcId;

        private UILabel labName;
        private UILabel labTalk;
        private NpcFunctionView functionView;
        private Button btnTask;

        public override string url
        {
            get { return "UI/NpcDialog/NpcDialogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            labName = FindInChild<UILabel>("name");
            labTalk = FindInChild<UILabel>("talk");
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            btnTask = FindInChild<Button>("btn_task");
            btnTask.onClick = OnTaskClick;
            functionView = new NpcFunctionView();
            functionView.buildView(FindChild("function"));
        }

        protected override void HandleAfterOpenView()
        {
            SysNpcVo vo = BaseDataMgr.instance.GetNpcVoById(Singleton<NpcDialogModel>.Instance.CurrentNpcId);
            if (vo == null)
            {
                CloseView();
                return;
            }
            labName.text = vo.name;
            labTalk.text = vo.fixspeak;
            TaskVo task = null;
            foreach (TaskVo t in Singleton<TaskModel>.Instance.TaskList.Values)
            {
                // Takes the first task with base data aimed at this NPC and lets any main task
                // replace it, so with a side task A and a main task B at the NPC, B is chosen. If
                // several main tasks match, the last one met wins.
                if (t.SysTaskVo != null && t.TargetNpcId == vo.unikey && (task == null || t.type == TaskType.Main))
                {
                    task = t;
                }
            }
            Singleton<NpcDialogModel>.Instance.CurrentTaskVo = task;
            if (task != null)
            {
                // An unaccepted task shows the accept talk, a task ready to hand in shows the
                // completion talk, and any other state shows the task's talk_uncom.
                labTalk.text = task.Statu == TaskStatu.StatuUnAccept ? TaskUtil.GetNpcTalkAccept(task.SysTaskVo) : task.CanCommit ? TaskUtil.GetNpcTalkComplete(task.SysTaskVo) : task.SysTaskVo.talk_uncom;
            }
            // The button shows only when there is something to do, accepting or handing in; a task
            // still in progress shows its talk without the button.
            btnTask.SetActive(task != null && (task.Statu == TaskStatu.StatuUnAccept || task.CanCommit));
            functionView.SetData(vo);
            functionView.ShowView();
            functionView.UpdateRobberButtonInfo();
        }

        private void OnTaskClick(GameObject go)
        {
            TaskVo task = Singleton<NpcDialogModel>.Instance.CurrentTaskVo;
            // Reached only through the button, which HandleAfterOpenView shows just for an
            // unaccepted or committable task, so the else branch hands the task in.
            if (task.Statu == TaskStatu.StatuUnAccept)
            {
                Singleton<TaskModel>.Instance.AccetpTask(task.TaskId);
            }
            else
            {
                Singleton<TaskModel>.Instance.CommitTask(task.TaskId);
            }
            // The dialog closes right after the request; the task's new state is not awaited here.
            CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += GuildUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= GuildUpdated;
        }

        private void GuildUpdated(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_ROBBER_INFO)
            {
                functionView.UpdateRobberButtonInfo();
            }
        }
    }
}
