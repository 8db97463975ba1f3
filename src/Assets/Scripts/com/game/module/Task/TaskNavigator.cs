/*
 * Drives the on-screen task tracker. Init wires up the button, scroll view, item grid and guide
 * arrow, subscribes to TaskModel and RoleMode updates, and then asks TaskModel for task info.
 * SetAllTask rebuilds the list from TaskModel.GetTaskNavigatorList, reusing grid children and
 * naming each item after its task type number. The click handlers and UpdateTaskTextByVo later use
 * that name to find the task again. Data events either rebuild the whole list or refresh the text
 * of one item, and the class also places a TaskNpcEffect marker on the NPC named by the current
 * main task's trace string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.Task;
using com.game.module.test;
using Com.Game.Module.Manager;

namespace Assets.Scripts.com.game.module.Task
{
    /// <summary>
    /// OpenView, CloseView, SetAllTask and UpdateTaskTextByVo return early while gameObject is
    /// null, so they do nothing before Init has run.
    /// </summary>
    class TaskNavigator : Singleton<TaskNavigator>
    {
        private GameObject gameObject;
        public Button btnTaskView;         //任务按钮
        private GameObject taskItemTemplate;//任务模版
        private UIPanel scrollPanel; //任务面板
        private UIScrollView scrollView; //任务面板
        private UIGrid grid;      //任务列表容器
        private UISprite hhhd_canAccept;  //欢乐寒冬可接任务小提示
        /// <summary>
        /// The hint sprite shows only while this flag is true and TaskModel reports a takable task;
        /// clicking the tracker button sets the flag to false.
        /// </summary>
        private bool _canShowHHHDCanAccept = false;
        public GameObject taskGuide; //引导箭头
        public GameObject taskGuideEffectParent;  //特效
        private GameObject effectGo;
        public UIWidgetContainer sp_arrowTip; //更多箭头提示

        /// <summary>
        /// Replaced on each SetAllTask with the sorted navigator list; UpdateArrowTips bases its
        /// threshold on this list's count.
        /// </summary>
        private List<TaskVo> taskVOList = new List<TaskVo>();//任务列表缓存
        private TaskNpcEffect _lastNPCEffect = null;
        /// <summary>
        /// Together with _lastNPCEffect, remembers the marker placed last, so UpdateNpcTaskEffect
        /// can clear it when the target NPC changes.
        /// </summary>
        private uint _lastNPCId = 0;

        /// <summary>
        /// Seconds left in the countdown, decremented once per showZXTime tick; txtZhiXian is the
        /// label the countdown writes to.
        /// </summary>
        private int remainTime; //剩余时间
        private UILabel txtZhiXian;

        #region 初始化

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="obj"></param>
        public void Init(GameObject obj)
        {
            gameObject = obj;
            btnTaskView = gameObject.FindInChild<Button>("btnTask");
            // Clicking the tracker button clears the hint flag and hides the hint before opening
            // the task view on its taken tab.
            btnTaskView.onClick = delegate(GameObject e)
            {
                _canShowHHHDCanAccept = false;
                hhhd_canAccept.gameObject.SetActive(false);
                Singleton<TaskView>.Instance.OpenView(TaskView.TaskTogView.taken);
            };
            hhhd_canAccept = gameObject.FindInChild<UISprite>("btnTask/hhhd");

            sp_arrowTip = gameObject.FindInChild<UIWidgetContainer>("sp_arrowTip");
            sp_arrowTip.SetActive(false);

            scrollView = gameObject.FindInChild<UIScrollView>("ScrollView");
            scrollPanel = scrollView.GetComponent<UIPanel>();
            grid = gameObject.FindInChild<UIGrid>("ScrollView/Grid");
            // The first grid child serves as the template that SetAllTask clones when there are
            // more tasks than items, so the grid must start with at least one item.
            taskItemTemplate = grid.transform.GetChild(0).gameObject;

            // Re-skins the quick-finish button of every item already in the grid; later clones get
            // the change too, because the template is child 0 and is re-skinned here.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                GameObject child = grid.transform.GetChild(i).gameObject;
                var btn = child.FindInChild<Button>("quickly_finish");  //快速完成按钮
                if (btn.highLight != null)   //换按钮背景图
                {
                    btn.highLight.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    btn.highLight.spriteName = "100002";
                }
                if (btn.background != null)
                {
                    btn.background.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                    btn.background.spriteName = "100002";
                }
            }

            taskGuide = obj.FindChild("guide");
            taskGuideEffectParent = taskGuide.FindChild("GuideEffect");
            NGUITools.SetLayer(taskGuide.FindChild("GuideEffect"), LayerMask.NameToLayer("NGUI"));
            NGUITools.SetLayer(taskGuide.FindChild("Arrow"), LayerMask.NameToLayer("TopUI"));
            taskGuide.SetActive(false);

            RegisterEvent();
            // Handlers are registered before the task info request, so any update the request
            // raises already reaches DataUpdated.
            Singleton<TaskModel>.Instance.GetTaskInfo();

            // Dragging the list re-checks whether the more-below arrow should show.
            scrollView.onDragProcess = (delegate(Vector3 e) { UpdateArrowTips(); });
        }


        /// <summary>
        /// Showing the guide scrolls the list back to its start and freezes it by disabling the
        /// scroll view; hiding it re-enables scrolling. The arrow effect is loaded only when its
        /// container has no children yet.
        /// </summary>
        public void ShowGuide(bool value)
        {
            if (value) 
            {
                scrollView.ResetPosition();
                if (taskGuideEffectParent.transform.childCount <= 0)
                {
                    loadEffect(taskGuideEffectParent);
                }
            }
            scrollView.enabled = !value;
            taskGuide.SetActive(value);
        }

        /// <summary>
        /// Loads UI effect 30076 asynchronously and parents an instance under parent, named after
        /// the effect id; an earlier child with that name is destroyed first, so repeated loads
        /// replace the instance rather than stack it.
        /// </summary>
        private void loadEffect(GameObject parent)
        {
            string url = global::com.game.utils.UrlUtils.GetUIEffectUrl("30076");
            global::com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(url, (effectPrefab) =>
            {
                // The callback may arrive after the parent was destroyed, in which case nothing is
                // created.
                if (parent == null) return;
                if (null != effectPrefab)
                {
                    effectGo = parent.FindChild("30076");
                    if (effectGo != null)
                    {
                        UnityEngine.Object.Destroy(effectGo);
                        effectGo = null;
                    }
                    GameObject go = GameObject.Instantiate(effectPrefab) as GameObject;
                    global::com.game.module.effect.CommonEffectControler.DoGameObject(go, url);
                    NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
                    // The instance stays inactive while it is reparented and reset, and is
                    // activated last; the prefab's local scale is saved before reparenting and
                    // restored after it.
                    go.SetActive(false);
                    go.name = "30076";
                    Vector3 scale = go.transform.localScale;
                    go.transform.parent = parent.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = scale;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.SetActive(true);
                }
            }, null, true, true, false);
        }
        #endregion

        #region 任务列表
        /// <summary>
        /// 打开界面
        /// </summary>
        public void OpenView()
        {

            if(gameObject != null)
            {
                // RegisterEvent is also called from Init; the handlers are removed first so only
                // one copy stays registered.
                RemoveEvent();
                // Re-subscribing before the rebuild keeps the list in step with model events from
                // now on.
                RegisterEvent();
                gameObject.SetActive(MapParser.Instance.MapVo.type != 7 && MapParser.Instance.MapVo.type != 8 && MapParser.Instance.MapVo.type != 11 && MapParser.Instance.MapVo.type != 9);
                // Rebuilds without forcing the scroll back to the start; SetAllTask still resets
                // it when three or fewer tasks are listed.
                SetAllTask(false);
            }

        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void CloseView()
        {
            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }
        public override void Clear()
        {
            // Unsubscribes from the model events before the base singleton clear, so the handlers
            // no longer fire on this instance.
            RemoveEvent();
            base.Clear();
        }

        /// <summary>
        /// 重新显示所有任务
        /// </summary>
        public void SetAllTask(bool resetScrollView = false)
        {
            if (gameObject == null)
            {
                return;
            }

            // The tracker stays hidden on the map types that OpenView hides it on.
            gameObject.SetActive(MapParser.Instance.MapVo.type != 7 && MapParser.Instance.MapVo.type != 8 && MapParser.Instance.MapVo.type != 11 && MapParser.Instance.MapVo.type != 9);

            //隐藏所有任务
            for (int i = 0; i < grid.transform.childCount; ++i)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }

            // Items beyond the new count stay hidden; the loop below re-activates one item per
            // task.
            taskVOList = Singleton<TaskModel>.Instance.GetTaskNavigatorList();

            // Grid order follows TaskUtil.TaskListSort, not the order the model returned.
            taskVOList.Sort(TaskUtil.TaskListSort);
            hhhd_canAccept.gameObject.SetActive(_canShowHHHDCanAccept && Singleton<TaskModel>.Instance.HasCanTakeTask());

            for (int i = 0; i < taskVOList.Count(); i++)
            {
                TaskVo task = taskVOList[i];
                GameObject item;
                // Items are reused by index, and a template clone is added only when the list
                // outgrows the grid; items are hidden here but never removed.
                if (i < grid.transform.childCount)
                {
                    item = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    item = NGUITools.AddChild(grid.gameObject, taskItemTemplate);
                }
                item.SetActive(true);
                Button btnTask = item.FindInChild<Button>("btn_renwu");
                Button btnQuickFinish = item.FindInChild<Button>("quickly_finish");  //快速完成
                // Reset on every pass, because a reused item may still carry the previous task's
                // quick-finish state.
                btnQuickFinish.SetActive(false);
                btnQuickFinish.onClick = null;
                // A task id of uint.MaxValue marks a special entry: it gets the fixed name
                // meiribiwan, its button opens UI guide 60 instead of the task handling, and
                // UpdateTaskText gives it fixed texts.
                if (task.TaskId == uint.MaxValue)
                {
                    item.name = "meiribiwan";
                    btnTask.onClick = delegate(GameObject e) { UIGuideConst.openByUIGuideID(60); };
                }
                else
                {
                    // Naming the item after its numeric task type is what lets OnClickTask,
                    // OnQuicklyFinishClick and UpdateTaskTextByVo map an item back to its task.
                    item.name = task.SysTaskVo.type.ToString();
                    btnTask.onClick = OnClickTask;
                    // Quick finish is offered only for a daily task flagged finish that is not in
                    // the unaccepted state; weekly tasks also need a vip value of at least 15.
                    if (task.SysDailyTask != null && task.SysDailyTask.finish)
                    {
                        if (task.type == TaskType.Week && task.Statu != TaskStatu.StatuUnAccept)
                        {
                            if (global::com.game.vo.MeVo.instance.vip >= 15)
                            {
                                btnQuickFinish.SetActive(true);
                                btnQuickFinish.onClick = OnQuicklyFinishClick;
                            }
                        }
                        else if (task.Statu != TaskStatu.StatuUnAccept)
                        {
                            btnQuickFinish.SetActive(true);
                            btnQuickFinish.onClick = OnQuicklyFinishClick;
                        }
                    }
                }
                UpdateTaskText(task, item);
            }
            grid.Reposition();
            // The scroll view snaps back to the start on request or when the list is short enough;
            // otherwise the current scroll position is kept.
            if (resetScrollView || (taskVOList.Count() <= 3))
            {
                scrollView.ResetPosition();
            }
            UpdateArrowTips();
        }

        /// <summary>
        /// The more-below arrow shows only with four or more tasks, and only while the clip offset
        /// is above a threshold half a row past the overflowing rows. For example, 6 tasks with
        /// cellHeight 80 give -(80 × 2.5) = -200, so the arrow shows while clipOffset.y &gt; -200.
        /// </summary>
        private void UpdateArrowTips()
        {
            const int max_show_count = 4;
            if (taskVOList.Count >= max_show_count)
            {
                sp_arrowTip.SetActive(scrollPanel.clipOffset.y > -(grid.cellHeight * (taskVOList.Count - max_show_count + 0.5f)));
            }
            else
            {
                sp_arrowTip.SetActive(false);
            }
        }

        private void OnQuicklyFinishClick(GameObject go)
        {
            // The button's parent is the task item, whose name SetAllTask set to the task type
            // number; it is parsed back into the type for the request.
            byte type = byte.Parse(go.transform.parent.name);
            // The bag count of item 100002 chooses between the two confirm messages and catalogs.
            int items = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100002);
            string msg = string.Empty;
            string confirmCatalog = string.Empty;
            if (items <= 0)
            {
                msg = LanguageManager.GetWord("TaskNavigator_1000");
                confirmCatalog = "TaskQuickFinishUseDiam";
            }
            else
            {
                msg = LanguageManager.GetWord("TaskNavigator_1100");
                confirmCatalog = "TaskQuickFinishUseItem";
            }

            //弹出提示
            global::com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert2(msg, confirmCatalog, () =>
            {
                Singleton<TaskModel>.Instance.RequsetFinishTaskQuickly(type, 1);
            });

        }

        private void OnClickTask(GameObject go)
        {
            // Recovers the task type from the item name, as OnQuicklyFinishClick does.
            TaskType type = (TaskType)int.Parse(go.transform.parent.name);
            OnClickTask(type);
        }

        /// <summary>
        /// Takes a task type directly, logs a newbie step, lets TaskUtil handle the task, and hides
        /// the guide arrow, which also re-enables list scrolling.
        /// </summary>
        public void OnClickTask(TaskType type)
        {
            global::com.net.debug.StatisLog.SendNewbieStep(10060);
            TaskVo task = Singleton<TaskModel>.Instance.GetTaskVoByType(type);
            TaskUtil.OnTaskClick(task);
            ShowGuide(false);
        }
        #endregion

        #region NPC任务特效
        /// <summary>
        /// Attaches the marker to one display when the current main task's trace string points at
        /// it. The string is split on dots: "n.1001.5" gives n, 1001 and 5, which matches the
        /// display with id 5 when the current map is 1001.
        /// </summary>
        public void SetNpcTaskEffect(global::com.u3d.bases.display.BaseDisplay display)
        {
            if (display == null)
                return;
            if (display.GoBase == null)
                return;
            TaskVo task = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (task == null)
                return;

            string canDo = TaskUtil.GetTraceInfo(task);
            string[] canDoArray = canDo.Split('.');
            if (canDoArray[0] == "n")
            {
                uint npcMapId = uint.Parse(canDoArray[1]);
                if (npcMapId == MapParser.Instance.MapId && display.GetVo().Id == uint.Parse(canDoArray[2]))
                {
                    // AddMissingComponent reuses an existing TaskNpcEffect, so repeated calls
                    // update one marker instead of stacking several.
                    TaskNpcEffect effect = display.GoBase.AddMissingComponent<TaskNpcEffect>();
                    effect.Display = display;
                    effect.EffectId = task.TaskIcon;

                    _lastNPCId = npcMapId;
                    _lastNPCEffect = effect;
                }
            }
        }

        //更行npc任务特效
        public void UpdateNpcTaskEffect()
        {
            // Works out which NPC should carry the marker. An unaccepted task uses trace_accept,
            // an accepted task uses trace_com once it can be committed, and only NPCs on the
            // current map count; otherwise npcId stays 0.
            TaskVo task = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (task == null || task.SysTaskVo == null)
                return;
            uint npcId = 0;

            switch (task.Statu)
            {
                case TaskStatu.StatuUnAccept:
                    {
                        string canTask = task.SysTaskVo.trace_accept;
                        string[] canTaskArray = canTask.Split('.');
                        if (canTaskArray[0] == "n")
                        {
                            uint npcMapId = uint.Parse(canTaskArray[1]);
                            if (npcMapId == MapParser.Instance.MapId)
                            {
                                npcId = uint.Parse(canTaskArray[2]);
                            }
                        }
                        break;
                    }
                case TaskStatu.StatuAccepted:
                    if (task.CanCommit)
                    {
                        {
                            string canDo = task.SysTaskVo.trace_com;
                            string[] canDoArray = canDo.Split('.');
                            if (canDoArray[0] == "n")
                            {
                                uint npcMapId = uint.Parse(canDoArray[1]);
                                if (npcMapId == MapParser.Instance.MapId)
                                {
                                    npcId = uint.Parse(canDoArray[2]);
                                }
                            }
                        }
                    }
                    break;
            }

            // When the target has changed, the old marker is cleared by setting its effect id to
            // 0, which hides its effect; with npcId 0 no new marker is placed.
            if (_lastNPCId != npcId && _lastNPCEffect != null)
            {
                _lastNPCEffect.EffectId = 0;
                _lastNPCEffect = null;
            }

            if (npcId > 0)
            {
                // The NPC must already have a display on the map; if it has none, no new marker is
                // placed.
                var npcDisplay = AppMap.Instance.GetNpcDisplay(npcId);
                if (npcDisplay != null && npcDisplay.GoBase != null)
                {
                    TaskNpcEffect effect = npcDisplay.GoBase.AddMissingComponent<TaskNpcEffect>();
                    effect.Display = npcDisplay;
                    effect.EffectId = task.TaskIcon;

                    _lastNPCId = npcId;
                    _lastNPCEffect = effect;
                }
            }
        }
        #endregion

        #region 数据更新
        /// <summary>
        /// 刷新所有Vo的界面数据
        /// </summary>
        public void UpdateTaskTextByType(TaskType type)
        {
            UpdateTaskTextByVo(Singleton<TaskModel>.Instance.GetTaskVoByType(type));
        }


        /// <summary>
        /// 刷新指定Vo的界面数据
        /// </summary>
        /// <param name="task"></param>
        public void UpdateTaskTextByVo(TaskVo task)
        {
            //如果界面未打开,直接退出
            if (gameObject == null || task == null)
            {
                return;
            }

            gameObject.SetActive(MapParser.Instance.MapVo.type != 7 && MapParser.Instance.MapVo.type != 8 && MapParser.Instance.MapVo.type != 11 && MapParser.Instance.MapVo.type != 9);
            //更新任务列表

            GameObject taskItemObj = grid.gameObject.FindChild((int)task.type + "");

            if (taskItemObj == null)
            {
                return;
            }

            // A task whose type is not yet open at the player's level has its item hidden instead
            // of refreshed.
            if (task == null || global::com.game.vo.MeVo.instance.Level < Singleton<TaskModel>.Instance.GetTaskTypeOpenLv(task.type))
            {
                taskItemObj.SetActive(false);
                return;
            }

            taskItemObj.SetActive(true);
            UpdateTaskText(task, taskItemObj);
        }

        /// <summary>
        /// Writes the two labels of one item: the type line, or a countdown for subtype 17 of
        /// ZhiXian tasks, and the description. The description is replaced by the TaskNavigator_200
        /// text when the task cannot be taken yet, and for non-main tasks that text is formatted
        /// with the task level.
        /// </summary>
        private void UpdateTaskText(TaskVo task, GameObject taskItemGo)
        {
            // The labels are looked up before the null check, so taskItemGo has to be a real item.
            UILabel tipdesc = taskItemGo.FindInChild<UILabel>("tips");
            UILabel tiptext = taskItemGo.FindInChild<UILabel>("tips/tips");
            if (task == null || taskItemGo == null)
                return;
            if (task.TaskId == uint.MaxValue)
            {
                tiptext.text = LanguageManager.GetWord("TaskNavigator_1200");
                tipdesc.text = LanguageManager.GetWord("TaskNavigator_1300");
                return;
            }
            if (task.type == TaskType.ZhiXian && task.SysTaskVo.subType == 17)    // 制陷任务 倒计时
            {
                // Starting a countdown cancels any earlier one, so only the most recently
                // refreshed task of this kind keeps ticking.
                showZhiXianTime(tiptext, task, false);
            }
            else
            {
                tiptext.text = TaskUtil.GetTaskTypeDesc(task, true);
            }
            tipdesc.text = TaskUtil.GetTaskDescribe(task);

            if (task.type == TaskType.Main)
            {
                if (!task.CanTake)
                {
                    tipdesc.text = LanguageManager.GetWord("TaskNavigator_200");
                }
            }
            else
            {
                if (!task.CanTake)
                {
                    tipdesc.text = string.Format(LanguageManager.GetWord("TaskNavigator_200"), task.Level);
                }
            }
        }

        /// <summary>
        /// Both of these methods route to UpdateTaskTextByVo, so guild and main tasks refresh the
        /// same way as any other task.
        /// </summary>
        public void updateGuildText(TaskVo task)
        {
            UpdateTaskTextByVo(task);
        }
        public void updateMainTaskText(TaskVo task)
        {
            UpdateTaskTextByVo(task);
        }

        /// <summary>
        /// Full rebuild that keeps the current scroll position.
        /// </summary>
        public void UdpateAllText()
        {
            SetAllTask();
        }
        #endregion

        #region 事件
        /// <summary>
        /// Subscribes the same DataUpdated handler to both TaskModel and RoleMode, and DataUpdated
        /// tells them apart by sender. Each call adds the handlers again, so it is paired with
        /// RemoveEvent.
        /// </summary>
        private void RegisterEvent()
        {
            Singleton<TaskModel>.Instance.dataUpdated += DataUpdated;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TaskModel>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        private void RemoveEvent()
        {
            Singleton<TaskModel>.Instance.dataUpdated -= DataUpdated;
            Singleton<TaskModel>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// 数据更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        private void DataUpdated(object sender, int code)
        {
            // Every handled code leads to a full SetAllTask; any other code is ignored.
            if (sender == Singleton<TaskModel>.Instance)
            {
                if (code == 10)//任务数据更新
                {
                    SetAllTask();
                }
                else if (code == 11 || code == 13)//接受或完成任务
                {
                    SetAllTask();
                }
            }
            else if(sender == Singleton<Com.Game.Module.Role.RoleMode>.Instance)
            {
                // A level-up rebuilds the list, since item visibility in UpdateTaskTextByVo
                // depends on the player's level.
                if (code == Singleton<Com.Game.Module.Role.RoleMode>.Instance.PLAYER_UPGRADE_INFO)
                {
                    SetAllTask();
                }
            }
        }

        /// <summary>
        /// 带参数的数据更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        /// <param name="args"></param>
        private void DataUpdatedWithParam(object sender, int code, object args)
        {
            if (sender == Singleton<TaskModel>.Instance)
            {
                if (code == 12)//任务目标完成刷新任务描述
                {
                    // The cast uses as, so an argument that is not a TaskVo becomes null and
                    // UpdateTaskTextByVo returns at its null check.
                    TaskVo vo = args as TaskVo;
                    UpdateTaskTextByVo(vo);//只刷新这一个
                }
            }
        }
        #endregion

        #region 任务每分钟制陷倒计时

        /// <summary>
        /// isStop cancels the ticking and zeroes the remaining time. Otherwise the task's remaining
        /// seconds are copied and the label is remembered; more than one second left starts the
        /// tick chain, and anything less shows the TaskNavigator_1400 text instead.
        /// </summary>
        public void showZhiXianTime(UILabel txtTaskType, TaskVo vo, bool isStop = false)
        {
            if (isStop)
            {
                remainTime = 0;
                vp_Timer.CancelAll("showZXTime");
                return;
            }
            remainTime = (int)vo.RemainTime;
            txtZhiXian = txtTaskType;
            if (remainTime > 1)
            {
                showZXTime();
            }
            else
            {
                txtTaskType.text = LanguageManager.GetWord("TaskNavigator_1400");
            }
        }


        /// <summary>
        /// Each tick cancels pending showZXTime timers, decrements the time, writes the label and
        /// schedules itself one second later, so only one chain runs. With remainTime 3, the first
        /// call shows 2 seconds, the next shows 1, and the call that reaches 0 stops without
        /// scheduling another.
        /// </summary>
        private void showZXTime()
        {
            vp_Timer.CancelAll("showZXTime");
            remainTime--;

            if (txtZhiXian != null && remainTime > 0)
            {
                String timestr = global::com.game.utils.TimeUtil.GetTimeHhmmss(remainTime);
                txtZhiXian.text = LanguageManager.GetWord("TaskNavigator_1500") + "(" + timestr + ")";
                vp_Timer.In(1.0f, showZXTime);
            }
        }

        #endregion
    }
}
