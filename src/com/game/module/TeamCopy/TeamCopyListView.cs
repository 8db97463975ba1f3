/*
 * Lists open teams that the player can join. Opening the view requests the list from TeamCopyMode
 * at once and schedules repeated requests on a timer. When TeamCopyMode raises update code 12, the
 * teams in ListTeamList are drawn into a grid that reuses existing rows, adds rows from a template
 * and hides surplus ones. Each row's name carries its team and map ids, which the join button
 * reads back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.TeamCopy;
using com.net;
using Proto;
using PCustomDataType;

namespace Com.Game.Module.TeamCopy
{
    class TeamCopyListView : BaseView<TeamCopyListView>
    {
        UIGrid grid;
        GameObject goTemplate;
        GameObject goNoItem;
        UIScrollView sv;

        public override string url
        {
            get
            {
                return "UI/TeamCopy/TeamCopyListView.assetbundle";
            }
        }

        public override Boolean isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            base.Init();

            this.FindInChild<Button>("btn_close").onClick = delegate(UnityEngine.GameObject o) 
            {
                this.CloseView();
            };

            grid = this.FindInChild<UIGrid>("ScrollView/Grid");
            // The first grid child serves both as the template and as row 0, so it is reused like
            // any other row.
            goTemplate = FindChild("ScrollView/Grid/0");
            goNoItem = FindChild("noItem");
            goNoItem.SetActive(false);
            sv = this.FindInChild<UIScrollView>("ScrollView");
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            Singleton<TeamCopyMode>.Instance.GetTeamCopyList();
            // The first timed refresh comes 5 seconds after opening, and the large iteration count
            // keeps it repeating.
            vp_Timer.In(5f,teamCopyListViewUpdateList , 10000000, null);
        }
        private void teamCopyListViewUpdateList()
        {
            Singleton<TeamCopyMode>.Instance.GetTeamCopyList();
        }
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            vp_Timer.CancelAll("teamCopyListViewUpdateList");
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<TeamCopyMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<TeamCopyMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            // Only code 12 from TeamCopyMode redraws the list; other senders and codes are handled
            // by the base class alone.
            if (sender == Singleton<TeamCopyMode>.Instance && code == 12)
            {
                updateTeamList(Singleton<TeamCopyMode>.Instance.ListTeamList);
            }
        }

        void updateTeamList(List<PTeamListInfo> teams)
        {
            Int32 teamCount = teams.Count;
            Int32 rowCount = grid.transform.childCount;
            // Walks enough slots to cover both the data and the existing rows: e.g. 3 teams and 5
            // rows fill rows 0 to 2 and hide rows 3 and 4, while 6 teams and 4 rows fill rows 0 to
            // 3 and add two rows from the template.
            Int32 slotCount = Math.Max(teamCount, rowCount);

            goNoItem.SetActive(teamCount == 0);
            for (int i = 0; i < slotCount; ++i)
            {
                if (i >= rowCount)
                {//新增加Item，需要实例化
                    GameObject go = NGUITools.AddChild(grid.gameObject, goTemplate);
                    setInfo(go, teams[i]);
                }
                else if (i >= teamCount)
                {//多余的Item直接隐藏
                    grid.transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {//直接显示Item以及设置值
                    setInfo(grid.transform.GetChild(i).gameObject, teams[i]);
                }
            }

            grid.Reposition();

            // With fewer than seven teams the scroll view is reset to its start; otherwise the
            // current scroll position is kept.
            if (teamCount < 7)
            {
                sv.ResetPosition();
            }
        }

        void setInfo(GameObject go, PTeamListInfo vo)
        {
            go.SetActive(true);
            // The "teamId_mapId" name is the row's only link to its team; onJoin parses it back.
            go.name = vo.teamId+"_"+vo.mapId;

            NGUITools.FindInChild<UILabel>(go, "copyName").text = com.game.MapParser.Instance.GetMapName(vo.mapId);
            NGUITools.FindInChild<UILabel>(go, "leaderName").text = vo.name;
            NGUITools.FindInChild<UILabel>(go, "fight").text = vo.fightPoint.ToString();
            NGUITools.FindInChild<UILabel>(go, "num").text = vo.memberNum + "/" + vo.memberSum;

            NGUITools.FindInChild<Button>(go, "btn").onClick = onJoin;
        }

        void onJoin(GameObject go)
        {
            // Assumes the clicked button's parent is the row named in setInfo: a row named
            // "7_3001" sends AgreeInvite(7, 3001).
            string[] idParts = go.transform.parent.name.Split('_');
            Singleton<TeamCopyMode>.Instance.AgreeInvite(Convert.ToUInt32(idParts[0]), Convert.ToUInt32(idParts[1]));
        }

        
    }
}
