/*
 * Shows a couple-task panel inside a host panel: one row per task with a heart showing which
 * partner finished it, plus a reward slider with markers at task-count thresholds.
 * OpenView(UIPanel) stores the host panel before the base OpenView, and Init reparents under it
 * and builds the rows and reward markers. HandleAfterOpenView requests fresh task data from
 * LoveMissionControl. LoveMissionMode's dataUpdated then redraws: code 1 redraws the rows and
 * reward states, and code 2 redraws only the reward states. taskFinishNum is shared between them,
 * so UpdateInfo must run before UpdateRewardState for the states to use the current count.
 */
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using PCustomDataType;
using System.Collections.Generic;
using System;
using com.game.module.Love;

/**
 * @ClassName: LoveMissionView 
 * @Description: 情侣任务
 */
namespace com.game.module.Baby
{
    class LoveMissionView : BaseView<LoveMissionView>
    {
        public override string url
        {
            get { return "UI/Love/LoveMission.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get { return false;}
        }

        private UIGrid grid;
        private UISprite spXin;
        private UILabel labReward;
        private UILabel lab_finishNum;
        private UISlider slider;
        private ItemAsynCreater rewardCreater;
        private List<LoveMissionRewardItem> rewardItemList = new List<LoveMissionRewardItem>();
        private Button btn_lovezy;

        /// <summary>
        /// Task records keyed by id. UpdateInfo reads keys 1 through Count, so the ids must run
        /// without gaps from 1.
        /// </summary>
        private Dictionary<uint, object> loveTaskVos;
        private UIPanel parentPanel;

        protected override void Init()
        {
            // parentPanel must already be set through OpenView(UIPanel), because Init attaches to
            // it and resets the local transform.
            gameObject.transform.parent = parentPanel.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;

            // The view draws one depth above the host, and its list panel draws 10 above it so the
            // list stays on top of the view's own widgets.
            gameObject.GetComponent<UIPanel>().depth = parentPanel.depth + 1;
            NGUITools.FindInChild<UIPanel>(gameObject, "list").depth = parentPanel.depth + 10;

            grid = FindInChild<UIGrid>("list/Grid");
            spXin = FindInChild<UISprite>("xin");
            labReward = FindInChild<UILabel>("reward");
            lab_finishNum  = FindInChild<UILabel>("lab_finishNum");
            btn_lovezy = FindInChild<Button>("btn_lovezy");
            btn_lovezy.onClick = OnLovezy;
            slider = FindInChild<UISlider>("slider");
            rewardCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("slider/items"));
            rewardCreater.itemTemplete = FindChild("slider/items/0");
            loveTaskVos = BaseDataMgr.instance.GetDicByType<SysLoveTaskVo>();
            UpdateInfo();
            InitReward();
            ViewManager.UnRegister(this);
        }

        private void OnLovezy(GameObject obj)
        {
            if (MeVo.instance.loveId > 0)
            {
                Singleton<LoveView>.Instance.OpenView(LoveViewType.PersonalZone,MeVo.instance.loveId);
            }
        }

        public void OpenView(UIPanel parentPanel)
        {
            this.parentPanel = parentPanel;
            OpenView();
        }

        private void InitReward()
        {
            uint[][] rewards = Singleton<LoveMissionMode>.Instance.GetLoveMissionReward();
            float taskCount = loveTaskVos.Count;
            // Marker x positions are shifted by half the slider background width, so a threshold
            // of 0 sits at its left edge if the widget is centred.
            float xOffset = -slider.backgroundWidget.width / 2;
            for (int i = 0; i < rewards.Length; i++)
            {
                LoveMissionRewardItem item = rewardCreater.Add<LoveMissionRewardItem>();
                item.SetInfo(rewards[i]);
                Vector3 v = item.transform.localPosition;
                // The first element of each reward row is used as the task count where its marker
                // sits.
                float pos = rewards[i][0];
                // Example: with 10 tasks, a threshold of 5 and a width of 400, x = 5 / 10 × 400 −
                // 200 = 0, the middle of the slider.
                v.x = pos / taskCount * slider.backgroundWidget.width + xOffset;
                item.transform.localPosition = v;
                this.rewardItemList.Add(item);
            }
            UpdateRewardState();
        }

