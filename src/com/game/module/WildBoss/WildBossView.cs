/*
 * Lists every SysWildBossVo row as a WildBossItem, shows a countdown to the next activity hour and
 * marks defeated bosses. Init builds the rows once from the table and sets the first countdown.
 * Opening requests boss states from WildBossControl. When WildBossMode raises UPDATE_BOSS_STATE,
 * each row looks up its state in bossStateDic. Update refreshes the countdown about once a second
 * while the view is open.
 */
using UnityEngine;
using System.Collections.Generic;
using com.net;
using Proto;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.map;
using com.game.utils;
using com.game.manager;
using com.game.vo;
using com.game.data;


namespace com.game.module.WildBoss
{
    public class WildBossView : BaseView<WildBossView>
    {
        UILabel lab_countDown;
        ItemAsynCreater bossList;
        float lastRequestInfoListTime = -5f;

        List<SysWildBossVo> bossVOList;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return (int)CtrlType.WILD_BOSS;
            }
        }

        protected override void Init()
        {
            
            FindInChild<UIWidgetContainer>("rule").onClick =
                    delegate (GameObject e)
                    {
                        // The rules window is keyed by this view's panelID.
                        com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID, null);
                    };
                    

            lab_countDown = FindInChild<UILabel>("lab_countDown");
            bossList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("panel/grid"));
            bossList.itemTemplete = FindChild("panel/grid/item");

            bossVOList = BaseDataMgr.instance.GetDataListByType<SysWildBossVo>();
            for (int i = 0; i < bossVOList.Count; i++)
            {
                SysWildBossVo vo = bossVOList[i];
                // Items come from the pool by index. The index also picks each row's alternating
                // background.
                WildBossItem item = bossList.GetPoolItem<WildBossItem>(i);
                item.setInfo(vo,i);
            }

            // This first call also fills WildBossMode.actTimes, which Update needs to be non-null
            // before it refreshes.
            lab_countDown.text = Singleton<WildBossMode>.Instance.GetDownCountStr();

            bossList.Reposition();

        }

        protected override void HandleAfterOpenView()
        {
            Singleton<WildBossControl>.Instance.RequestBossStates();

        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WildBossMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only boss state updates are handled; other WildBossMode codes are ignored.
            if (code == WildBossMode.UPDATE_BOSS_STATE)
            {
                Dictionary<uint, uint> dic = Singleton<WildBossMode>.Instance.bossStateDic;
                foreach (var item in bossList.itemList)
                {
                    WildBossItem  bossItem = item.GetComponent<WildBossItem>();
                    uint state = 0;
                    // A boss missing from the dictionary keeps state 0, so its dead marker is
                    // hidden.
                    dic.TryGetValue((uint)bossItem.bossVO.id,out state);
                    bossItem.SetState(state);
                }

            }
        }

        /// <summary>
        /// Starts at -1 so the first Update after opening refreshes at once.
        /// </summary>
        float lastUpdateDownCountTime = -1f;

        public override void Update()
        {
            if (!IsOpened)
            {
                return;
            }

            // realtimeSinceStartup ignores time scale. The timestamp only advances when a refresh
            // actually ran, so a skipped frame retries on the next one.
            if (Time.realtimeSinceStartup - lastUpdateDownCountTime > 1)
            {
                if (lab_countDown != null && Singleton<WildBossMode>.Instance.actTimes != null)
                {
                    lab_countDown.text = Singleton<WildBossMode>.Instance.GetDownCountStr();
                    lastUpdateDownCountTime = Time.realtimeSinceStartup;
                }
            }
        }


       


    }
}
