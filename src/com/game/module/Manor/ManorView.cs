/*
 * Main manor screen. HandleAfterOpenView asks for the manor list. Each UPDATE_INFO event builds or
 * refreshes a ManorMap per map id in a centring grid, and an UPDATE_STATE event asks for the list
 * again. SelectMap runs whenever the grid centres on an entry. It picks the current map, sets
 * which widgets show from the map's status and whether the player's guild is in its vsList, and
 * resets the bid amount. OK then bids, opens side choice, or changes scene, depending on the
 * status. Update refreshes the countdown once per second.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using Com.Game.Module.Guild;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using com.game.data;
using com.game.utils;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.Public.Rules;

namespace com.game.module.Manor
{
    class ManorView : BaseView<ManorView>
    {
        UIGrid grid;

        GameObject mapMode;
        GameObject xiazhu;
        Button btn_ok;
        UILabel labFightTime;
        UILabel labTimeDesc;

        UILabel labGold;
        UILabel labUseGold;

        /// <summary>
        /// Map id to its list entry. mapIdList holds the same ids in the order they first arrived,
        /// and the left and right buttons step through that order.
        /// </summary>
        Dictionary<uint, ManorMap> mapDictionary = new Dictionary<uint, ManorMap>();
        List<uint> mapIdList = new List<uint>();

        UICenterOnChild centerOnChild;

        Button btnDecrease;
        Button btnIncrease;
        Button btn_l;
        Button btn_r;

        /// <summary>
        /// needGold is the minimum deposit for the current map's star. curGold is the bid shown,
        /// which moves in steps of one tenth of needGold.
        /// </summary>
        int needGold;
        int curGold;

        bool dataInit;
        UILabel labDesc;

        ManorMap curManorMap;

        /// <summary>
        /// This is the realtime point after which Update next refreshes the countdown.
        /// </summary>
        float nextTime = 0;

        public override string url
        {
            get
            {
                return "UI/Manor/ManorView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get { return 261; }
        }


        protected override void Init()
        {
            // The fields live on the singleton, so entries kept from an earlier build of the UI
            // are dropped before new ones are added.
            mapDictionary.Clear();
            mapIdList.Clear();
            dataInit = false;
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };

            FindInChild<UIWidgetContainer>("rule").onClick = (o) => {
                RulesView.instance.ShowWindow(panelID, null);
            };

            grid = FindInChild<UIGrid>("mapList/grid");

            centerOnChild = FindInChild<UICenterOnChild>("mapList/grid");
            centerOnChild.onCenterFinish = SelectMap;
            // The grid's first child is a hidden template. New map entries are cloned from it.
            mapMode = grid.transform.GetChild(0).gameObject;
            mapMode.SetActive(false);

            labDesc = FindInChild<UILabel>("desc");

            labGold = FindInChild<UILabel>("xiazhu/gold");
            labUseGold = FindInChild<UILabel>("xiazhu/numSelect/use_count/Label");
            btnDecrease = FindInChild<Button>("xiazhu/numSelect/btn_decrease");
            btnDecrease.onClick = onDecreaseCount;
            btnIncrease = FindInChild<Button>("xiazhu/numSelect/btn_increase");
            btnIncrease.onClick = onIncreaseCount;

            btn_l = FindInChild<Button>("lr/btn_l");
            btn_l.onClick = onLeft;
            btn_r = FindInChild<Button>("lr/btn_r");
            btn_r.onClick = onRight;
            
            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOk;

            labFightTime = FindInChild<UILabel>("fightTime");
            labTimeDesc = FindInChild<UILabel>("fightTime/timeDesc");

            xiazhu = FindChild("xiazhu");
        }

        void onRight(GameObject go)
        {
            int index = mapIdList.FindIndex(m => m == curManorMap.pManor.mapId);
            centerOnChild.CenterOn(mapDictionary[mapIdList[index+1]].gameObject.transform);
        }

        void onLeft(GameObject go)
        {
            int index = mapIdList.FindIndex(m => m == curManorMap.pManor.mapId);
            centerOnChild.CenterOn(mapDictionary[mapIdList[index - 1]].gameObject.transform);
        }

        void onDecreaseCount(GameObject go)
        {
            // The bid never goes below the deposit. With needGold 1000, the step is 100, so 1100
            // becomes 1000, and 1000 goes to 900 and is clamped back to 1000. Integer division
            // makes the step 0 when needGold is below 10.
            curGold -= needGold / 10;
            if (curGold < needGold)
            {
                curGold = needGold;
            }
            SetGuildFund();
        }

        void onIncreaseCount(GameObject go)
        {
            // Increasing has no upper limit here.
            curGold += needGold / 10;
            SetGuildFund();
        }

        void SelectMap()
        {
            // The centred entry's name is its map id, as set when the entry was created. Ids that
            // are not in the dictionary are ignored.
            uint mapId = uint.Parse(centerOnChild.centeredObject.name);

            if (!mapDictionary.ContainsKey(mapId))
            {
                return;
            }

            int index = mapIdList.FindIndex(m => m == mapId);
            

            //左右按钮状态
            btn_l.SetActive(index > 0);
            // Left shows unless the map is first in mapIdList. Right shows unless it is last.
            btn_r.SetActive(index < mapIdList.Count-1);

            curManorMap = mapDictionary[mapId];

            // join is true when the player's guild is one of the map's contenders.
            bool join = curManorMap.pManor.vsList.FindIndex(g => g == MeVo.instance.guildId) >= 0;


            // Status 1 shows only the bid panel and OK. For example, at status 2 without join,
            // only the description shows. At status 2 with join, the countdown and OK show.
            xiazhu.SetActive(curManorMap.pManor.status == 1);
            labFightTime.SetActive(curManorMap.pManor.status >= 2 && join);
            labDesc.SetActive((curManorMap.pManor.status == 0 || (curManorMap.pManor.status != 1 && !join) ));
            btn_ok.SetActive(curManorMap.pManor.status == 1 || (curManorMap.pManor.status != 0 && join));
            
            // The first matching case sets the texts. A map with no bid yet gets the
            // "ManorView_100" description before the status is checked further.
            if (curManorMap.pManor.status == 1)
            {
                btn_ok.isEnabled = true;
            }
            else if (curManorMap.pManor.auctionPrice <= 0)
            {
                labDesc.text = LanguageManager.GetWord("ManorView_100");
            }
            else if (!join && curManorMap.pManor.guildId != MeVo.instance.guildId)
            {
                labDesc.text = LanguageManager.GetWord("ManorView_200");
            }
            else if (curManorMap.pManor.status == 0)
            {
                if (curManorMap.pManor.guildId == MeVo.instance.guildId)
                {
                    labDesc.text = LanguageManager.GetWord("ManorView_300");
                }
                else
                {
                    labDesc.text = LanguageManager.GetWord("ManorView_400");
                }
            }
            else if(curManorMap.pManor.status == PCustomDataType.PManor.STATUS_SIDE)
            {
                labTimeDesc.text = LanguageManager.GetWord("ManorView_500");
                btn_ok.label.text = LanguageManager.GetWord("ManorView_600");
                btn_ok.isEnabled = true;
            }
            else if (curManorMap.pManor.status == PCustomDataType.PManor.STATUS_WAR_OPEN || curManorMap.pManor.status == PCustomDataType.PManor.STATUS_WAR_FINISH)
            {
                labTimeDesc.text = LanguageManager.GetWord("ManorView_700");
                btn_ok.label.text = LanguageManager.GetWord("ManorView_800");
                btn_ok.isEnabled = true;
            }
            else
            {
                labTimeDesc.text = LanguageManager.GetWord("ManorView_900");
                btn_ok.isEnabled = false;
                btn_ok.label.text = LanguageManager.GetWord("ManorView_1000");
                
            }

            SysRewardTerritoryWarVo vo = BaseDataMgr.instance.GetDataById<SysRewardTerritoryWarVo>(curManorMap.pManor.star);
            // The bid is reset to the deposit each time a map is selected. If the map already has
            // a bid, the amount starts at that price instead.
            curGold = needGold = vo.deposit;

            if (curManorMap.pManor.auctionPrice > 0)
            {
                curGold = (int)curManorMap.pManor.auctionPrice;
            }

            SetGuildFund();
        }

        public override void Update()
        {
            // realtimeSinceStartup is used for the one-second refresh.
            if (curManorMap != null && Time.realtimeSinceStartup > nextTime)
            {
                nextTime = Time.realtimeSinceStartup + 1f;
                labFightTime.text = curManorMap.GetCountdown();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Map id 0 is passed. The list comes back through ManorMode.OnInfo as UPDATE_INFO.
            Singleton<ManorControl>.Instance.GetInfo(0);
        }

        public void OnOk(GameObject obj)
        {
            // The action depends on status. Side choosing opens the leader dialog. An open war
            // enters the map's war scene. A finished war enters the fixed scene 62006. Status 1
            // bids curGold.
            if (curManorMap.pManor.status == PCustomDataType.PManor.STATUS_SIDE)
            {
                Singleton<ManorSelectDefView>.Instance.OpenView(curManorMap.pManor);
            }
            else if (curManorMap.pManor.status == PCustomDataType.PManor.STATUS_WAR_OPEN)
            {
                Singleton<com.game.module.map.MapMode>.Instance.changeScene(curManorMap.warMapId, false, 0, 0,curManorMap.pManor.mapId);
            }
            else if(curManorMap.pManor.status == PCustomDataType.PManor.STATUS_WAR_FINISH)
            {
                Singleton<com.game.module.map.MapMode>.Instance.changeScene(62006, false, 0, 0, curManorMap.pManor.mapId);
            }
            else if (curManorMap.pManor.status == 1)
            {
                Singleton<ManorControl>.Instance.Auction(curManorMap.pManor.mapId, (uint)curGold);
            }
        }

        #region CALLBACK
        public override void RegisterUpdateHandler()
        {
            Singleton<ManorMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            // Guild updates are heard so the fund label follows the guild's fund.
            Singleton<GuildMode>.Instance.dataUpdated += GuildModeUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ManorMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GuildMode>.Instance.dataUpdated -= GuildModeUpdated;
        }

        void GuildModeUpdated(object sender, int code)
        {
            if(code == Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO)
            {
                SetGuildFund();
            }
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == ManorMode.UPDATE_INFO)
            {
                List<PCustomDataType.PManor> manors = (List<PCustomDataType.PManor>)param;
                for (int i = 0; i < manors.Count; ++i)
                {
                    uint mapId = manors[i].mapId;
                    // An entry is built only for a map id not seen before. A grid child with that
                    // name is reused when one exists, otherwise the template is cloned. Data is
                    // set on every update.
                    if (!mapDictionary.ContainsKey(mapId))
                    {
                        GameObject mapObj = grid.gameObject.FindChild(mapId.ToString());
                        if (mapObj == null)
                        {
                            mapObj = NGUITools.AddChild(grid.gameObject, mapMode);
                        }
                        mapObj.name = mapId.ToString();
                        mapObj.SetActive(true);
                        // Clicking an entry only centres it. SelectMap then runs from the centring
                        // callback.
                        mapObj.GetComponent<UIWidgetContainer>().onClick = (o) =>
                        {
                            centerOnChild.CenterOn(mapObj.transform);
                        };

                        mapDictionary[mapId] = new ManorMap(mapObj, ManorMapOnClick);
                        mapIdList.Add(mapId);
                    }

                    mapDictionary[mapId].SetData(manors[i]);
                }

                grid.Reposition();

                // On the first list with more than one map, the grid centres on the second map.
                // Lists with one map are not centred here.
                if (!dataInit && manors.Count > 1)
                {
                    dataInit = true;
                    centerOnChild.CenterOn(mapDictionary[manors[1].mapId].gameObject.transform);
                }

                // SelectMap is called directly so the current selection picks up the new data even
                // when the centred entry does not change.
                SelectMap();
            }
            else if(code == ManorMode.UPDATE_STATE)
            {
                // A state change triggers a full list request instead of a local update.
                Singleton<ManorControl>.Instance.GetInfo(0);
            }
        }

        void SetGuildFund()
        {
            GuildBasicInfoMsg_31_6 msg = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // Nothing is shown until the guild's info with its other block is loaded.
            // GuildModeUpdated calls this again on UPDATE_GUILD_INFO.
            if (msg != null && msg.other != null)
            {
                labGold.text = msg.other.fund + "";
                labUseGold.text = curGold+"";
                // The amount turns green when it equals the map's current bid price and is white
                // otherwise.
                labUseGold.color = curGold==curManorMap.pManor.auctionPrice ? com.game.consts.ColorConst.GREEN_COLOR : com.game.consts.ColorConst.WHITE_COLOR;
            }

        }

        void ManorMapOnClick(PCustomDataType.PManor pManor)
        {
            // Clicking the map picture inside an entry opens the detail popup for that manor.
            Singleton<ManorInfoView>.Instance.OpenView(pManor);
        }
        #endregion
    }
}