        /// <summary>
        /// Number of tasks both partners finished, counted by UpdateInfo and shown by
        /// UpdateRewardState.
        /// </summary>
        int taskFinishNum = 0;  //完成任务数量
        protected override void HandleAfterOpenView()
        {
            Singleton<LoveMissionControl>.Instance.GetLoveTaskInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoveMissionMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoveMissionMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == 1)
            {
                UpdateInfo();
                UpdateRewardState();
            }
            else if (code == 2)
            {
                UpdateRewardState();
            }
        }

        private void UpdateInfo()
        {
            taskFinishNum = 0;
            float totalReward = 0f;
            float finishReward = 0f;
            GameObject item = null;
            // Rows are named "1", "2" and so on. The first row found is the template for any
            // missing row, so row "1" must exist in the prefab.
            for (byte i = 1; i <= loveTaskVos.Count; i++)
            {
                Transform t = grid.transform.Find(i.ToString());
                if (item == null)
                {
                    item = t.gameObject;
                }
                if (t == null)
                {
                    // A missing row is cloned from the template, and it is given the template's
                    // scale and its task-number name so later refreshes find it.
                    t = NGUITools.AddChild(grid.gameObject, item).transform;
                    t.name = i.ToString();
                    t.localScale = item.transform.localScale;
                }
                UILabel lab = NGUITools.FindInChild<UILabel>(t.gameObject, "label");
                SysLoveTaskVo vo = loveTaskVos[i] as SysLoveTaskVo;
                lab.text = vo.desc;
                totalReward += vo.reward;

                UISprite sp = NGUITools.FindInChild<UISprite>(t.gameObject, "xin");
                // The server task is matched by id, and no match means neither partner has
                // finished it.
                PLoveTask task = Singleton<LoveMissionMode>.Instance.LoveTasks.Find(o => (o.id == i));
                if (task != null)
                {
                    // Two finishing roles mean both partners are done: the heart is full and the
                    // task counts toward finished tasks and earned reward.
                    if (task.fininshRoles.Count == 2)
                    {
                        taskFinishNum++;
                        finishReward += vo.reward;
                        sp.fillAmount = 1;
                        lab.color = ColorConst.Color2_color;
                    }
                    else if (task.fininshRoles[0] == MeVo.instance.Id)
                    {
                        sp.fillAmount = 0.5f;
                        sp.invert = false;
                        lab.color = ColorConst.Color3_color;
                    }
                    else
                    {
                        sp.fillAmount = 0.5f;
                        sp.invert = true;
                        lab.color = ColorConst.Color3_color;
                    }
                }
                else
                {
                    sp.fillAmount = 0;
                    lab.color = ColorConst.Color3_color;
                }

            }

            grid.Reposition();

            // The big heart fills by the share of reward earned, for example 30 of 120 gives 0.25.
            spXin.fillAmount = finishReward / totalReward;
            labReward.text = finishReward.ToString();
            // The slider shows the share of tasks finished, for example 3 of 10 gives 0.3.
            slider.value = ((float)taskFinishNum / loveTaskVos.Count);
        }

        /// <summary>
        /// 更新奖励状态
        /// </summary>
        private void UpdateRewardState()
        {
            lab_finishNum.text = LanguageManager.GetWord("LoveMissionView_100")+taskFinishNum;
            int index = rewardItemList.Count;
            // Each marker takes one of three states: below its threshold it cannot be claimed, a
            // threshold listed in propressRewardIds is already claimed, and otherwise it can be
            // claimed.
            while (--index> -1)
            {
                LoveMissionRewardItem item = rewardItemList[index];
                if (taskFinishNum < item.needFinishNum)
                {
                    item.status = StatusReward.canNotGet;
                }
                else if (Singleton<LoveMissionMode>.Instance.propressRewardIds.IndexOf((byte)item.needFinishNum) > -1)
                {
                    item.status = StatusReward.hadGet;
                }
                else
                {
                    item.status = StatusReward.Get;
                }

            }
        }
    }
}
