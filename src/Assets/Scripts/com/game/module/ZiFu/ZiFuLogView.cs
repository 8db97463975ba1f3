using System.Collections.Generic;
using com.game.module.test;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// The furnace's record: a defense tab and an attack tab (ZiFuLogType), each asking for the
    /// first page of its log (60_12), a row an entry with the other side's name, level and guild,
    /// its time and what was robbed ("none" for an empty page). Seeing the defense record clears the
    /// furnace's robbed tip.
    /// </summary>
    public class ZiFuLogView : BaseView<ZiFuLogView>
    {
        private UIToggle tabDefense;
        private GameObject template;
        private GameObject noneGo;
        private List<ZiFuRoleItemView> rows;

        public override string url
        {
            get { return "UI/ZiFu/ZiFuLogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            tabDefense = FindInChild<UIToggle>("tab/defense");
            tabDefense.onStateChange = state => { if (state) ShowLog(ZiFuLogType.defense); };
            FindInChild<UIToggle>("tab/attack").onStateChange = state => { if (state) ShowLog(ZiFuLogType.attack); };
            template = FindChild("list/grid/item");
            template.SetActive(false);
            noneGo = FindChild("list/none");
            noneGo.SetActive(false);
            rows = new List<ZiFuRoleItemView>();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ZiFuMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<ZiFuMode>.Instance.UPDATE_CODE_4)
            {
                ShowRows();
            }
        }

        /// <summary>A row an entry of the record received; the rows past it are hidden.</summary>
        private void ShowRows()
        {
            ZifuLogMsg_60_12 log = Singleton<ZiFuMode>.Instance.zifuLog;
            ZifuRoleItemType type = log.type == (byte)ZiFuLogType.defense ? ZifuRoleItemType.defenseLog : ZifuRoleItemType.attackLog;
            noneGo.SetActive(log.list.Count == 0);
            for (int i = 0; i < log.list.Count || i < rows.Count; i++)
            {
                if (i == rows.Count)
                {
                    rows.Add(new ZiFuRoleItemView(NGUITools.AddChild(template.transform.parent.gameObject, template), type));
                    rows[i].gameObject.name = i.ToString();
                }
                if (i < log.list.Count)
                {
                    rows[i].updateView(log.list[i].attackInfo, type);
                    // When, and what was robbed: each goods' name (its id where the config has no row) and count.
                    NGUITools.FindInChild<UILabel>(rows[i].gameObject, "time").text = global::com.game.utils.TimeUtil.GetTimemmddHhmm(log.list[i].time);
                    NGUITools.FindInChild<UILabel>(rows[i].gameObject, "robbed").text = string.Join(" ", log.list[i].robbedReward.ConvertAll(r => (global::com.game.manager.BaseDataMgr.instance.getGoodsVo(r.key)?.name ?? r.key.ToString()) + "x" + r.val));
                }
                else
                {
                    rows[i].gameObject.SetActive(false);
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Turning the tab on shows its log; a tab already on is shown directly.
            if (tabDefense.value)
            {
                ShowLog(ZiFuLogType.defense);
            }
            else
            {
                tabDefense.value = true;
            }
        }

        private void ShowLog(ZiFuLogType type)
        {
            if (type == ZiFuLogType.defense)
            {
                Singleton<ZiFuMode>.Instance.showDefenseTips = false;
            }
            Singleton<ZiFuControl>.Instance.RequestLog((byte)type, 1);
        }
    }
}
