/*
 * Refine panel for the selected weapon. It shows a spinnable weapon model, four material slots for
 * the next refine level, the accumulated refine bonus and the next level's bonus, and single and
 * auto refine buttons. updateInfo drives the display from a config entry and the player's PWeapon
 * in WeaponModel. Auto mode is polled from Update: every 0.2 s it may send a refine request
 * through WeaponControl, but after one send it waits until updateInfo or the
 * UPDATE_REFINE_AUTO_STOP code clears b_IsSend. The model is created once through RoleDisplay,
 * swapped for later weapons, and released by destoryModel.
 */
using com.game.module.test;
using UnityEngine;
using com.game.Public.Rules;
using com.game.data;
using com.game.manager;
using com.game.utils;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.cmd;
using com.game.module.Guide;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.Role;
using com.game.consts;

namespace Assets.Scripts.com.game.module.Weapon
{
    public class WeaponRefine : SimpleView, WeaponSubView
    {

        private SpinWithMouse modelSpin;
        private RoleDisplay WeaponMod;
        private GameObject modeParent;
        private UILabel prop;
        private UILabel rate;
        private UILabel labelName;
        private UILabel total;
        private UILabel title;
        private Button btn;
        private Button btn_Auto;
        private uint weaponId;
        //item
        private ItemContainer item1;
        private ItemContainer item2;
        private ItemContainer item3;
        private ItemContainer item4;
        private Button btn1;
        private Button btn2;
        private Button btn3;
        private Button btn4;
        private ItemContainer[] items;
        private Button[] btns;
        /// <summary>
        /// Rows of soul_goods for the current refine level, each holding [goods id, needed count];
        /// set in updateInfo and read by OnAddClick.
        /// </summary>
        private uint[][] goods;
        /// <summary>
        /// Toggled by the auto button; while true, UpdateAutoRefine sends requests.
        /// </summary>
        private bool b_IsAuto = false;
        /// <summary>
        /// Set after each auto send and cleared by updateInfo, the stop code or leaving auto mode,
        /// so only one request is pending at a time.
        /// </summary>
        private bool b_IsSend = false;
        /// <summary>
        /// Countdown in seconds until the next auto attempt. Because it starts at 0, the first tick
        /// after enabling auto sends at once.
        /// </summary>
        private float f_AutoTime = 0;
        protected override void Init()
        {

            modeParent = FindChild("modeParent");
            modelSpin = FindInChild<SpinWithMouse>("modeParent");
            btn = FindInChild<Button>("btn_lianhun");
            btn_Auto = FindInChild<Button>("btn_autolianhun");
            prop = FindInChild<UILabel>("prop");
            total = FindInChild<UILabel>("total");
            title = FindInChild<UILabel>("title3");
            rate = FindInChild<UILabel>("rate");
            labelName = FindInChild<UILabel>("titleBg/title1");
            btn.onClick = this.OnClick;
            btn_Auto.onClick = this.OnAutoClick;
            item1 = NGUITools.FindChild(view, "item1/item").AddMissingComponent<ItemContainer>().initContainer();
            item2 = NGUITools.FindChild(view, "item2/item").AddMissingComponent<ItemContainer>().initContainer();
            item3 = NGUITools.FindChild(view, "item3/item").AddMissingComponent<ItemContainer>().initContainer();
            item4 = NGUITools.FindChild(view, "item4/item").AddMissingComponent<ItemContainer>().initContainer();
            item1.SetNumStroke(UILabel.Effect.None, ColorConst.WHITE_COLOR);
            item2.SetNumStroke(UILabel.Effect.None, ColorConst.WHITE_COLOR);
            item3.SetNumStroke(UILabel.Effect.None, ColorConst.WHITE_COLOR);
            item4.SetNumStroke(UILabel.Effect.None, ColorConst.WHITE_COLOR);
            btn1 = FindInChild<Button>("item1/btn_Add");
            btn2 = FindInChild<Button>("item2/btn_Add");
            btn3 = FindInChild<Button>("item3/btn_Add");
            btn4 = FindInChild<Button>("item4/btn_Add");
            items = new ItemContainer[]
            {
                item1,
                item2,
                item3,
                item4
            };
            btns = new Button[] { btn1, btn2, btn3, btn4 };
            // All four add buttons share one handler, and OnAddClick tells them apart through
            // UIWidgetContainer.current.
            foreach (Button addButton in btns)
            {
                addButton.onClick = OnAddClick;
            }
        }

        public void popRules()
        {
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 233);
        }


