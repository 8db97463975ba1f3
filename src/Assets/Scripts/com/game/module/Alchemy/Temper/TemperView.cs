/*
 * Runs an equipment tempering panel. The player picks an equipped item from a shared equipment
 * list, sees the current and candidate attributes of one temper slot, locks rows, and then rolls
 * new candidates once or in an automatic loop, saves candidates, or pays to break through a slot.
 * Init wires the widgets once. onEquipClicked selects an item and calls SetCurSlot, which picks
 * the slot, switches between the roll and breakthrough panels, and calls showEuqipInfo to fill the
 * five attribute rows. Rolls pass through ConfirmPolish, CheckItem and CheckLockItem to
 * RequestPolish, which sets i_isSend; a PolishMode update clears it so Update can send the next
 * automatic roll.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using com.game.consts;
using com.game.module.RoleReborn;
using com.game.module.Role;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;

using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using com.game.module.Mall;
using com.game.utils;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.Public.Rules;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Alchemy.Temper
{
    /// <summary>
    /// Singleton view; each attribute row's lock click reaches this class through
    /// TemperView.Instance, so rows act on whichever instance that property returns.
    /// </summary>
    class TemperView : BaseView<TemperView>
    {
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        public override int panelID { get { return 288; } }

        public override bool isDestroy
        {
            get { return false; }
        }

        /// <summary>
        /// One attribute row: Attribute1 and m_attribute1 hold the item's current attribute,
        /// Attribute2 and m_attribute2 the candidate from the last roll, plus a lock toggle that
        /// decides which current attributes RequestPolish sends.
        /// </summary>
        public class PolishAttributeObj
        {
            private GameObject m_GameObject;

            public GameObject gameobject
            {
                get { return m_GameObject; }
                // Must be assigned before isLock or Attribute1, because both setters use
                // m_LockSprite, which is only looked up here.
                set
                {
                    m_GameObject = value;
                    m_attribute1 = m_GameObject.FindInChild<UILabel>("attribute1");
                    m_attribute2 = m_GameObject.FindInChild<UILabel>("attribute2");
                    m_LockSprite = m_GameObject.FindInChild<UISprite>("lock");
                    m_GameObject.FindInChild<UIWidgetContainer>("lock").onClick = (o) =>
                    {
                        TemperView.Instance.SetLockState(this);
                    };
                }
            }

            private bool is_Lock = false;

            public bool isLock
            {
                get { return is_Lock; }
                // Only swaps the lock sprite. The count of locked rows is kept separately in
                // attrLockNum by SetLockState and ClearLock.
                set
                {
                    is_Lock = value;
                    if(is_Lock)
                    {
                        m_LockSprite.spriteName = "frame_menu_Lock";
                    }
                    else
                    {
                        m_LockSprite.spriteName = "frame_menu_Lock1";
                    }
                }

            }

            /// <summary>
            /// Scratch flags for the matching passes in showEuqipInfo and the two roll-click
            /// handlers. Each pass clears them first, then marks a row once it has been claimed for
            /// column 1 or 2, so no value lands in two rows.
            /// </summary>
            public bool is_Update1 = false;

            public bool is_Update2 = false;

            private SysPolishVo m_PolishVo1;

            public SysPolishVo Attribute1
            {
                get { return m_PolishVo1; }
                // A row with no current attribute hides its lock icon; a row with one shows it.
                set 
                {
                    m_PolishVo1 = value;
                    if(m_PolishVo1 == null)
                    {
                        NGUITools.SetActive(m_LockSprite, false);
                    }
                    else
                    {
                        NGUITools.SetActive(m_LockSprite, true);
                    }
                }
            }
            private SysPolishVo m_PolishVo2;

            public SysPolishVo Attribute2
            {
                get { return m_PolishVo2; }
                set { m_PolishVo2 = value; }
            }

            public uint i_star1 = 0;

            public uint i_star2 = 0;

            public UISprite m_LockSprite = null;

            public UILabel m_attribute1 = null;

            public UILabel m_attribute2 = null;
        }

        /// <summary>
        /// One entry per attribute row, created in Init with attributeNum entries and reused for
        /// every item and slot.
        /// </summary>
        private PolishAttributeObj[] attrObjs = null;

        private GameObject m_zhiyinObj;
        private UIToggle ckbAutoBuyItem;
        private UIToggle ckbNoShow;

        /// <summary>
        /// Equipment position of the selected item; its temperAttrs list holds one PTemper per
        /// temper slot, looked up by slot number.
        /// </summary>
        private PCustomDataType.PEquipPos curSelectEquipPos;
        /// <summary>
        /// Position byte sent with every temper request, and compared in onEquipClicked to ignore a
        /// click on the position already shown.
        /// </summary>
        private byte i_CurrPos;


        private PCustomDataType.PGoods curSelectEquip = null;

        private GameObject btnxilianObj;

        /// <summary>
        /// Number of locked rows. SetLockState keeps it at most one less than the row count. It is
        /// also the number of lock items a roll needs.
        /// </summary>
        private int attrLockNum = 0;
        /// <summary>
        /// Row count and the number of attributes per slot; showEuqipInfo compares the count of
        /// 12-star current attributes against it.
        /// </summary>
        private int attributeNum = 5;

        public Button btn_up;//突破按钮

        public Button btn_Stop;//自动洗练停止按钮

        public Button btnPolish;//单次锤锻按钮
        public Button btn_PolishAbout;//自动锤锻按钮
        public Button btnPolishSave;//保留属性按钮

        public Button btn_UpPolish;//下一个槽按钮
        public Button btn_DoPolish;//上一个槽按钮

        /// <summary>
        /// Slot number of the PTemper being shown, matched against PTemper.slot. SetCurSlot(0)
        /// replaces it with the highest slot present.
        /// </summary>
        private byte m_CurSlot = 1;
        private int i_ItemCount = 0;
        private int i_LockCount = 0;

        private GameObject m_PolishXlObj;//锤锻界面物体
        private GameObject m_PolishTpObj;//突破界面物体

        private UISprite spr_PolishGold = null;
        private UISprite spr_PolishItem = null;
        private UISprite spr_PolishLock = null;
        private UISprite spr_PolishTpGold = null;
        private UISprite spr_PolishTpItem = null;

        private UILabel lab_PolishGold = null;
        private UILabel lab_PolishItem = null;
        private UILabel lab_PolishLock = null;
        private UILabel lab_lvltxt = null;
        private UILabel lab_PolishTpGold = null;
        private UILabel lab_PolishTpItem = null;

        /// <summary>
        /// Gold charged per roll, shown in the cost label and checked in ConfirmPolish before any
        /// request is sent.
        /// </summary>
        private const ulong polishCostGold = 10000;
        private const UInt32 polishItemID = 100604;
        private const UInt32 polishLockID = 100605;

        private GameObject m_AutoWindObj;
        private UIGrid m_PopGrid;
        private GameObject m_PopItemObj;
        /// <summary>
        /// Values offered in the auto-roll stop popup; showEuqipInfo compares the chosen value with
        /// a candidate's colour.
        /// </summary>
        private int[] PopList = { 1, 2, 3, 4, 5, 6 };
        /// <summary>
        /// Maps each popup label from ColorUtils.GetColorLanguage back to its value. Values whose
        /// labels are equal collapse into one entry.
        /// </summary>
        Dictionary<string, int> PopItemList = null;
        private UIPopupList m_PopupList;

        /// <summary>
        /// Turning auto mode on hides the manual roll, auto and save buttons and shows stop;
        /// turning it off does the reverse and clears i_isSend. CheckItem and CheckLockItem write
        /// i_isAuto directly, which pauses the Update loop without swapping buttons.
        /// </summary>
        private bool AutoPolish
        {
            get { return i_isAuto; }
            set
            {
                i_isAuto = value;
                btnPolish.SetActive(!i_isAuto);
                btn_PolishAbout.SetActive(!i_isAuto);
                btnPolishSave.SetActive(!i_isAuto);
                btn_Stop.SetActive(i_isAuto);
                if (i_isAuto == false) i_isSend = false;
            }
        }

        private bool i_isAuto = false;

        /// <summary>
        /// True from RequestPolish until PolishMode reports UPDATE_CODE_4 or auto mode is turned
        /// off. Update only sends while it is false, so the auto loop keeps one request in flight.
        /// </summary>
        private bool i_isSend = false;

        private ItemContainer equipIcon;
        private GameObject m_xilianObj;

        private UILabel lab_txt = null;

        private UISprite polishIcon = null;

        protected override void Init()
        {
            // The rules button opens the rules window for this panel's ID.
            FindInChild<UIWidgetContainer>("rule").onClick = go => 
            {
                RulesView.instance.ShowWindow(panelID);
            };

            // Each row gets its GameObject before isLock is set, because the isLock setter needs
            // the lock sprite found by the gameobject setter.
            attrObjs = new PolishAttributeObj[attributeNum];
            for (int i=0; i<attributeNum; i++)
            {
                attrObjs[i] = new PolishAttributeObj();
                GameObject attrLockObj = FindChild("left/equipInfo/attribute/xilian/lock" + i);
                attrObjs[i].gameobject = attrLockObj;
                attrObjs[i].isLock = false;
            }

            m_zhiyinObj = FindChild("left/equipInfo/attribute/xilian/zhiyin");

            m_xilianObj = FindChild("left/equipInfo/attribute/xilian");

            lab_txt = this.FindInChild<UILabel>("left/equipInfo/attribute/lab_txt");
            lab_txt.SetActive(false);

            btnxilianObj = FindChild("left/btnxl");
            btnPolish = NGUITools.FindInChild<Button>(btnxilianObj, "btn_polish");
            btnPolish.onClick = onBtnPolishClick;
            btn_PolishAbout = NGUITools.FindInChild<Button>(btnxilianObj, "btn_polish_10");
            btn_PolishAbout.onClick = OnAutoPolishClick;
            btnPolishSave = NGUITools.FindInChild<Button>(btnxilianObj, "btn_polish_save");
            btnPolishSave.onClick = onBtnPolishSaveClick;
            btn_Stop = NGUITools.FindInChild<Button>(btnxilianObj, "btn_stop");
            btn_Stop.onClick = onBtnStopClick;

            lab_lvltxt = this.FindInChild<UILabel>("left/equipInfo/attribute/lab_lvltxt");
            lab_lvltxt.SetActive(false);

            btn_UpPolish = this.FindInChild<Button>("left/equipInfo/upPolish");
            // Moving to another slot always stops auto mode first, so the loop never rolls a slot
            // other than the one on screen.
            btn_UpPolish.onClick = (o) =>
            {
                AutoPolish = false;
                SetCurSlot(m_CurSlot + 1);
            };

            btn_DoPolish = this.FindInChild<Button>("left/equipInfo/doPolish");
            btn_DoPolish.onClick = (o) =>
            {
                AutoPolish = false;
                SetCurSlot(m_CurSlot - 1);
            };
           
            m_PolishTpObj = FindChild("left/showItem/tupo");
            m_PolishXlObj = FindChild("left/showItem/xilian");

            ckbAutoBuyItem = NGUITools.FindInChild<UIToggle>(m_PolishXlObj, "autoBuy");
            // The auto-buy toggle starts from the value stored on PolishMode and writes every
            // change back, so the choice lasts across openings.
            ckbAutoBuyItem.value = PolishMode.Instance.autoBuyItem;
            EventDelegate.Add(ckbAutoBuyItem.onChange, new EventDelegate.Callback(() =>
            {
                PolishMode.Instance.autoBuyItem = ckbAutoBuyItem.value;
            }));

            spr_PolishGold = NGUITools.FindInChild<UISprite>(m_PolishXlObj, "gold/icon");
            spr_PolishItem = NGUITools.FindInChild<UISprite>(m_PolishXlObj, "item/icon");
            spr_PolishItem.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            spr_PolishLock = NGUITools.FindInChild<UISprite>(m_PolishXlObj, "lock/icon");
            spr_PolishLock.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");

            spr_PolishItem.SetItemIcon(polishItemID);
            spr_PolishLock.SetItemIcon(polishLockID);

            lab_PolishGold = NGUITools.FindInChild<UILabel>(m_PolishXlObj, "gold/num");
            lab_PolishItem = NGUITools.FindInChild<UILabel>(m_PolishXlObj, "item/num");
            lab_PolishLock = NGUITools.FindInChild<UILabel>(m_PolishXlObj, "lock/num");

            spr_PolishTpGold = NGUITools.FindInChild<UISprite>(m_PolishTpObj, "gold/icon");
            spr_PolishTpItem = NGUITools.FindInChild<UISprite>(m_PolishTpObj, "item/icon");
            spr_PolishTpItem.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");

            lab_PolishTpGold = NGUITools.FindInChild<UILabel>(m_PolishTpObj, "gold/num");
            lab_PolishTpItem = NGUITools.FindInChild<UILabel>(m_PolishTpObj, "item/num");

            btn_up = this.FindInChild<Button>("left/btn_up");
            btn_up.onClick = onBtnUpClick;

            m_AutoWindObj = FindChild("left/autowin");
            m_AutoWindObj.SetActive(false);
            ckbNoShow = this.FindInChild<UIToggle>("left/autowin/togshow");
            // When this toggle is on, OnAutoPolish starts auto mode at once instead of opening the
            // settings window.
            ckbNoShow.value = PolishMode.Instance.autoShow;

            EventDelegate.Add(ckbNoShow.onChange, new EventDelegate.Callback(() =>
            {
                PolishMode.Instance.autoShow = ckbNoShow.value;
            }));
            NGUITools.FindInChild<Button>(m_AutoWindObj, "close").onClick = (o) =>
            {
                m_AutoWindObj.SetActive(false);
            };
            // Confirming the settings window is the other way auto mode starts.
            NGUITools.FindInChild<Button>(m_AutoWindObj, "btn_ok").onClick = (o) =>
            {
                AutoPolish = true;
                m_AutoWindObj.SetActive(false);
            };

            m_PopupList = NGUITools.FindInChild<UIPopupList>(m_AutoWindObj, "btn_select");
            // The popup is rebuilt from PopItemList, and the entry whose value equals the stored
            // autoSelectStar is preselected.
            m_PopupList.items.Clear();
            EventDelegate.Add(m_PopupList.onChange, new EventDelegate.Callback(OnPopCheck));

            PopItemList = new Dictionary<string, int>();
            foreach (int tp in PopList)
            {
                PopItemList[ColorUtils.GetColorLanguage(tp)] = tp;
            }
            
            foreach (KeyValuePair<string, int> item in PopItemList)
            {
                m_PopupList.items.Add(item.Key);
                if (item.Value == PolishMode.Instance.autoSelectStar) m_PopupList.value = item.Key;
            }

            equipIcon = NGUITools.AddMissingComponent<ItemContainer>(FindChild("left/equipInfo/icon")).initContainer();
        }

        protected override void HandleAfterOpenView()
        {
        }

        protected override void HandleBeforeCloseView()
        {
            // The selection is dropped on close, and i_CurrPos is replaced so the same-position
            // guard in onEquipClicked compares against this value rather than the old position.
            curSelectEquip = null;
            curSelectEquipPos = null;
            i_CurrPos = 250;
        }

        private void OnPopCheck()
        {
            // The popup only holds keys of PopItemList, so the lookup maps the chosen label
            // straight back to its value.
            PolishMode.Instance.autoSelectStar = PopItemList[m_PopupList.value];
        }

        private void onBtnStopClick(GameObject go)
        {
            AutoPolish = false;
        }

        /// <summary>
        /// Before auto rolling, each row holding a 12-star candidate is paired with an unclaimed
        /// current row of the same attribute id. The first candidate left unpaired stops the scan
        /// and triggers the prompt; confirming it still starts auto mode. Example: candidates
        /// A(12★) and B, current A and C: A pairs, so there is no prompt. With current B and C, A
        /// is unpaired and the prompt appears.
        /// </summary>
        private void OnAutoPolishClick(GameObject o)
        {
            bool bTip = false;
            foreach(PolishAttributeObj tpol in attrObjs)
            {
                tpol.is_Update1 = tpol.is_Update2 = false;
            }
            foreach(PolishAttributeObj tpo in attrObjs)
            {
                if (tpo.Attribute2 != null && tpo.Attribute2.star == 12)
                {
                    bTip = true;
                    foreach (PolishAttributeObj tpol in attrObjs)
                    {
                        if(!tpol.is_Update1 && tpol.Attribute1 != null && tpol.Attribute1.id == tpo.Attribute2.id)
                        {
                            bTip = false;
                            tpol.is_Update1 = true;
                            break;
                        }
                    }
                }
                if (bTip)
                {
                    break;
                }
            }
            if (bTip)
            {
                ConfirmMgr.Instance.ShowCommonAlert2("玩家锤炼洗出了12星的属性，是否不保存属性直接重新锤炼?", "TEMPER_12", () =>
                {
                    OnAutoPolish();
                });
            }
            else
            {
                OnAutoPolish();
            }
        }

        /// <summary>
        /// Either starts auto mode directly or shows the settings window, whose OK button starts
        /// it.
        /// </summary>
        private void OnAutoPolish()
        {
            if (ckbNoShow.value == true)
            {
                AutoPolish = true;
            }
            else
            {
                m_AutoWindObj.SetActive(true);
            }
        }

        /// <summary>
        /// Called on every slot change, so locks chosen on one slot never carry into another.
        /// </summary>
        private void ClearLock()
        {
            foreach (PolishAttributeObj attrobj in attrObjs)
            {
                attrobj.isLock = false;
            }
            attrLockNum = 0;
        }

        /// <summary>
        /// Toggles the row, then recounts every locked row. If that leaves all rows locked, the
        /// click is undone. Example: with 5 rows and 4 locked, locking the fifth gives 5 ≥ 5, so it
        /// is unlocked again and the count returns to 4. UpdateItemCount then refreshes the
        /// lock-item cost label.
        /// </summary>
        private void SetLockState(PolishAttributeObj po)
        {
            attrLockNum = 0;
            po.isLock = !po.isLock;
            foreach (PolishAttributeObj attrobj in attrObjs)
            {
                if (attrobj.isLock == true)
                {
                    attrLockNum = attrLockNum + 1;
                }
            }
            if (attrLockNum >= attrObjs.Count())
            {
                po.isLock = false;
                attrLockNum = attrLockNum - 1;
            }
            UpdateItemCount();
        }

        private void UpdateEquipInfo()
        {
            var equipGoods = curSelectEquip;
            // Looks up the equipment config by the goods' template id to set the icon.
            SysEquipVo equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipGoods.goodsId);

            equipIcon.setGoods((uint)equip.id, equipGoods.id);
            equipIcon.updateGoodsSprite();
        }

        /// <summary>
        /// Fills the rows for the current slot. For each index it reads the current id (temper) and
        /// the candidate id (temperTmp); a missing index or id 0 gives an empty entry. It also
        /// counts 12-star current attributes to decide how the next-slot button looks.
        /// </summary>
        private void showEuqipInfo()
        {
            if (curSelectEquip == null) return;
            UpdateItemCount();
            
            int pong = 0;
            string one, two;
            UInt32 pid = 0;
            UInt32 ptempid = 0;

            foreach(PolishAttributeObj atrobj in attrObjs)
            {
                atrobj.is_Update1 = atrobj.is_Update2 = false;
            }
            PolishAttributeObj attobj = null;
            SysPolishVo vo;
            SysPolishVo volis;
            // Needs a PTemper for m_CurSlot; SetCurSlot sets the slot before this runs.
            PCustomDataType.PTemper temper = GetCurSlot();
            for (int index = 0; index < attributeNum; index++)
            {
                volis = null;
                vo = null;
                if (index >= temper.temper.Count || temper.temper[index] == 0)
                {
                    one = string.Empty;
                    pid = 0;
                }
                else
                {
                    one = GetPropertyString(
                        temper.temper[index], out vo);
                    pid = temper.temper[index];
                    // pong counts current attributes at 12 stars; all five are needed to show the
                    // next-slot button ungreyed.
                    if (vo != null && vo.star == 12)
                    {
                        pong++;
                    }
                }

                if (index >= temper.temperTmp.Count || temper.temperTmp[index] == 0)
                {
                    two = string.Empty;
                    ptempid = 0;
                }
                else
                {
                    two = GetPropertyString(
                        temper.temperTmp[index], out volis);
                    ptempid = temper.temperTmp[index];
                }
                attobj = null;
                // A current attribute goes first to the unclaimed row that already shows the same
                // id, so a locked row keeps its attribute in place across refreshes. Only if none
                // matches does it take the first unclaimed row.
                foreach (PolishAttributeObj atrobj in attrObjs)
                {
                    if (!atrobj.is_Update1 && atrobj.Attribute1 != null && vo != null && atrobj.Attribute1.id == vo.id)
                    {
                        attobj = atrobj;
                        attobj.Attribute1 = vo;
                        attobj.m_attribute1.text = one;
                        attobj.is_Update1 = true;
                        break;
                    }
                }
                if (attobj == null)
                {
                    foreach (PolishAttributeObj atrobj in attrObjs)
                    {
                        if (!atrobj.is_Update1)
                        {
                            attobj = atrobj;
                            attobj.Attribute1 = vo;
                            attobj.m_attribute1.text = one;
                            attobj.is_Update1 = true;
                            break;
                        }
                    }
                }
                // Set on every pass, so the final state follows the current id at the last index.
                m_zhiyinObj.SetActive(pid != 0);
                // Candidates do no id matching and simply fill unclaimed rows in order.
                foreach (PolishAttributeObj atrobj in attrObjs)
                {
                    if (!atrobj.is_Update2)
                    {
                        attobj = atrobj;
                        attobj.Attribute2 = volis;
                        attobj.m_attribute2.text = two;
                        attobj.is_Update2 = true;
                        break;
                    }
                }
                // Auto mode stops when a candidate's colour reaches the chosen popup value;
                // indices below the lock count are skipped. Example: with autoSelectStar 4, a
                // candidate of colour 5 at index 2 and one lock, the loop stops.
                if (AutoPolish == true && index >= attrLockNum && ptempid != 0)
                {
                    SysPolishVo ploconfig = BaseDataMgr.instance.GetDataById<SysPolishVo>(ptempid);
                    if (PolishMode.Instance.autoSelectStar <= ploconfig.color) AutoPolish = false;
                }
            }

            // The previous-slot button only appears above slot 1.
            if (m_CurSlot > 1)
            {
                btn_DoPolish.SetActive(true);
            }
            else
            {
                btn_DoPolish.SetActive(false);
            }

            // All five at 12 stars: the next-slot button shows, ungreyed, if a next slot config
            // exists. Some at 12 stars: it shows greyed. None: it shows only when the item already
            // has a slot numbered above the current one. Example: with three slots and m_CurSlot
            // 2, 2 < 3, so it shows ungreyed.
            if(pong == attributeNum)
            {
                btn_UpPolish.SetActive(true && i_isSlotNext);
                btn_UpPolish.background.IsGray = false;
            }
            else if (pong > 0)
            {
                btn_UpPolish.SetActive(true && i_isSlotNext);
                btn_UpPolish.background.IsGray = true;
            }
            else
            {
                btn_UpPolish.SetActive(false || m_CurSlot < curSelectEquipPos.temperAttrs.Count);
                btn_UpPolish.background.IsGray = m_CurSlot < curSelectEquipPos.temperAttrs.Count ? false : true;
            }

            lab_lvltxt.text = string.Format("第{0}转", temper.slot);
            // The slot label is only visible while the next-slot button is.
            NGUITools.SetActive(lab_lvltxt, btn_UpPolish.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Drives auto mode. Once f_autoTime has counted down and no reply is pending, it sends the
        /// next roll as an automatic one.
        /// </summary>
        public override void Update()
        {
            if (AutoPolish)
            {
                if (f_autoTime > 0)
                {
                    f_autoTime -= Time.deltaTime;
                }
                else
                {
                    if (!i_isSend)
                    {
                        f_autoTime = 0;
                        ConfirmPolish(true);
                    }
                }
            }
        }

        private float f_autoTime = 0;

        public override void Clear()
        {
            // Closes the shared equipment list along with this view.
            SimpleEquipList.Instance.CloseView();
            base.Clear();
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes to equipment selection and to polish, role and goods updates;
            // CancelUpdateHandler removes the same four.
            SimpleEquipList.Instance.EquipSelectHandler += onEquipClicked;
            PolishMode.Instance.dataUpdated += DataUpdated;
            RoleMode.Instance.dataUpdated += DataUpdated;
            GoodsMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            SimpleEquipList.Instance.EquipSelectHandler -= onEquipClicked;
            PolishMode.Instance.dataUpdated -= DataUpdated;
            RoleMode.Instance.dataUpdated -= DataUpdated;
            GoodsMode.Instance.dataUpdated -= DataUpdated;
        }

        public void AddPolishEffect()
        {
        }

        /// <summary>
        /// Every PolishMode or RoleMode update closes the waiting view first. UPDATE_CODE_4 frees
        /// the auto loop to send again, UPDATE_CODE_5 stops auto mode, and UPDATE_CODE_6 reloads
        /// the same slot through SetCurSlot.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == PolishMode.Instance)
            {
                WaitingView.Instance.CloseView();
                if (code == PolishMode.Instance.UPDATE_CODE_4)
                {
                    i_isSend = false;
                }
                else if (code == PolishMode.Instance.UPDATE_CODE_5)
                {
                    AutoPolish = false;
                }
                else if (code == PolishMode.Instance.UPDATE_CODE_6)
                {
                    SetCurSlot(m_CurSlot);
                }
            }
            else if (sender == GoodsMode.Instance)
            {
                // Bag changes only affect the cost labels.
                if (code == GoodsMode.Instance.UPDATE_GOODS)
                {
                    UpdateItemCount();
                }
            }
            else if (sender == RoleMode.Instance)
            {
                WaitingView.Instance.CloseView();
                if (code == RoleMode.Instance.UPDATE_EQUIP)
                {
                    showEuqipInfo();
                }
                else if (code == RoleMode.Instance.UPDATE_FORTUNE)
                {
                    UpdateItemCount();
                }
            }
        }

        /// <summary>
        /// Ignores a null item and a click on the position already shown. Otherwise it stops auto
        /// mode, stores the item and its equipment position, and opens the highest slot through
        /// SetCurSlot(0).
        /// </summary>
        private void onEquipClicked(PCustomDataType.PEquipPos equipPos, PCustomDataType.PGoods pGoods)
        {
            if (pGoods == null) return;
            if (equipPos.pos == i_CurrPos) return;

            AutoPolish = false;

            curSelectEquip = pGoods;
            curSelectEquipPos = RoleMode.Instance.GetEquipPos(pGoods.pos);
            // Convert.ToByte throws OverflowException for a position above 255.
            i_CurrPos = Convert.ToByte(equipPos.pos);
            UpdateEquipInfo();
            SetCurSlot(0);
            showEuqipInfo();
        }

        #region 锤炼融合

        /// <summary>
        /// Builds a colour-prefixed line of attribute name, value and star count from the
        /// SysPolishVo config. Any exception, such as a missing config or a colour outside the
        /// ColorStrings range, gives a null vo and a single-space string.
        /// </summary>
        private string GetPropertyString(UInt32 id ,out SysPolishVo vo)
        {
            try
            {
                vo = BaseDataMgr.instance.GetDataById<SysPolishVo>(id);
                string fmt = string.Format("{0}{1} : {2}({3}星)",
                    ColorUtils.ColorStrings[(int)(vo.color - 1)],
                    VoUtils.GetRoleAttr((int)vo.attr),
                    VoUtils.GetAttrPercent(vo.value),
                    vo.star);
                return fmt;
            }
            catch
            {
                vo = null;
                return " ";
            }
        }

        //当前等级，是否可以跳转到下一槽位
        private bool i_isSlotNext = false;
        /// <summary>
        /// Selects a slot. Slot 0 means the highest slot present. A slot that exists is selected. A
        /// missing slot with a config for the slot after the current one shows the unlock tip and
        /// returns without changing anything; otherwise it falls back to the highest slot. Example:
        /// slots 1 and 2 exist, the player is on 2 and presses next. SetCurSlot(3) finds nothing;
        /// if config 3 exists, the tip is shown and the view stays on 2.
        /// </summary>
        private void SetCurSlot(int slot)
        {
            i_isSlotNext = false;
            bool bFind = false;
            byte tslot = 0;
            foreach (PCustomDataType.PTemper tp in curSelectEquipPos.temperAttrs)
            {
                // Tracks the highest slot seen. The loop breaks on a match, so tslot is only the
                // true maximum when no slot matches, which is always the case for slot 0.
                tslot = tp.slot > tslot ? tp.slot : tslot ;
                if (tp.slot == slot)
                {
                    bFind = true;
                    m_CurSlot = (byte)slot;
                    break;
                }
            }
            if(slot == 0)
            {
                bFind = true;
                m_CurSlot = tslot;
            }

            if (bFind)
            {
                // A config for the slot after this one means the next-slot button may be offered.
                SysPolishControlVo pc = BaseDataMgr.instance.GetDataById<SysPolishControlVo>(m_CurSlot + 1u);
                if (pc != null)
                {
                    i_isSlotNext = true;
                }
            }
            else
            {
                // Reached only when the loop finished without a break, so tslot here is the
                // highest slot present.
                SysPolishControlVo pc = BaseDataMgr.instance.GetDataById<SysPolishControlVo>(m_CurSlot + 1u);
                if (pc != null)
                {
                    string strTip = string.Format("玩家锤炼出5条12星并且达到{0}级时，可以开启下一个锤炼槽", RoleRebornMode.Instance.GetRebornAndLv(pc.lvl));
                    i_isSlotNext = true;
                    MessageManager.Show(strTip);
                    return;
                }
                i_isSlotNext = false;
                m_CurSlot = tslot;
            }
            
            PCustomDataType.PTemper slotTemper = GetCurSlot();
            // isUpgrade 0 means the slot has not been broken through yet. The breakthrough panel
            // is shown with its gold cost (goods[0][1]) and its item id and count (goods[1][0],
            // goods[1][1]), each shown red when short. The breakthrough button is greyed while the
            // role level is below the config level.
            if (slotTemper.isUpgrade == 0)
            {
                SysPolishControlVo vo = BaseDataMgr.instance.GetDataById<SysPolishControlVo>(m_CurSlot);
                if (vo != null && MeVo.instance.Level < vo.lvl)
                {
                    m_xilianObj.SetActive(false);
                    lab_txt.SetActive(true);
                    lab_txt.text = string.Format("角色等级达到{0}级后可突破解锁", RoleRebornMode.Instance.GetRebornAndLv(vo.lvl));
                    btn_up.isEnabled = false;
                    btn_up.background.IsGray = true;
                }
                else
                {
                    m_xilianObj.SetActive(false);
                    lab_txt.SetActive(false);
                    btn_up.isEnabled = true;
                    btn_up.background.IsGray = false;
                }
                m_PolishTpObj.SetActive(true);
                m_PolishXlObj.SetActive(false);
                spr_PolishTpItem.SetItemIcon(vo.goods[1][0]);
                int gcount = GoodsMode.Instance.getGoodsCountInBag(vo.goods[1][0]);
                lab_PolishTpGold.text = vo.goods[0][1].ToString();
                lab_PolishTpGold.color = MeVo.instance.gold < vo.goods[0][1] ? ColorConst.RED_COLOR : ColorConst.WHITE_COLOR;
                lab_PolishTpItem.text = gcount + "/" + vo.goods[1][1].ToString();
                lab_PolishTpItem.color = gcount < vo.goods[1][1] ? ColorConst.RED_COLOR : ColorConst.WHITE_COLOR;
                btn_up.SetActive(true);
                btnxilianObj.SetActive(false);
            }
            else
            {
                m_PolishXlObj.SetActive(true);
                m_PolishTpObj.SetActive(false);
                m_xilianObj.SetActive(true);
                lab_txt.SetActive(false);
                btn_up.SetActive(false);
                btnxilianObj.SetActive(true);
            }
            // Locks are cleared before the rows are refilled, so the lock count and cost label
            // start at zero for each slot.
            ClearLock();
            showEuqipInfo();
        }

        /// <summary>
        /// Linear search of the selected equipment's slots; returns null when no entry has slot
        /// m_CurSlot.
        /// </summary>
        private PCustomDataType.PTemper GetCurSlot()
        {
            foreach (PCustomDataType.PTemper tp in curSelectEquipPos.temperAttrs)
            {
                if (m_CurSlot == tp.slot)
                {
                    return tp;
                }
            }
            return null;
        }

        /// <summary>
        /// Refreshes the roll cost labels from current gold and bag counts, each shown red when
        /// short. Example: with 2 lock items and 3 locked rows the label reads "2/3" in red.
        /// Breakthrough costs are refreshed only for slots above 1.
        /// </summary>
        private void UpdateItemCount()
        {
            ulong gold = MeVo.instance.gold;
            i_ItemCount = GoodsMode.Instance.getGoodsCountInBag(polishItemID);
            i_LockCount = GoodsMode.Instance.getGoodsCountInBag(polishLockID);

            lab_PolishGold.text = polishCostGold.ToString();
            lab_PolishGold.color = gold < polishCostGold ? ColorConst.RED_COLOR : ColorConst.WHITE_COLOR;

            lab_PolishItem.text = i_ItemCount.ToString() + "/1";
            lab_PolishItem.color = i_ItemCount <= 0 ? ColorConst.RED_COLOR : ColorConst.WHITE_COLOR;

            lab_PolishLock.text = i_LockCount + "/" + attrLockNum.ToString();
            lab_PolishLock.color = i_LockCount < attrLockNum ? ColorConst.RED_COLOR : ColorConst.WHITE_COLOR;

            if (m_CurSlot > 1)
            {
                SysPolishControlVo Polishcfg = BaseDataMgr.instance.GetDataById<SysPolishControlVo>(m_CurSlot);
                if (Polishcfg != null)
                {
                    int gcount = GoodsMode.Instance.getGoodsCountInBag(Polishcfg.goods[1][0]);
                    lab_PolishTpGold.text = Polishcfg.goods[0][1].ToString();
                    lab_PolishTpGold.color = MeVo.instance.gold < Polishcfg.goods[0][1] ? ColorConst.RED_COLOR : ColorConst.WHITE_COLOR; ;
                    lab_PolishTpItem.text = gcount + "/" + Polishcfg.goods[1][1].ToString();
                    lab_PolishTpItem.color = gcount < Polishcfg.goods[1][1] ? ColorConst.RED_COLOR : ColorConst.WHITE_COLOR;
                }
            }
        }

        //是否可以锤炼
        private bool checkIsShengPin(PCustomDataType.PEquipPos equipPos)
        {
            // Accepts every equipment position.
            return true;
        }

        /// <summary>
        /// Needs a selected item. It then runs the same 12-star pairing check as OnAutoPolishClick,
        /// so that rolling over an unpaired 12-star candidate asks for confirmation before a single
        /// roll.
        /// </summary>
        private void onBtnPolishClick(GameObject go)
        {
            if (curSelectEquip == null)
            {
                MessageManager.Show(LanguageManager.GetWord("PolishView_800"));
                return;
            }

            bool bTip = false;
            foreach (PolishAttributeObj tpol in attrObjs)
            {
                tpol.is_Update1 = tpol.is_Update2 = false;
            }
            foreach (PolishAttributeObj tpo in attrObjs)
            {
                if (tpo.Attribute2 != null && tpo.Attribute2.star == 12)
                {
                    bTip = true;
                    foreach (PolishAttributeObj tpol in attrObjs)
                    {
                        if (!tpol.is_Update1 && tpol.Attribute1 != null && tpol.Attribute1.id == tpo.Attribute2.id)
                        {
                            bTip = false;
                            tpol.is_Update1 = true;
                            break;
                        }
                    }
                }
                if (bTip)
                {
                    break;
                }
            }
            if (bTip)
            {
                ConfirmMgr.Instance.ShowCommonAlert2("玩家锤炼洗出了12星的属性，是否不保存属性直接重新锤炼?", "TEMPER_12", () =>
                {
                    ConfirmPolish();
                });
            }
            else
            {
                ConfirmPolish();
            }
        }

        /// <summary>
        /// Sends the save request only when at least one row holds a candidate; otherwise the click
        /// does nothing.
        /// </summary>
        private void onBtnPolishSaveClick(GameObject go)
        {
            bool bTip = false;
            foreach (PolishAttributeObj tpo in attrObjs)
            {
                if (tpo.Attribute2 != null)
                {
                    bTip = true;
                    break;
                }
            }
            if (bTip)
            {
                Singleton<TemperControl>.Instance.Request14_65(i_CurrPos, m_CurSlot);
            }
        }

        /// <summary>
        /// Breakthrough needs a control config for the current slot, enough gold for goods[0][1]
        /// and goods[1][1] of item goods[1][0]. A short item count opens the guide to getting it;
        /// the request is sent only when all checks pass.
        /// </summary>
        private void onBtnUpClick(GameObject go)
        {
            SysPolishControlVo vo = BaseDataMgr.instance.GetDataById<SysPolishControlVo>(m_CurSlot);
            if (vo == null)
            {
                return;
            }

            if (!GoodsConst.isGoldEnough((int)vo.goods[0][1]))
            {
                return;
            }

            int countInBag = GoodsMode.Instance.getGoodsCountInBag(vo.goods[1][0]);
            if (countInBag < vo.goods[1][1])
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)vo.goods[1][0]);
                return;
            }
            Singleton<TemperControl>.Instance.Request14_66(i_CurrPos, m_CurSlot);
        }

        /// <summary>
        /// Gold is checked first and a shortfall stops auto mode. With auto-buy on, CheckItem and
        /// CheckLockItem handle missing items. With auto-buy off, a missing roll item or too few
        /// lock items opens the guide to getting them and stops auto mode, so the loop never keeps
        /// retrying a roll that cannot be paid for.
        /// </summary>
        private void ConfirmPolish(bool isAuto = false)
        {
            IsGuideClose = false;
            if (!GoodsConst.isGoldEnough((int)polishCostGold))
            {
                AutoPolish = false;
                return;
            }

            if (ckbAutoBuyItem.value)
            {
                CheckItem(isAuto);
            }
            else
            {
                i_ItemCount = GoodsMode.Instance.getGoodsCountInBag(polishItemID);
                i_LockCount = GoodsMode.Instance.getGoodsCountInBag(polishLockID);
                if (i_ItemCount <= 0)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(polishItemID);
                    AutoPolish = false;
                    return;
                }
                if (i_LockCount < attrLockNum)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(polishLockID);
                    AutoPolish = false;
                    return;
                }
                RequestPolish(m_CurSlot);
            }
        }

        /// <summary>
        /// 检查打造所需的材料是否足够，不足弹出钻石购买框
        /// </summary>
        /// <param name="iAuto">是否是自动购买</param>
        /// <returns></returns>
        private bool CheckItem(bool iAuto = false)
        {
            // While the purchase dialog is open, i_isAuto is cleared so Update sends nothing.
            // Confirming restores it to iAuto and goes on to the lock-item check; cancelling stops
            // auto mode. A false return means the request is deferred to the dialog.
            i_ItemCount = GoodsMode.Instance.getGoodsCountInBag(polishItemID);
            if (i_ItemCount <= 0)
            {
                i_isAuto = false;
                MallMode.Instance.ShowAutoBuyView(polishItemID, "TEMPER_ITEM", true
                    , () =>
                    {
                        i_isAuto = iAuto;
                        CheckLockItem(iAuto);
                    }
                    , () =>
                    {
                        AutoPolish = false;
                    });
                return false;
            }
            return CheckLockItem(iAuto);
        }

        /// <summary>
        /// 检查锁住的材料是否足够，不足弹出钻石购买框
        /// </summary>
        /// <returns></returns>
        private bool CheckLockItem(bool iAuto = false)
        {
            // With no locked rows, no lock item is needed and the roll is sent at once. Otherwise
            // the purchase dialog handling matches CheckItem, and confirming sends the roll
            // directly.
            if (attrLockNum != 0)
            {
                i_LockCount = GoodsMode.Instance.getGoodsCountInBag(polishLockID);
                if (i_LockCount < attrLockNum)
                {
                    i_isAuto = false;
                    MallMode.Instance.ShowAutoBuyView(polishLockID, "TEMPER_LOCK_ITEM", true
                        , () =>
                        {
                            i_isAuto = iAuto;
                            RequestPolish(m_CurSlot);
                        }
                        , () =>
                        {
                            AutoPolish = false;
                        });
                    return false;
                }
            }
            RequestPolish(m_CurSlot);
            return true;
        }

        /// <summary>
        /// Sends the ids of current attributes in locked rows; a locked row without a current
        /// attribute adds nothing. i_isSend is set after sending, so Update waits for the
        /// PolishMode reply before the next automatic roll.
        /// </summary>
        private void RequestPolish(byte slot)
        {
            List<uint> locklist = new List<uint>();
            for (int i = 0; i < attrObjs.Count(); i++)
            {
                if (attrObjs[i].isLock == true && attrObjs[i].Attribute1 != null)
                {
                    locklist.Add(attrObjs[i].Attribute1.id);
                }
            }
            IsGuideClose = true;
            Singleton<TemperControl>.Instance.Request14_64(i_CurrPos,slot, ckbAutoBuyItem.value, locklist);
            i_isSend = true;
        }

        #endregion
    }
}
