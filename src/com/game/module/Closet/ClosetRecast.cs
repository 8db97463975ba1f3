/*
 * Drives the wardrobe recast panel: four Item rows show a piece's recast attributes and let the
 * player lock rows, and ClosetRecast reads the piece's level, experience and material stock to
 * size each request. A manual recast gathers the 1-based slots of locked rows and sends them with
 * the chosen material amount through ClosetControl. An automatic run loops: doAutoRecast sends a
 * request and starts WaitFor, which checks the rows half a second later and either stops the run
 * or calls StillRecast to send the next one. The count, needCount and useCount fields are shared
 * by these steps and are refreshed by updateMaterial, which SetButton and ShowRecastInfo both
 * call.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.module.effect;
using com.game.module.Closet;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Closet;

/// <summary>
/// One attribute row of the panel; isActive tells whether it holds data and isLock whether the
/// player has locked it, and ClosetRecast reads both when building requests and deciding whether to
/// stop.
/// </summary>
class Item : MonoBehaviour
{
    private UILabel attr;

    private UILabel attrAdd;

    private Button btn;

    private UISprite lockIcon;
    public bool isLock;

    public bool isActive;

    public PCustomDataType.PWardrobeEnchant data;

    /// <summary>
    /// Must run before setData or onLock, since both use the child widgets looked up here;
    /// ClosetRecast.Init calls it once per row.
    /// </summary>
    public void Init()
    {
        attr = NGUITools.FindInChild<UILabel>(gameObject, "attr");
        attrAdd = NGUITools.FindInChild<UILabel>(gameObject, "attrAdd");
        btn = NGUITools.FindInChild<Button>(gameObject, "btn_lock");
        btn.onClick = onLock;
        lockIcon = NGUITools.FindInChild<UISprite>(gameObject, "btn_lock/lock");
    }

    /// <summary>
    /// A null entry turns the row into a placeholder with the lock button hidden and isActive
    /// false, which keeps the row out of lock lists and color checks; lv is passed on only to the
    /// added-value text.
    /// </summary>
    public void setData(PCustomDataType.PWardrobeEnchant data, ushort lv = 0)
    {
        this.data = data;
        if (data == null)
        {
            attr.text = string.Format("[8f602f]{0}[-]", LanguageManager.GetWord("ClosetRecast_300"));
            attrAdd.text = string.Empty;
            btn.SetActive(false);
            isActive = false;
            return;
        }
        isActive = true;
        btn.SetActive(true);
        attr.text = Singleton<ClosetMode>.Instance.GetRecastAttrDesc(data);
        attrAdd.text = Singleton<ClosetMode>.Instance.GetRecastAttrAddDesc(data, lv);
    }

    /// <summary>
    /// Flips the lock and swaps the icon sprite and size; the argument is not read, so
    /// ClosetRecast.update can call it with null to unlock a row.
    /// </summary>
    public void onLock(GameObject go)
    {
        isLock = !isLock;
        lockIcon.spriteName = isLock ? "suo2" : "suo3";
        if (isLock)
        {
            lockIcon.SetDimensions(38,45);
        } else
        {
            lockIcon.SetDimensions(51,45);
        }
    }
}

namespace Com.Game.Module.Closet
{
    /// <summary>
    /// 衣橱重铸界面
    /// </summary>
    class ClosetRecast : BaseView<ClosetRecast>
    {
        private uint fashionId;
        private GameObject itemGo;
        private UILabel txtName;
        private UILabel txtAttr;
        private UILabel txtFightPoint;

        private UILabel materialName;
        private UILabel lv;
        private UILabel expLabel;
        private UILabel curAdd;
        private UILabel nextAdd;
        private List<Item> items = new List<Item>();

        private ItemContainer material;

        /// <summary>
        /// Number of the recast material in the bag, refreshed by updateMaterial.
        /// </summary>
        private int count;

        /// <summary>
        /// Material still needed for the next recast level as given by ClosetMode; zero makes
        /// updateMaterial disable both recast buttons and makes StillRecast end an automatic run.
        /// </summary>
        private int needCount;

        /// <summary>
        /// Material amount sent with each request; updateMaterial sets it to the smaller of count
        /// and needCount, and onJian lowers it but not below 1.
        /// </summary>
        private int useCount;

        private UInt32 materialId;

        private PCustomDataType.PWardrobe data;

        private Button jian;

        private Button btn;

        private Button btn_AutoRecast;
        private Button btn_Stop;

        private UISlider slider;
        private GameObject m_ResetPanel;
        private UIInput m_Input;

        /// <summary>
        /// True while an automatic run is going; doAutoRecast sends nothing when it is false, and
        /// while it is true updateMaterial and updateUseCount do not re-enable the manual button.
        /// </summary>
        public bool isAuto;

        /// <summary>
        /// Color threshold for WaitFor: an unlocked row at or above it ends the automatic run.
        /// </summary>
        public byte ColorNum;

        protected override void Init()
        {
            base.Init();
            itemGo = FindChild("item/item");
            txtName = FindInChild<UILabel>("item/equipname");
            txtAttr = FindInChild<UILabel>("item/attr");
            txtFightPoint = FindInChild<UILabel>("item/point");
            items.Clear();
            // Rows are added in order itemAttr1 to itemAttr4, so list index i is slot i + 1 in
            // requests and row i shows recastAttr[i].
            for (int i = 1; i <= 4; i++)
            {
                Item item = NGUITools.AddMissingComponent<Item>(FindChild("itemAttr" + i));
                item.Init();
                items.Add(item);
            }

            material = NGUITools.AddMissingComponent<ItemContainer>(FindChild("material"));
            material.initContainer();
            jian = FindInChild<Button>("jian");
            btn = FindInChild<Button>("btn");
            btn_AutoRecast = FindInChild<Button>("btn_AutoRecast");
            // Sets isAuto and the enhance view's isViewClose flag, which StillRecast, AutoRecast
            // and doAutoRecast all require, then opens the auto-recast setup view unless the piece
            // has expired.
            btn_AutoRecast.onClick = o => {
                isAuto = true;
                Singleton<ClosetEnhanceView>.Instance.isViewClose = true;
                PCustomDataType.PWardrobe w = Singleton<ClosetMode>.Instance.getMyWardrobe(fashionId);
                if(Singleton<ClosetMode>.Instance.IsOutDate(w))
                {
                    MessageManager.ShowError(LanguageManager.GetWord("ClosetView_3500"));
                    return;
                }
                Singleton<ClosetAutoRecastView>.Instance.OpenView();
            };
            btn_Stop = FindInChild<Button>("btn_Stop");
            btn_Stop.onClick = o => {
                isAuto = false;
                SetButton(false);
            };
            jian.onClick = onJian;
            btn.onClick = onRecast;
            lv = FindInChild<UILabel>("lv");
            expLabel = FindInChild<UILabel>("slider/label");
            slider = FindInChild<UISlider>("slider");
            curAdd = FindInChild<UILabel>("curAdd");
            nextAdd = FindInChild<UILabel>("nextAdd");
            materialName = FindInChild<UILabel>("materialName");
            FindInChild<UIWidgetContainer>("rule").onClick = o =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
            };
            btn_Stop.SetActive(false);

            m_ResetPanel = FindChild("okPanel");
            m_ResetPanel.SetActive(false);
            FindInChild<Button>("okPanel/btn_close").onClick = (o)=> { m_ResetPanel.SetActive(false); };
            FindInChild<Button>("btn_reset").onClick = (o) => { m_ResetPanel.SetActive(true); };
            m_Input = FindInChild<UIInput>("okPanel/input");
            // The typed text is upper-cased first, so the confirmation word in any letter case
            // triggers the reset of the current piece.
            EventDelegate.Add(m_Input.onSubmit, () => {
                string s = m_Input.value.ToUpperInvariant();
                if (s == "OK")
                {
                    Singleton<ClosetControl>.Instance.Reset(fashionId);
                }
            });
    }

        public static int color = 4;

        /// <summary>
        /// True when any active, unlocked row has color 5 or higher; manual and automatic starts
        /// then ask for confirmation first.
        /// </summary>
        private bool isNeedRecastTip()
        {
            
            foreach(Item a in items)
            {
                if(a.isActive && !a.isLock && a.data.color >= 5)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Manual recast: when isNeedRecastTip holds, the request is sent only from the ConfirmMgr
        /// accept callback.
        /// </summary>
        private void  onRecast(GameObject go)
        {
           if(isNeedRecastTip())
            {

                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("ClosetRecast_400"), "CLOSET_RECAST", () =>
                {
                    doRecast();
                });
                return;
            }
            doRecast();
        }

        /// <summary>
        /// Clearing isViewClose makes StillRecast, AutoRecast and doAutoRecast stop acting; the
        /// buttons return to manual mode.
        /// </summary>
        public void SetAutoRecastClose()
        {
            Singleton<ClosetEnhanceView>.Instance.isViewClose = false;
            SetButton(false);
        }

        /// <summary>
        /// Next step of an automatic run, called from WaitFor; the isAuto parameter is not read,
        /// and sending still depends on the isAuto field checked in doAutoRecast.
        /// </summary>
        public void StillRecast(bool isAuto = true)
        {
            // needSure is computed but never read. A need of 0 means the top level was reached
            // during the run, so the automatic run ends here.
            if (needCount == 0)
            {
                this.isAuto = false;
                SetButton(false);
                return;
            }
            int needSure = count / needCount;
            // Continues only while isViewClose is set and the bag holds at least needCount; unlike
            // AutoRecast no confirmation is shown, both branches send the next request directly.
            if (Singleton<ClosetEnhanceView>.Instance.isViewClose)
            {
                if (isNeedRecastTip())
                {
                        if (count - needCount >= 0)
                        {
                            doAutoRecast();
                        }
                    return;
                }else
                {
                    if (count - needCount >= 0)
                    {
                        doAutoRecast();
                    }
                }
            }
        }

        /// <summary>
        /// Starts an automatic run: when isNeedRecastTip holds, the buttons switch and the first
        /// request is sent only after the player accepts, otherwise at once. Nothing starts unless
        /// count covers needCount, e.g. 2 in the bag against a need of 3 does nothing.
        /// </summary>
        public void AutoRecast(bool isAuto = true)
        {
            int needSure = count / needCount;
            if (Singleton<ClosetEnhanceView>.Instance.isViewClose)
            {
                if (isNeedRecastTip())//需要二次确认
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("ClosetRecast_400"), "CLOSET_RECAST", () =>
                    {
                        if (count - needCount >= 0)
                        {
                            SetButton(true);
                            doAutoRecast();
                        }
                    });
                    return;
                }
                else
                {
                    if (count - needCount >= 0)
                    {
                        SetButton(true);
                        doAutoRecast();
                    }
                }
            }
        }

        /// <summary>
        /// true puts the panel in automatic mode (manual button off, stop shown), false in manual
        /// mode; both refresh the material data, which can disable buttons again when needCount or
        /// useCount is zero.
        /// </summary>
        public void SetButton(bool state)
        {
            if(state)
            {
                btn.isEnabled = false;
                btn_AutoRecast.SetActive(false);
                btn_Stop.SetActive(true);
                updateMaterial();
            }else
            {
                btn.isEnabled = true;
                btn_AutoRecast.SetActive(true);
                btn_Stop.SetActive(false);
                updateMaterial();
            }
        }

        /// <summary>
        /// Sends the 1-based slots of active locked rows with useCount; e.g. locks on the first and
        /// third rows give slots [1, 3].
        /// </summary>
        private void doRecast()
        {
            List<byte> itemBytes = new List<byte>();
            for (int i = 0; i < 4; i++)
            {
                Item item = items[i];
                if (item.isActive && item.isLock)
                {
                    itemBytes.Add((byte)(i + 1));
                }
            }
            Singleton<ClosetControl>.Instance.requestRecast(fashionId, itemBytes, (UInt16)useCount);
        }

        /// <summary>
        /// Runs half a second after each automatic request, so the rows checked are those last
        /// written by ShowRecastInfo, for example after a code 11 update. With all four rows
        /// active, the first chain stops the run when any unlocked row is at or above ColorNum; the
        /// second then calls StillRecast when any unlocked row is below it, but after a stop isAuto
        /// is false so doAutoRecast sends nothing. E.g. ColorNum 5, colors 3,5,2,4, no locks: row 2
        /// stops the run, row 1 reaches StillRecast, nothing is sent.
        /// </summary>
        IEnumerator WaitFor()
        {
            yield return new WaitForSeconds(0.5f);
            if (items[0].isActive && items[1].isActive && items[2].isActive && items[3].isActive)
            {//所有
                if (items[0].data.color >= ColorNum && !items[0].isLock)
                {
                    isAuto = false;
                    SetButton(false);
                }
                else if (items[1].data.color >= ColorNum && !items[1].isLock)
                {
                    isAuto = false;
                    SetButton(false);
                }
                else if (items[2].data.color >= ColorNum && !items[2].isLock)
                {
                    isAuto = false;
                    SetButton(false);
                }
                else if (items[3].data.color >= ColorNum && !items[3].isLock)
                {
                    isAuto = false;
                    SetButton(false);
                }

                if (items[0].data.color < ColorNum && !items[0].isLock)
                {
                    StillRecast(true);
                }
                else if (items[1].data.color <ColorNum && !items[1].isLock)
                {
                    StillRecast(true);
                }
                else if (items[2].data.color < ColorNum && !items[2].isLock)
                {
                    StillRecast(true);
                }
                else if (items[3].data.color < ColorNum && !items[3].isLock)
                {
                    StillRecast(true);
                }
            }
            else
            {
                // With any row empty no color check is made and the run simply continues.
                StillRecast(true);
            }
            // With every row locked neither color chain can match, so this call keeps the run
            // going.
            if(items[0].isLock && items[1].isLock && items[2].isLock && items[3].isLock)
            {
                StillRecast(true);
            }
        }

        /// <summary>
        /// Builds the same slot list as doRecast, but the scan stops once isViewClose is false, and
        /// the request and the following WaitFor check are issued only while isAuto is set; this
        /// pair is the loop body of an automatic run.
        /// </summary>
        private void doAutoRecast()
        {
            List<byte> itemBytes = new List<byte>();
            for (int i = 0; i < 4; i++)
            {
                if (!Singleton<ClosetEnhanceView>.Instance.isViewClose)
                {
                    break;
                }
                Item item = items[i];
                if (item.isActive && item.isLock)
                {
                    itemBytes.Add((byte)(i + 1));
                }
            }
            if (isAuto)
            {
                Singleton<ClosetControl>.Instance.requestRecast(fashionId, itemBytes, (UInt16)useCount);
                CoroutineManager.StartCoroutine(WaitFor(), true);
            }
        }

        /// <summary>
        /// Lowers the amount to use by one, stopping at 1, then redraws the amount label.
        /// </summary>
        private void onJian(GameObject go)
        {
            if (useCount > 1)
            {
                useCount--;
            }
            updateUseCount();
        }


        /// <summary>
        /// Entry point for showing a piece: stores the id, subscribes to ClosetMode updates,
        /// redraws everything and resets the buttons to manual mode; locked rows are unlocked
        /// through onLock so the new piece starts with no row locked.
        /// </summary>
        public void update(uint fashionId)
        {
            this.fashionId = fashionId;
            RegisterUpdateHandler();
            ShowRecastInfo();
            btn_Stop.SetActive(false);
            btn.isEnabled = true;
            btn.SetActive(true);
            btn_AutoRecast.SetActive(true);
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].isLock == true)
                    items[i].onLock(null);
            }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            
            Singleton<ClosetMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ClosetMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only update code 11 redraws this panel; other codes are ignored.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
            if (code == 11)
            {
                ShowRecastInfo();
            }
        }

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        public override bool isDestroy { get { return true; } }

        public override int panelID { get { return 271; } }

        /// <summary>
        /// Redraws from ClosetMode's wardrobe data and the recast table row for the current recast
        /// level, whose exp is the experience needed; exp 0 there leaves the next-level text empty.
        /// </summary>
        private void ShowRecastInfo()
        {
            UInt32 id = fashionId;
            data = Singleton<ClosetMode>.Instance.getMyWardrobe(id);
            SysWardrobeVo wardrobeVo = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id);
            Singleton<ItemManager>.Instance.InitItem(itemGo, id, ItemType.Wardrobe);
            int attrId = (int)wardrobeVo.att[0];
            uint attrBase = Singleton<ClosetMode>.Instance.GetClosetBaseAttr(id);

            txtName.text = Singleton<ClosetMode>.Instance.GetClosetName(wardrobeVo.name);
            txtAttr.text = ColorUtils.SetTextColor(VoUtils.GetRoleAttr((int)wardrobeVo.att[0]) + ":", attrBase.ToString());
            txtFightPoint.text = ColorUtils.SetTextColor(LanguageManager.GetWord("ClosetFumoView_400"), Singleton<ClosetMode>.Instance.GetFightPoint(data).ToString());
            Singleton<ClosetView>.Instance.SetStar(FindChild("item/stars"), data.strenLvl);
            materialId = wardrobeVo.soul_id;

            lv.text = "lv." + data.recastLvl;

            SysWardrobeRecastVo sysClosetRecast = BaseDataMgr.instance.GetDataById<SysWardrobeRecastVo>(data.recastLvl);
            expLabel.text = data.recastExp + "/" + sysClosetRecast.exp;
            slider.value = data.recastExp * 1f / (sysClosetRecast.exp);
            // attr_percent is stored in hundredths; e.g. 250 is shown as 2.5.
            curAdd.text = string.Format(LanguageManager.GetWord("ClosetRecast_100"), sysClosetRecast.attr_percent * 1f / 100);
            if (sysClosetRecast.exp > 0)
            {
                // The next row is read only when the current level needs experience, so the top
                // level does not look up a row above it.
                SysWardrobeRecastVo nextRecast = BaseDataMgr.instance.GetDataById<SysWardrobeRecastVo>(data.recastLvl + 1u);
                nextAdd.text = string.Format(LanguageManager.GetWord("ClosetRecast_200"), nextRecast.attr_percent * 1f / 100);
            }else
            {
                nextAdd.text = String.Empty;
            }
            updateMaterial();
            showRecastAttr(data);
        }

        /// <summary>
        /// Recomputes count, needCount and useCount and the button states. Example: 7 in the bag
        /// and a need of 3 gives useCount 3, 2 in the bag gives 2, and 0 in the bag gives 0, after
        /// which updateUseCount disables both buttons.
        /// </summary>
        private void updateMaterial()
        {
            material.setGoods(materialId);
            material.updateGoodsSprite();
            materialName.text = material.getItemColorName();

            count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(materialId);
            
            needCount = Singleton<ClosetMode>.Instance.getNextNeedCount(materialId, data.recastLvl, data.recastExp);

            // A need of 0 disables both recast buttons and hides the decrease button; the label
            // shows only the bag count.
            if (needCount == 0)
            {               
                material.labelNumber.text = count > 0 ? count.ToString() : String.Empty; ;
                jian.SetActive(false);
                btn.isEnabled = false;
                btn_AutoRecast.isEnabled = false;
            }
            else
            {
                jian.SetActive(true);
                if(!isAuto)
                {
                    btn.isEnabled = true;
                }
                btn_AutoRecast.isEnabled = true;
                useCount = Math.Min(count, needCount);
                updateUseCount();
            }


        }

        /// <summary>
        /// Shows the amount as useCount/count, e.g. 3/7, and enables the buttons only for a
        /// positive amount; the manual button stays off during an automatic run.
        /// </summary>
        private void updateUseCount()
        {
            if (useCount > 0)
            {
                material.labelNumber.text = useCount + "/" + count;
                if (!isAuto)
                {
                    btn.isEnabled = true;
                }
                btn_AutoRecast.isEnabled = true;
            }
            else
            {
                material.labelNumber.text = String.Empty;
                btn.isEnabled = false;
                btn_AutoRecast.isEnabled = false;
            }
        }

        /// <summary>
        /// Fills rows in order from recastAttr; rows past the list end become placeholders and
        /// entries past the fourth are not shown.
        /// </summary>
        private void showRecastAttr(PCustomDataType.PWardrobe data)
        {
            List<PCustomDataType.PWardrobeEnchant> itemAttrs = data.recastAttr;
            int count = itemAttrs.Count;
            for (int i = 0; i < items.Count; i++)
            {
                if (count > i)
                {
                    items[i].setData(itemAttrs[i], data.recastLvl);
                }
                else
                {
                    items[i].setData(null);
                }
            }
        }
    }
}