        /// <summary>
        /// The index of the clicked button picks the matching row of goods, whose goods id opens
        /// the where-to-get view.
        /// </summary>
        private void OnAddClick(GameObject go)
        {
            for (int i = 0; i < btns.Length; ++i)
            {
                if (UIWidgetContainer.current == btns[i])
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goods[i][0]);
                    break;
                }
            }
        }

        public void OnClick(GameObject go) {
            Singleton<WeaponControl>.Instance.sendRefineWeapon(weaponId);
        }

        public void OnAutoClick(GameObject go)
        {
            this.b_IsAuto = !this.b_IsAuto;
            this.UpdateAutoRefineState();
        }

        public void updateMaterial()
        {

        }

        /// <summary>
        /// i is the current refine level (0 when the weapon is not owned) and indexes the next
        /// level's rows in soul_goods and soul_att. Clearing b_IsSend first lets auto mode send
        /// again after each refresh.
        /// </summary>
        public void updateInfo(SysWeaponChangeVo vo)
        {
            this.b_IsSend = false;
            weaponId = vo.id;
            changeWeaponMode(weaponId);
            var weapon = Singleton<WeaponModel>.Instance.getPWeaponById(vo.id);
            bool refined = weapon != null && weapon.refineLvl != 0;
            int i = refined ? weapon.refineLvl : 0;
            // Once i reaches the end of soul_goods there are no further materials, so all add
            // buttons are hidden.
            if (i < vo.soul_goods.Length)
            {
                goods = vo.soul_goods[i];
                item1.setGoods(goods[0][0]);
                item1.updateGoodsSprite();
                item2.setGoods(goods[1][0]);
                item2.updateGoodsSprite();
                item3.setGoods(goods[2][0]);
                item3.updateGoodsSprite();
                item4.setGoods(goods[3][0]);
                item4.updateGoodsSprite();

                for (int j = 0; j < items.Length; j++)
                {
                    int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goods[j][0]);
                    uint needCount = goods[j][1];
                    items[j].labelNumber.text = count + "/" + needCount;
                    // With enough in the bag, the count is shown in its own colour, the add button
                    // is hidden and the icon is normal. Otherwise the whole text uses one colour,
                    // the add button shows and the icon greys out; for example, 3 held against 5
                    // needed turns grey.
                    if (needCount <= count)
                    {
                        items[j].labelNumber.text = string.Format("[279800]{0}[-]", count) + string.Format("[4e321e]{0}[-]", ("/" + needCount));
                        btns[j].SetActive(false);
                        items[j].spriteIcon.IsGray = false;
                    }
                    else
                    {
                        btns[j].SetActive(true);
                        items[j].labelNumber.text = string.Format("[4e321e]{0}[-]", (count + "/" + needCount));
                        items[j].spriteIcon.IsGray = true;
                    }
                }
            }
            else
            {
                for (int j = 0; j < btns.Length; j++)
                {
                    btns[j].SetActive(false);
                }
            }


            var sumAdd = Singleton<WeaponModel>.Instance.getLianhunAttr(weapon, vo.soul_att);
            // The third element is the summed refine value, and a total of 0 shows no text.
            if (sumAdd[2] > 0)
            {
                var totalAttr = VoUtils.convertAttr(sumAdd, "+");
                total.text = string.Format("[279800]{0}[-]", totalAttr + LanguageManager.GetWord("WeaponRefine_600"));
            }
            else
            {
                total.text = string.Empty;
            }


            // When a next soul_att row exists, the controls and rate text are shown. Otherwise the
            // weapon is at its last level, and setDisplayState(true) hides the buttons, slots and
            // rate.
            if (i < vo.soul_att.Length)
            {
                var nextAttr = VoUtils.convertAttr(vo.soul_att[i], "+");
                prop.text = string.Format("[ff0000]{0}[-]", nextAttr + LanguageManager.GetWord("WeaponRefine_700"));
                setDisplayState(false);
                this.UpdateAutoRefineState();
                rate.text = string.Format(LanguageManager.GetWord("WeaponRefine_300"), VoUtils.GetAttrPercent(vo.pro));
                title.text = LanguageManager.GetWord("WeaponRefine_800");
            }
            else
            {
                prop.text = string.Empty;
                setDisplayState(true);
                title.text = LanguageManager.GetWord("WeaponRefine_900");
            }

            // An unowned weapon is coloured with grade 0 and an owned one with grade + 1, matching
            // the frame colours used by WeaponItem.
            this.labelName.text =  weapon == null ? ColorUtils.GetEquipColor(0,vo.name): ColorUtils.GetEquipColor(weapon.grade + 1,vo.name);
            
        }

        /// <summary>
        /// The argument true means no further refine level exists and hides all refine controls;
        /// false shows them.
        /// </summary>
        private void setDisplayState(bool isRefine)
        {
            bool showControls = !isRefine;
            NGUITools.SetActive(rate, showControls);
            btn.SetActive(showControls);
            btn_Auto.SetActive(showControls);
            item1.SetActive(showControls);
            item2.SetActive(showControls);
            item3.SetActive(showControls);
            item4.SetActive(showControls);
        }



        private void changeWeaponMode(uint weaponId)
        {
            // The first call builds the model asynchronously and finishes in LoadRoleCallBack;
            // later calls only swap the weapon on the existing display.
            if (WeaponMod == null)
            {
                WeaponMod = new RoleDisplay();
                WeaponMod.CreateRole(MeVo.instance.job, weaponId, 0, 0, 0, 0, 0, LoadRoleCallBack);
            }
            else
            {
                WeaponMod.ChangeWeapon(weaponId);
            }
        }

        private void LoadRoleCallBack(GameObject g)
        {
            // The view can be gone before loading finishes, and the spin target and parenting need
            // it.
            if (view == null)
                return;
            modelSpin.target = WeaponMod.GoBase.transform;
            modelSpin.speed = 3;
            SetModel();
        }

        private void SetModel()
        {
            if (WeaponMod != null && WeaponMod.GoBase != null)
            {
                WeaponMod.GoBase.transform.parent = modeParent.transform;

                NGUITools.SetLayer(WeaponMod.GoBase, LayerMask.NameToLayer("Mode"));

                NGUITools.SetActive(WeaponMod.GoBase, true);
                WeaponMod.GoBase.transform.localPosition = Vector3.zero;
                WeaponMod.GoBase.transform.localRotation = Quaternion.AngleAxis(100, Vector3.up);
                WeaponMod.GoCloth.GetComponent<BoxCollider>().enabled = false;
                // Deactivates every child of the cloth object except the one named "Bip001".
                for (int i = 0; i < WeaponMod.GoCloth.transform.childCount; i++)
                {
                    GameObject tempGo = WeaponMod.GoCloth.transform.GetChild(i).gameObject;
                    if (tempGo.name != "Bip001")
                        tempGo.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Disposes the display and clears the field, so the next changeWeaponMode builds a new
        /// one.
        /// </summary>
        public void destoryModel()
        {
            if (WeaponMod != null)
            {
                WeaponMod.Dispose();
                WeaponMod = null;
            }

        }

        /// <summary>
        /// Needs calling once per frame, since the auto countdown subtracts Time.deltaTime on each
        /// call.
        /// </summary>
        public void Update () {
            UpdateAutoRefine();
        }


        /// <summary>
        /// Subscribes to WeaponModel events and resets auto mode each time the view registers;
        /// OnRemove removes the same handler.
        /// </summary>
        protected override void OnRegiest()
        {
            Singleton<WeaponModel>.Instance.dataUpdated += DataUpdated;
            b_IsSend = false;
            b_IsAuto = false;
            UpdateAutoRefineState();
        }

        protected override void OnRemove()
        {
            Singleton<WeaponModel>.Instance.dataUpdated -= DataUpdated;
        }


        private void DataUpdated(object sender, int code)
        {
            // Only UPDATE_REFINE_AUTO_STOP is handled; the other codes, including UPDATE_LIST, are
            // ignored here.
            switch (code)
            {

                case WeaponModel.UPDATE_REFINE_AUTO_STOP:
                    {
                        b_IsAuto = false;
                        b_IsSend = false;
                        UpdateAutoRefineState();
                    }
                    break;

            }
            
        }

        /// <summary>
        /// Counts down while auto is on. When the countdown hits 0 it resets to 0.2 s and sends a
        /// request only if none is pending. Turning auto off clears b_IsSend, so the next time auto
        /// is turned on it can send straight away.
        /// </summary>
        public  void UpdateAutoRefine()
        {
            if(this.b_IsAuto)
            {
                this.f_AutoTime -= Time.deltaTime;
                if(this.f_AutoTime >0)
                {
                    return;
                }
                this.f_AutoTime = 0.2f;
                if(!this.b_IsSend)
                {
                    Singleton<WeaponControl>.Instance.sendRefineWeapon(this.weaponId);
                    this.b_IsSend = true;
                }
            }
            else
            {
                this.b_IsSend = false;
            }
        }

        /// <summary>
        /// Swaps the auto button label and hides the single refine button while auto mode runs.
        /// </summary>
        public void UpdateAutoRefineState()
        {
            if(this.b_IsAuto)
            {
                this.btn_Auto.label.text = LanguageManager.GetWord("WeaponRefine_1000");
                if(btn != null)
                {
                    btn.SetActive(false);
                }
            }
            else
            {
                if(btn != null)
                {
                    btn.SetActive(true);
                }
                this.btn_Auto.label.text = LanguageManager.GetWord("WeaponRefine_1100");
            }
        }


    }
}
