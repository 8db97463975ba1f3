/*
 * Shows the guard list screen: a horizontally scrolled row of guard items filtered by the selected
 * currency tab, a stat tooltip, a visibility toggle and arrow buttons that page the row. Each tab
 * handler sets guardMoneyType, rebuilds the pooled item list from the guard table and then
 * refreshes item states and totals. Model events from GuardSpriteMode arrive through
 * DataUpdatedWithParam while the handler is registered and refresh either every item or just the
 * old and new equipped items. itemDic maps guard id to its item so equip events can find the right
 * one, and guardItems is the reusable pool behind the grid.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Tips;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Proto;
using PCustomDataType;
using Com.Game.Module.Tips;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.module.Guide;
using com.game.utils;

namespace com.game.module.GuardSprite
{
    public class GuardSpriteView : BaseView<GuardSpriteView>
    {
        private UILabel lab_fightPoint;
        private UILabel lab_activeNum;
        private Button btn_left;
        private Button btn_right;
        private ItemAsynCreater itemList;
        private Dictionary<int, GuardSpriteItem> itemDic = new Dictionary<int, GuardSpriteItem>();
        /// <summary>
        /// Item currently showing the equipped state; it is refreshed again when another guard
        /// becomes equipped.
        /// </summary>
        private GuardSpriteItem currEquipt;

        private UIScrollView scrollView;
        private UIPanel panel;
        private UIToggle ckb_Hide;
        private List<AttrVo> listAttr = new List<AttrVo>();
        private bool isInitItem;
        /// <summary>
        /// Panel's starting x, used as the right-most limit when paging left or jumping to the
        /// equipped item.
        /// </summary>
        private float gridX;

        private Button btn_streng;
        private Button btn_special;

        private UIToggle togDiam;
        private UIToggle togBinddiam;
        private UIToggle togRare;
        private UIToggle togPet;

        private GUARD_MONEY_TYPE guardMoneyType = GUARD_MONEY_TYPE.DIAM;

        /// <summary>
        /// Values are compared with SysGuardVo.classify, and the order 1, 2, 3, 4 matches the
        /// numeric prefixes of the tab toggle names rather than the declaration order.
        /// </summary>
        public enum GUARD_MONEY_TYPE : int
        {
	    	DIAM = 1,
		    BIND_DIAM = 3,
		    RARE = 2,
            PET = 4
		}

        public GuardSpriteView()
        {

        }
        public override bool isDestroy
        {
            get { return false; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override void CloseView()
        {
            base.CloseView();
        }
        public override int panelID
        {
            get { return 114; }
        }

        protected override void Init()
        {
            lab_fightPoint = FindInChild<UILabel>("lab_fightPoint");
            lab_activeNum = FindInChild<UILabel>("lab_activeNum");
            btn_left = FindInChild<Button>("arrowBtn/left");
            btn_right = FindInChild<Button>("arrowBtn/right");


            // The template child is hidden so only items created from it appear in the grid.
            itemList = (ItemAsynCreater)FindChild("panel/grid").AddMissingComponent<ItemAsynCreater>();
            itemList.itemTemplete = FindChild("panel/grid/GuardItem");
            itemList.itemTemplete.SetActive(false);
            ckb_Hide = FindInChild<UIToggle>("ckb_Hide");
            // The handler is attached before the initial value is set; OnHideBtnChange returns at
            // once when the value already equals the model, so this assignment changes nothing.
            ckb_Hide.onStateChange = OnHideBtnChange;
            ckb_Hide.value = GuardSpriteMode.Instance.isShowGuard;

            scrollView = FindInChild<UIScrollView>("panel");
            scrollView.onDragProcess = delegate(Vector3 delta)
            {
                UpdateArrow();
            };
            panel = FindInChild<UIPanel>("panel");
            gridX = panel.transform.localPosition.x;
            btn_left.onClick = OnLeftBtn;
            btn_right.onClick = OnRightBtn;
            FindInChild<UIWidgetContainer>("tips").onPress = this.showTips;

            FindInChild<UIWidgetContainer>("rule").onClick =
                delegate(GameObject o)
                {
                    com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
                };


            btn_special = FindInChild<Button>("btn_special");
            btn_special.onClick = delegate (GameObject o)
            {
                GuardSpriteTargetView.Instance.OpenView();
            };

            // The special button appears only when function 237 is open in GameConfig.
            btn_special.SetActive(GameConfig.isFuncOpen(237));

            btn_streng = FindInChild<Button>("btn_streng");
            btn_streng.onClick = delegate(GameObject o)
            {
                GuardSpriteStrengView.Instance.OpenView();
            };

            btn_streng.SetActive(false);

            togDiam = FindInChild<UIToggle>("tab/scrollview/Grid/ckb_1diam");
            togRare = FindInChild<UIToggle>("tab/scrollview/Grid/ckb_2rare");
            togBinddiam = FindInChild<UIToggle>("tab/scrollview/Grid/ckb_3diambind");
            togPet = FindInChild<UIToggle>("tab/scrollview/Grid/ckb_4pet");

            togDiam.onStateChange = onMoneyTypeDiam;
            togBinddiam.onStateChange = onMoneyTypeDiambind;
            togRare.onStateChange = onMoneyTypeRare;

            togPet.onStateChange = onMoneyTypePet;

            // Diamond is the default tab; guardMoneyType is set directly as well as through the
            // toggle.
            this.guardMoneyType = GUARD_MONEY_TYPE.DIAM;
            togDiam.value = true;
            guardItems = new List<GuardSpriteItem>();
        }

        /// <summary>
        /// Toggle groups report both the deselected and the selected tab, so only the true call
        /// rebuilds the list. The list is rebuilt before states are updated because
        /// UpdateAllItemState only counts active items, and the scroll is reset so the new tab
        /// starts at its first item.
        /// </summary>
        private void onMoneyTypeDiam(bool state)
        {
            if (!state)
            {
                return;
            }

            this.guardMoneyType = GUARD_MONEY_TYPE.DIAM;
            this.InitGuardItemList();
            this.UpdateAllItemState();

            this.scrollView.ResetPosition();
        }
        private void onMoneyTypeDiambind(bool state)
        {
            if (!state)
            {
                return;
            }

            this.guardMoneyType = GUARD_MONEY_TYPE.BIND_DIAM;
            this.InitGuardItemList();
            this.UpdateAllItemState();

            this.scrollView.ResetPosition();
            
        }
        
        private void onMoneyTypeRare(bool state)
        {
            if (!state)
            {
                return;
            }

            this.guardMoneyType = GUARD_MONEY_TYPE.RARE;
            this.InitGuardItemList();
            this.UpdateAllItemState();

            this.scrollView.ResetPosition();
        }
        private void onMoneyTypePet(bool state)
        {
            if (!state)
            {
                return;
            }

            this.guardMoneyType = GUARD_MONEY_TYPE.PET;
            this.InitGuardItemList();
            this.UpdateAllItemState();

            this.scrollView.ResetPosition();
        }

        /// <summary>
        /// Press shows the tooltip and release closes it. The tooltip has two parts: summed bonuses
        /// of every active guard and the growth bonus of the equipped guard.
        /// </summary>
        private void showTips(GameObject go, bool state)
        {
            if (state)
            {
                this.listAttr.Clear();
                string tipText = ColorUtils.GetColorText("[1094e9]", LanguageManager.GetWord("GuardSpriteView_300"));
                //已激活的守护加成

                //计算守护加成
                List<PGuard> activeList = GuardSpriteMode.Instance.guardInfo.activeList;
                // List.Sort reorders the model's own list in place so bonuses are merged and
                // listed in id order.
                activeList.Sort((l, r) => l.id.CompareTo(r.id));
                foreach (PGuard info in activeList)
                {
                    SysGuardVo vo = BaseDataMgr.instance.GetDataById<SysGuardVo>(info.id);
                    if (vo == null)
                    {
                        continue;
                    }
                    // Each row of vo.attr is read as property, add type and value. From level 2
                    // upward the level-up bonus at index lvl minus 2 is added to the first row
                    // only; a level 3 guard uses lvlup_attr[1].
                    int[][] arr = StringUtils.GetArrayStringToInt2(vo.attr);
                    if (info.lvl > 1)
                    {
                        arr[0][2] += (int)vo.lvlup_attr[info.lvl - 2][2];
                    }

                    foreach (var subArr in arr)
                    {
                        PropertyConst pc = (PropertyConst)subArr[0];
                        bool isExists = false;
                        foreach (AttrVo attrInfo in this.listAttr)
                        {
                            // Rows with the same property and add type are summed into one entry;
                            // two guards giving 100 and 50 of the same pair produce one line of
                            // 150.
                            if (attrInfo.Property == pc && subArr[1] == (int)attrInfo.addType)
                            {
                                attrInfo.Value += subArr[2];
                                isExists = true;
                                break;
                            }
                        }

                        if (isExists)
                        {
                            continue;
                        }

                        AttrVo theVo = new AttrVo()
                        {
                            Property = pc,
                            addType = (AttrAddType)subArr[1],
                            Value = subArr[2] 
                        };
                        this.listAttr.Add(theVo);

                    }
                }
                tipText += getAttr(this.listAttr);//已激活

                tipText += ColorUtils.GetColorText("[1094e9]", LanguageManager.GetWord("GuardSpriteView_400")); //守护成长

                SysGuardVo equippedVo = BaseDataMgr.instance.GetDataById<SysGuardVo>(GuardSpriteMode.Instance.guardInfo.equippedId);
                if (equippedVo != null)
                {
                    // equiped_attr is read as one flat triple of property, add type and value, and
                    // the shown value depends on the player's current level.
                    int[] arr = StringUtils.GetStringToInt(equippedVo.equiped_attr);
                    AttrAddType addType = (AttrAddType)arr[1];
                    tipText += VoUtils.GetRoleAttr(arr[0]) + "：" + VoUtils.GetAttrValueStr(addType, arr[2], MeVo.instance.Level, (PropertyConst)arr[0]);
                    // For level-scaled ratios an extra formatted line with the raw table value is
                    // appended.
                    if (addType == AttrAddType.RatioLv)
                    {
                        tipText += string.Format(LanguageManager.GetWord("GuardSpriteView_500"),arr[2]);
                    }
                }
                Vector3 pos = go.transform.position;
                Singleton<TextTipsView>.Instance.openView(tipText, PopupRule.A_AutoRule, pos.x, pos.y);
            }
            else
            {
                Singleton<TextTipsView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Builds one line per merged bonus, each ending in a newline; an empty list gives an empty
        /// string.
        /// </summary>
        private string getAttr(List<AttrVo> attrs)
        {
            string fpStr = string.Empty;
            foreach (AttrVo info in attrs)
            {
                fpStr += VoUtils.GetRoleAttr((int)info.Property) + "：" + VoUtils.GetAttrValueStr(info.addType, info.Value, MeVo.instance.Level, info.Property);
                fpStr += "\n";
            }
            return fpStr;
            
        }

        protected override void HandleAfterOpenView()
        {

        }
        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// Returns early when the state already matches the model; otherwise the new setting is
        /// stored, every player's guard visibility is refreshed and MeVo is notified with code
        /// 50002.
        /// </summary>
        private void OnHideBtnChange(bool state)
        {
            if (state == GuardSpriteMode.Instance.isShowGuard)
            {
                return;
            }
            GuardSpriteMode.Instance.isShowGuard = state;
            PlayerMgr.instance.ChangeAllPlayerGuardVisible();
            MeVo.instance.DataUpdate(50002);
        }
        private void OnLeftBtn(GameObject go)
        {
            // Pages one cell to the left of the nearest cell index. With cellWidth 200 and x at
            // -406, the index is 2 and the target is -194; the target is never allowed to the
            // right of gridX.
            float left = -(getIndex(this.panel.transform.localPosition.x) - 1) * itemList.grid.cellWidth + 6;
            if (left > this.gridX)
            {
                left = gridX;
            }
            SpringPanel.Begin(
                this.panel.gameObject, new Vector3(left, this.panel.transform.localPosition.y, 0), 10);
        }

        /// <summary>
        /// Nearest whole cell count from the panel's x, ignoring sign; x of -290 with cellWidth 200
        /// gives 1.
        /// </summary>
        private int getIndex(float x)
        {
            
            return (int)System.Math.Round(System.Math.Abs(x / itemList.grid.cellWidth));
        }

        private void OnRightBtn(GameObject go)
        {
            // maxx is how far the row can scroll so its last cell stays inside the view. With 10
            // guards in the tab, a view 800 wide, cellWidth 200 and gridX 0, maxx is 1206, so
            // right is clamped to no less than -1206.
            float maxx = (this.curMoneytypeCount - this.panel.GetViewSize().x / itemList.grid.cellWidth) * itemList.grid.cellWidth - this.gridX + 6;
            float right = -(getIndex(this.panel.transform.localPosition.x) + 1) * itemList.grid.cellWidth + 6;
            if (right < -maxx)
            {
                right = -maxx;
            }
            SpringPanel.Begin(
                this.panel.gameObject, new Vector3(right, this.panel.transform.localPosition.y, 0), 10);
        }
        
        private void MoveToEquiptPosX()
        {
            bool isExist = false;
            // Starts from the offset of the nearest cell and subtracts the equipped item's grid
            // index, so it stays at that offset when no item is equipped, in which case the method
            // returns without moving.
            float moveX = -(getIndex(this.panel.transform.localPosition.x)) * itemList.grid.cellWidth + 6;
            for (int index = 0; index < itemList.itemList.Count; index++)
            {
                GuardSpriteItem item = itemList.itemList[index].GetComponent<GuardSpriteItem>();
                if (item.state == GuardState.Equipt)
                {
                    moveX = moveX - index * itemList.grid.cellWidth;
                    isExist = true;
                    break;
                }
            }
            if (!isExist)
            {
                return;
            }
            // This bound uses the total number of created items, not curMoneytypeCount.
            float maxx = (this.itemList.itemList.Count - this.panel.GetViewSize().x / itemList.grid.cellWidth) * itemList.grid.cellWidth - this.gridX + 6;
            if (moveX > this.gridX)
            {
                moveX = gridX;
            }
            if (moveX < -maxx)
            {
                moveX = -maxx;
            }
            // The strength of 300 makes this spring much faster than the arrow buttons' 10.
            SpringPanel.Begin(
                this.panel.gameObject, new Vector3(moveX, this.panel.transform.localPosition.y, 0), 300);
        }

        private void UpdateArrow()
        {
            
        }

        /// <summary>
        /// Runs every frame and shows only items whose viewport value lies strictly between -0.18
        /// and 0.43, as returned by each item's GetViewPort.
        /// </summary>
        public override void Update()
        {
            if (itemList != null && itemList.itemList.Count > 0)
            {
                int index = itemList.itemList.Count;
                while ((index = index - 1) > -1)
                {
                    GuardSpriteItem view = itemList.itemList[index].GetComponent<GuardSpriteItem>();
                    float viewportX = view.GetViewPort();
                    view.setVisible(viewportX < 0.43 && viewportX > -0.18);
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            GuardSpriteMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            GuardSpriteMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Info and activation changes refresh every item and the totals. On equip, the previous
        /// item is refreshed first so it loses its equipped look, then data is taken as the new
        /// guard id; an id not in itemDic makes the dictionary indexer throw.
        /// </summary>
        public void DataUpdatedWithParam(object sender, int code, object data)
        {
            switch (code)
            {
                case GuardSpriteMode.UPDATE_GUARD_INFO:
                    UpdateAllItemState();
                    break;
                case GuardSpriteMode.UPDATE_GUARD_ACTIVE:
                    UpdateAllItemState();
                    break;
                case GuardSpriteMode.UPDATE_GUARD_EQUIPT:
                    if (currEquipt != null)
                    {
                        currEquipt.UpdateState();
                    }
                    currEquipt = itemDic[(int)data];
                    currEquipt.UpdateState();
                    break;
            }

        }


        /// <summary>
        /// Guards marked display-closed for sprites are always skipped. With allMoneyType true
        /// every remaining guard is returned whatever its classify value, which gives the total
        /// used in the active count label.
        /// </summary>
        private List<SysGuardVo> getGuardsByMoneyType(bool allMoneyType = false)
        {
            List<SysGuardVo> guardList = new List<SysGuardVo>();
            List<SysGuardVo> allGuardList = BaseDataMgr.instance.GetDataListByType<SysGuardVo>();
            for (int i=0; i < allGuardList.Count; i++)
            {
                if (GameConfig.IsDisplayClose((uint)allGuardList[i].id, DisplayCloseType.Sprite))
                {
                    continue;
                }
                if (allMoneyType || allGuardList[i].classify == (int)this.guardMoneyType)
                {
                    guardList.Add(allGuardList[i]);
                }
            }
            return guardList;
        }

        private int curMoneytypeCount = 0;
        private List<GuardSpriteItem> guardItems = new List<GuardSpriteItem>();

        /// <summary>
        /// Item objects are pooled. Every existing item is hidden, then the first guards.Count items
        /// are reused in order, and new ones are created only when the pool is short. The pool
        /// never shrinks.
        /// </summary>
        private void InitGuardItemList()
        {
            List<SysGuardVo> guards = this.getGuardsByMoneyType();
            // Kept for the right-arrow limit, which needs the number of guards in the current tab.
            this.curMoneytypeCount = guards.Count;

            for (int index = 0; index < this.guardItems.Count; index++)
            {
                this.guardItems[index].gameObject.SetActive(false);
            }

            int i = 0;
            foreach (SysGuardVo vo in guards)
            {
                GuardSpriteItem item = null;
                if (i < this.guardItems.Count)
                {
                    item = this.guardItems[i];
                }
                else
                {
                    item = itemList.Add<GuardSpriteItem>();
                    this.guardItems.Add(item);
                }
                i++;

                item.setVo(vo);
                // Entries are overwritten, never removed, so an id keeps pointing at the last item
                // that showed it.
                itemDic[vo.id] = item;
                GuardInfoMsg_63_1 gdInfo = GuardSpriteMode.Instance.guardInfo;
                // currEquipt changes only when the equipped guard is in this tab; otherwise the
                // previous item stays.
                if (gdInfo.equippedId == vo.id)
                {
                    currEquipt = item;
                }


            }
            // Lays the grid out again after items are reused or hidden.
            itemList.Reposition();
        }

        private void UpdateAllItemState()
        {
            // The strengthen button is enabled whenever at least one guard is active, in any tab.
            btn_streng.isEnabled = GuardSpriteMode.Instance.guardInfo.activeList.Count > 0;
            ulong fightPoint = 0;
            foreach (GuardSpriteItem item in guardItems)
            {
                // Pooled items hidden for the current tab are skipped, so fight power is summed
                // for the shown tab only.
                if (item.gameObject.activeInHierarchy)
                {
                    item.UpdateState();
                    fightPoint = fightPoint + item.GetFightPoint();
                }
            }

            // The numerator counts active guards across all tabs, and the denominator counts every
            // guard that is not display-closed.
            lab_activeNum.text = LanguageManager.GetWord("GuardSpriteView_100") + GuardSpriteMode.Instance.guardInfo.activeList.Count + "/" + this.getGuardsByMoneyType(true).Count;
            lab_fightPoint.text = LanguageManager.GetWord("GuardSpriteView_200") + fightPoint;
            
        }
        /// <summary>
        /// Disposes every item ever registered in itemDic and empties it; guardItems and the grid
        /// keep their references.
        /// </summary>
        public void Dispose()
        {
            isInitItem = false;
            foreach (GuardSpriteItem view in this.itemDic.Values)
            {
                view.Dispose();
            }
            itemDic.Clear();
        }
    }

    /// <summary>
    /// One merged tooltip bonus, keyed by the pair of Property and addType.
    /// </summary>
    class AttrVo
    {
        public AttrAddType addType;
        public PropertyConst Property;
        public int Value;
    }
}
