/*
 * Builds the tower main panel from the state held in ClimbTowerMode. Init looks up the widgets and
 * collects the grid's child items, sorted left to right. It then wires the buttons and runs
 * UpdateTowerStatus once. UpdateTowerStatus announces pending gains and chooses between the
 * restart and sweep buttons. It fills slots 1 to 9 with the map chain of the current stage, places
 * the role and handles the chest in slot 10. Finally it springs the scroll panel so the role item
 * sits near the left edge. It runs again whenever the mode raises its reset-times update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using Proto;
using com.game.consts;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.Mall;


namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerMainView : BaseView<ClimbTowerMainView>
    {
        private Button btnClose;
        private Button btnExchange;
        private Button btnRestart;
        private Button btnMopup;
        private Button btnReward;

        private UIScrollView mScrollView;
        private UILabel labCurLayer;
        private UILabel labLvl;
        private UILabel labRemainCnt;
        private UILabel labCurHp;
        private UISlider hpBar;

        private GameObject grid;
        private GameObject goStart;
        private GameObject goEnd;
        /// <summary>
        /// Grid items in ascending local x after InitItemList. UpdateTowerStatus fills slots 1 to 9
        /// from the table, uses slot 0 only for the role and indexes slot 10 as the chest, so the
        /// grid needs at least eleven children.
        /// </summary>
        private List<ClimbTowerItem> itemList;
        private const float delta = 50f;
        private const float gapLX = -1734f;
        private const float gapMX = -902.5f;
        private const float gapRX = -32f;
        private int moveCount = 0;
        private float targetPosX = 0f;
        /// <summary>
        /// False during the UpdateTowerStatus call made inside Init and true after it.
        /// ClimbTowerView checks it before registering the update handler, and UpdateTowerStatus
        /// uses it to choose how the current map item is set.
        /// </summary>
        public bool isInit = false;
        private char[] layerChar = new char[] { '一', '二', '三', '四', '五', '六', '七', '八', '九' };

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public ClimbTowerMainView()
        {
        }

        public void Init()
        {
            // Cleared first so that the refresh inside Init runs with isInit false.
            isInit = false;
            itemList = new List<ClimbTowerItem>();

            btnClose = FindInChild<Button>("btn_close");
            btnExchange = FindInChild<Button>("btn_dhjl");
            btnRestart = FindInChild<Button>("btn_cxks");
            btnMopup = FindInChild<Button>("btn_yjsd");
            btnReward = FindInChild<Button>("btn_ljjl");

            mScrollView = FindInChild<UIScrollView>("Items");
            labCurLayer = FindInChild<UILabel>("curLayer/label");
            labLvl = FindInChild<UILabel>("curLayer/lvl");
            labRemainCnt = FindInChild<UILabel>("remain");
            FindInChild<Button>("rule").onPress = delegate(GameObject go, bool state)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(19);
            };
            labCurHp = FindInChild<UILabel>("hp/txt");
            hpBar = FindInChild<UISlider>("hp/hpBar");

            grid = FindChild("Items/Grid");
            goStart = FindChild("Items/start");
            goEnd = FindChild("Items/end");

            InitItemList();

            btnClose.onClick = CloseOnClick;
            btnRestart.onClick = RestartOnClick;
            // The sweep button sends the mode's Mopup request, not a restart.
            btnMopup.onClick = RestartOnPup;
            btnReward.onClick = ShowReward;
            btnExchange.onClick = ExchangeOnClick;

            UpdateTowerStatus();

            isInit = true;
        }

        private void InitItemList()
        {
            for (int i = 0; i < grid.transform.childCount; ++i)
            {
                // Children are looked up by the names "0", "1", …, so each child must be named by
                // its index. AddMissingComponent keeps any component already present. The final
                // order comes from the x sort below, not from the names.
                ClimbTowerItem item = grid.transform.Find(i.ToString()).gameObject.AddMissingComponent<ClimbTowerItem>();
                item.gameObject.AddMissingComponent<Button>().onClick = ChallengeOnClick;
                itemList.Add(item);
            }
            itemList.Sort(SortItem);
        }

        /// <summary>
        /// A null record clears both labels. Otherwise the layer label gets the mode's full name
        /// and the level label gets the level of the record's map.
        /// </summary>
        private void UpdateCurLayer(SysThroughVo tv)
        {
            if (tv == null)
            {
                labCurLayer.text = string.Empty; ;
                labLvl.text = string.Empty;
                return;
            }
            labCurLayer.text = ClimbTowerMode.Instance.GetFullName(tv);
            // map_id goes through its string form to get the uint key for the map table.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(uint.Parse(tv.map_id.ToString()));
            labLvl.text = LanguageManager.GetWord("ClimbTowerMainView_900")+ mapVo.lvl;
        }

        private int SortItem(ClimbTowerItem a, ClimbTowerItem b)
        {
            // Ascending x, so index 0 is the leftmost slot.
            return a.transform.localPosition.x.CompareTo(b.transform.localPosition.x);
        }

        private void CloseOnClick(GameObject go)
        {
            ClimbTowerControl.Instance.CloseClimbTowerView();
        }

        private void RestartOnPup(GameObject go)
        {
            ClimbTowerMode.Instance.Mopup();
        }

        private void RestartOnClick(GameObject go)
        {
            // A positive price shows the paid message with the price placed between two localized
            // parts. A zero price shows the free message. Both call ResetTower on OK and do
            // nothing on cancel.
            if (ClimbTowerMode.Instance.Price > 0)
            {
                ConfirmMgr.Instance.ShowCommonAlert(
                    LanguageManager.GetWord("ClimbTowerMainView_100") + ClimbTowerMode.Instance.Price + LanguageManager.GetWord("ClimbTowerMainView_200"),
                    "OK_CANCEL",
                    ClimbTowerMode.Instance.ResetTower,
                    LanguageManager.GetWord("ClimbTowerMainView_300"),
                    null, LanguageManager.GetWord("ConfirmView.Cancel")
                );
            }
            else
            {
                ConfirmMgr.Instance.ShowCommonAlert
                (
                    LanguageManager.GetWord("ClimbTowerMainView_400"), "OK_CANCEL",
                    ClimbTowerMode.Instance.ResetTower,
                    LanguageManager.GetWord("ClimbTowerMainView_500"),
                    null, LanguageManager.GetWord("ConfirmView.Cancel")
                );
            }
        }

        private void ChallengeOnClick(GameObject obj)
        {
            ClimbTowerItem item = obj.GetComponent<ClimbTowerItem>();
            // Fight maps take precedence over the chest. An item that is neither ignores the
            // click.
            if (item.IsFightMap)
            {
                ClimbTowerInfoView.Instance.ShowItem(item);
            }
            else if (item.CanOpenBox)
            {
                ClimbTowerControl.Instance.OpenBox();
            }
        }

        private void ShowReward(GameObject go)
        {
            ClimbTowerRewardView.Instance.OpenView();
        }

        private void ExchangeOnClick(GameObject go)
        {
            MallShopView.Instance.OpenView(MallShopView.OpenType.Conversion,StoreShopConst.StoreType.type_climbtower);
        }

        public override void RegisterUpdateHandler()
        {
            ClimbTowerMode.Instance.dataUpdated += UpdateHandle;
        }

        public override void CancelUpdateHandler()
        {
            ClimbTowerMode.Instance.dataUpdated -= UpdateHandle;
        }

        private void UpdateHandle(object sender, int type)
        {
            // Only reset-times updates refresh the panel; spirit-soul updates are ignored. The
            // mode assigns ResetTimes last when it stores a status message, so the refresh sees
            // all the other new fields.
            if (ClimbTowerMode.Instance.UPDATE_RESET_TIMES == type)
            {
                UpdateTowerStatus();
            }
        }

        private int GetStageFromMapId(uint mapId)
        {
            // Falls back to stage 1 when the map id has no tower record.
            int result = 1;
            SysThroughVo tv = BaseDataMgr.instance.GetTower(mapId);
            if (tv != null)
            {
                result = tv.stage;
            }
            return result;
        }

        private int GetStageMapId(int stage)
        {
            // Returns the id of the first record in table order whose stage matches, or 0 if none
            // does.
            List<SysThroughVo> towerList = BaseDataMgr.instance.GetTowerList();
            foreach (var tv in towerList)
            {
                if (tv.stage == stage)
                {
                    return tv.id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sums spirit_point and soul_point over the previous stage's records in table order and
        /// stores the totals in the mode, where the reward view shows them. The sum stops early at
        /// a record with id startMapId. Stage 1 leaves both at 0. Example: at stage 3, stage-2
        /// records with spirit points 5, 5 and 10 give SpiritPoint 20.
        /// </summary>
        private void CountSpirit(int startMapId, ushort stage)
        {
            List<SysThroughVo> towerList = BaseDataMgr.instance.GetTowerList();
            uint spirit_point_cnt = 0;
            uint spirit_soul_cnt = 0;
            if (stage > 1)
            {
                foreach (var tv in towerList)
                {
                    if (tv.stage != stage - 1)
                    {
                        continue;
                    }
                    if (tv.id == startMapId)
                    {
                        break;
                    }
                    spirit_point_cnt += (uint)tv.spirit_point;
                    spirit_soul_cnt += (uint)tv.soul_point;
                }
            }
            ClimbTowerMode.Instance.SpiritPoint = spirit_point_cnt;
            ClimbTowerMode.Instance.SpiritSoul = spirit_soul_cnt;
        }

        public override void Destroy()
        {
            // The base view is torn down first, then each item.
            base.Destroy();
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].Destroy();
            }
        }

        private void UpdateTowerStatus()
        {
            // One-shot toasts: each gain is zeroed after it is shown, so a later refresh does not
            // repeat it.
            if (ClimbTowerMode.Instance.SpiritPoint_Add > 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerMainView_600") + ClimbTowerMode.Instance.SpiritPoint_Add, MessageManager.ShowType.NORMAL);
                ClimbTowerMode.Instance.SpiritPoint_Add = 0;
            }
            if (ClimbTowerMode.Instance.SpiritSoul_Add > 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ClimbTowerMainView_700") + ClimbTowerMode.Instance.SpiritSoul_Add, MessageManager.ShowType.NORMAL);
                ClimbTowerMode.Instance.SpiritSoul_Add = 0;
            }

            // Restart is shown when nothing has been cleared or the last cleared map has reached
            // the best cleared id; otherwise sweep is shown. Example: MaxId 30 and LastMapId 12
            // show sweep.
            if (ClimbTowerMode.Instance.MaxId == 0 || ClimbTowerMode.Instance.LastMapId >= ClimbTowerMode.Instance.MaxId)
            {
                btnRestart.SetActive(true);
                btnMopup.SetActive(false);
            }
            else
            {
                btnRestart.SetActive(false);
                btnMopup.SetActive(true);
            }

            // With no current map id the rest is skipped, including the layout, the reset count
            // and the hp display.
            if (ClimbTowerMode.Instance.MapId == 0)
            {
                return;
            }

            // 获取第一个显示的地图id
            ushort stage = ClimbTowerMode.Instance.CurStage;
            // First map of the current stage, which is the start of the chain shown in slots 1 to
            // 9.
            int startMapId = GetStageMapId(stage);

            // Runs before the loop, because the loop advances startMapId along the chain.
            CountSpirit(startMapId, stage);

            bool isUpdate = true;
            guideButton = null;
            // 9 marks "current map not found in slots 1 to 9". It is also a real slot index, so in
            // that case the role goes in slot 9.
            int roleIdx = 9;
            for (int i = 0; i < itemList.Count; ++i)
            {
                ClimbTowerItem item = itemList[i];
                
                // Each item is reset before it is refilled or destroyed.
                item.Init();
                // Slot i shows the i-th map of the chain. Example: if the stage starts at 101 and
                // its next is 102, slot 1 gets 101 and slot 2 gets 102.
                if (i > 0 && i < 10)
                {
                    SysThroughVo tv = BaseDataMgr.instance.GetTower((uint)startMapId);
                    // After the loop, startMapId holds the next id after slot 9's map, and the
                    // fallback label below uses it.
                    startMapId = tv.next;
                    // On refreshes after Init with the mode's isUpdate set, the current map's item
                    // is filled even when its stage differs from the current one.
                    if (isInit && tv.id == ClimbTowerMode.Instance.MapId && ClimbTowerMode.Instance.isUpdate)
                    {
                        isUpdate = false;
                        guideButton = item.GetComponent<Button>();
                        // The role stands in the slot just before the current map.
                        roleIdx = i - 1;
                        item.Set(tv);
                        UpdateCurLayer(tv);
                    }
                    else if (tv.id >= ClimbTowerMode.Instance.MapId)
                    {
                        // Maps at or past the current one are drawn only if they belong to the
                        // current stage. Earlier, cleared maps are destroyed unless they hold the
                        // role.
                        if (tv.stage == stage)
                        {
                            item.Set(tv);
                        }
                        if (tv.id == ClimbTowerMode.Instance.MapId)
                        {
                            isUpdate = false;
                            guideButton = item.GetComponent<Button>();
                            roleIdx = i - 1;
                            UpdateCurLayer(tv);
                        }
                    }
                    else if(!item.IsRole)
                    {
                        item.Destroy();
                    }
                }
            }
            // 未在区域内的地图
            if (roleIdx == 9)
            {
                UpdateCurLayer(BaseDataMgr.instance.GetTower((uint)(startMapId-1)));
            }
            // 主角所在位置
            if (roleIdx != 0)
            {
                itemList[0].Destroy();
            }
            itemList[roleIdx].SetRoleMode();
            LeftOn(itemList[roleIdx].transform);
            // The chest slot is removed once opened. Otherwise isUpdate tells SetBaoXiang whether
            // the current map was missing from the slots.
            if (ClimbTowerMode.Instance.IsBoxOpen)
            {
                itemList[10].Destroy();
            }
            else
            {
                itemList[10].SetBaoXiang(isUpdate);
            }
            // When the current map was not found, the guide points at the last item instead.
            if (isUpdate)
            {
                guideButton = itemList[itemList.Count - 1].gameObject.GetComponent<Button>();
            }

            labRemainCnt.text = LanguageManager.GetWord("ClimbTowerMainView_800") + ClimbTowerMode.Instance.ResetTimes;
            labCurHp.text = ClimbTowerMode.Instance.Hp + "/" + MeVo.instance.Hp;
            // Current tower hp over the player's hp from MeVo; for example 300 and 1200 give 0.25.
            hpBar.value = (float)ClimbTowerMode.Instance.Hp / (float)MeVo.instance.Hp;
            // Runs the pending callback once, clears it, then closes the practice view.
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
                com.game.module.PrimordialSpirit.PracticeMainView.Instance.CloseView();
            }
        }

        /// <summary>
        /// Moves the panel so the target lands 61 units inside the panel's left edge. The offset is
        /// the target's distance from that point in panel space, and it is subtracted from the
        /// panel's position. The x value is clamped between a left bound at the panel centre and a
        /// right bound shifted by the start-to-end content span less the panel width. y and z are
        /// zeroed, and SpringPanel animates the move with strength 8. Example: a target 200 units
        /// right of the margin point moves the panel 200 units left, within the bounds.
        /// </summary>
        private void LeftOn(Transform target, Vector3 panelL, Vector3 panelR)
        {
            if (target != null && mScrollView != null && mScrollView.panel != null)
            {
                // Calculate the offset from the center of the current view
                Vector3 currPositionCenter = (panelL + panelR) * 0.5f;

                // Figure out the difference between the chosen child and the panel in local coordinates
                Transform worldTransform = mScrollView.panel.cachedTransform;
                Vector3 currPositionTarget = worldTransform.InverseTransformPoint(target.position);
                Vector3 currPositionPanelL = worldTransform.InverseTransformPoint(panelL);
                // Leaves a 61-unit margin so the target item is not flush with the left edge.
                currPositionPanelL.x += 61f;
                Vector3 offset = currPositionTarget - currPositionPanelL;

                // Calculate the panel's constraints
                Vector3 finalPositionValueL = worldTransform.parent.InverseTransformPoint(currPositionCenter);
                Vector3 finalPositionValueR = worldTransform.parent.InverseTransformPoint(currPositionCenter - (goEnd.transform.position - goStart.transform.position) + (panelR - panelL));

                // Offset this value by the calculated amount
                Vector3 finalPosition = worldTransform.localPosition - offset;

                // Constrain the value
                if (finalPosition.x < finalPositionValueR.x)
                {
                    finalPosition = finalPositionValueR;
                }
                if (finalPosition.x > finalPositionValueL.x)
                {
                    finalPosition = finalPositionValueL;
                }
                finalPosition.y = 0f;
                finalPosition.z = 0f;

                // Spring into position
                SpringPanel.Begin(mScrollView.panel.cachedGameObject, finalPosition, 8f);
            }
        }
	
	    /// <summary>
	    /// NGUI worldCorners are ordered bottom-left, top-left, top-right, bottom-right, so [0] and
	    /// [2] span the panel.
	    /// </summary>
	    private void LeftOn(Transform target)
        {
            if (mScrollView != null && mScrollView.panel != null)
            {
                Vector3[] corners = mScrollView.panel.worldCorners;
                Vector3 transPosition = target.position;
                LeftOn(target, corners[0], corners[2]);
            }
        }
    }
}
