/*
 * Entry panel of the survive dungeon. On open it hides itself, asks SurviveDungeonControl for the
 * player's info and the rank list, and fills the rules text. SurviveDungeonMode's dataUpdated
 * event then routes UPDATE_INFO to the best time and free tries left, and UPDATE_RANK to the rank
 * rows, and the panel only becomes visible when rank data arrives. The enter button changes to
 * scene 97102 directly while free tries remain, otherwise only after a confirm showing the diamond
 * price.
 */
using com.game.manager;
using com.game.module.map;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.vo;
using Proto;
using System;
using com.game.data;
using UnityEngine;

namespace com.game.module.SurviveDungeon
{
    class SurviveDungeonEnterView:BaseView<SurviveDungeonEnterView>
    {
        public override string url
        {
            get { return "UI/SurviveDungeon/SurviveDungeonEnterView.assetbundle"; }
        }

        public override bool isDestroy{get{ return true; }}

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            // Also used by setRule as the key of the rules row.
            get { return 220; }
        }

        UIGrid grids;
        UILabel labelTips;
        UILabel labelBestTime;
        UILabel labelTimesLeft;
        GameObject goTemplate;

        protected override void Init()
        {
            base.Init();
            grids = FindInChild<UIGrid>("scrollView/grids");
            labelTips = FindInChild<UILabel>("tips");
            labelBestTime = FindInChild<UILabel>("bestTime");
            labelTimesLeft = FindInChild<UILabel>("timesLeft");
            // Row 0 is both the clone template and the first rank row.
            goTemplate = FindChild("scrollView/grids/0");
            FindInChild<Button>("btn_close").onClick = o => { CloseView(); };
            FindInChild<Button>("btnEnter").onClick = onEnter;
        }

        private void onEnter(GameObject o)
        {
            if (Singleton<SurviveDungeonMode>.Instance.HasFreeCount())
            {
                Singleton<MapMode>.Instance.changeScene(97102);
            }
            else
            {
                SysPriceVo price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4775);
                // Paid entries index the diamond price table, clamped to its last entry. Example:
                // TimesFree 3, EnterTimes 5, 3 prices: min(2, 5-3) = 2. Reaching this branch means
                // EnterTimes >= TimesFree, so the difference does not go below 0.
                int max = price.diam.Length-1;
                int index = (int)Math.Min(max,(Singleton<SurviveDungeonMode>.Instance.EnterTimes-Singleton<SurviveDungeonMode>.Instance.TimesFree));
                ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("SurviveDungeonEnterView_100"),price.diam[index]),"OK_CANCEL" ,()=>
                {Singleton<MapMode>.Instance.changeScene(97102); });
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Hidden until the UPDATE_RANK event shows it.
            gameObject.SetActive(false);
            Singleton<SurviveDungeonControl>.Instance.GetInfo();
            Singleton<SurviveDungeonControl>.Instance.GetRank();
            setRule();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<SurviveDungeonMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<SurviveDungeonMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // Only events from SurviveDungeonMode are handled; other senders go to the base class
            // alone.
            if (sender == Singleton<SurviveDungeonMode>.Instance)
            {
                if (code == SurviveDungeonMode.UPDATE_INFO)
                {
                    updateInfo();
                }
                else if(code==SurviveDungeonMode.UPDATE_RANK)
                {
                    gameObject.SetActive(true);
                    updateRank(Singleton<SurviveDungeonMode>.Instance.ListRank);
                }
            }
        }

        private void updateRank(System.Collections.Generic.List<PCustomDataType.PDungeonLiveRank> ranks)
        {
            int rowCount = grids.transform.childCount;
            int rankCount = ranks.Count;
            // Walks the larger of row and rank counts. Example: 3 rows and 5 ranks fill rows 0-2
            // and clone rows 3-4; 5 rows and 3 ranks hide rows 3-4.
            for (int slotCount=Math.Max(rowCount,rankCount),i=0;i<slotCount;i++ )
            {
                if (i>=rowCount)
                {
                    GameObject go = NGUITools.AddChild(grids.gameObject, goTemplate);
                    setInfo(go, ranks[i],i);
                }
                else if(i>=rankCount)
                {
                    // Surplus rows are hidden, not destroyed, so later updates can reuse them.
                    grids.transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setInfo(grids.transform.GetChild(i).gameObject, ranks[i], i);
                }
            }
            grids.Reposition();
        }

        private void setInfo(GameObject go, PCustomDataType.PDungeonLiveRank vo,int index)
        {
            // Alternates backgrounds by index: 0 gives "liebiaodi1", 1 gives "liebiaodi2".
            go.GetComponent<UISprite>().spriteName = "liebiaodi" + (index % 2 + 1);
            NGUITools.FindInChild<UILabel>(go, "rank").text = vo.pos.ToString();
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
            NGUITools.FindInChild<UILabel>(go, "time").text = vo.record+"s";
        }

        private void updateInfo()
        {
            labelBestTime.text = Singleton<SurviveDungeonMode>.Instance.BestTime + "s";
            // The uint difference wraps when EnterTimes exceeds TimesFree and the int cast turns
            // it negative, which Max clamps to 0. Example: 3 free and 5 entries give -2, shown as
            // 0.
            int timesLeft = Math.Max((int)(Singleton<SurviveDungeonMode>.Instance.TimesFree - Singleton<SurviveDungeonMode>.Instance.EnterTimes), 0);
            labelTimesLeft.text = timesLeft.ToString();
        }

        private void setRule()
        {
            SysGuideLimitVo data = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)panelID);
            labelTips.text = data.rules;
        }
    }
}
