/*
 * Shows one weapon's food panel: twelve bag cells for a fixed list of food item ids, three slots
 * for the foods the selected weapon has already eaten, a spinnable weapon model and a text summary
 * of the eaten foods' attributes plus any pair bonus. The parent view calls updateInfo with the
 * selected weapon, which stores weaponId, swaps the model and rebuilds both item areas from bag
 * counts and WeaponModel.weaponList. Clicks in either area open WeaponEatTipsView with the food
 * id, a type (1 for bag cells, 2 for eaten slots) and a 1-based slot index. Update repeats the
 * refresh while WeaponModel._InitItem is set, and InitShowItem clears that flag.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.game.Public.Rules;
using com.u3d.bases.consts;
using UnityEngine;
using System.Collections.Generic;
using PCustomDataType;
using Com.Game.Module.Role;
using Com.Game.Utils;

namespace Assets.Scripts.com.game.module.Weapon
{
    public class WeaponShiWu : SimpleView, WeaponSubView
    {
        private SpinWithMouse modelSpin;
        private RoleDisplay WeaponMod;
        private GameObject modeParent;

        private  UILabel labelName;
        private  UILabel total;
        private  UILabel title;
        private  Button btn;

        private uint weaponId;

        private  uint[][] goods;

        private UILabel attrtxt;

        /// <summary>
        /// Bag cells follow this order: Init names cell i after i, and OnClick maps the parsed name
        /// back through this array. The order and the count of 12 must therefore match the loops in
        /// Init and InitItem.
        /// </summary>
        private uint[] foodsID = new uint[] { 300230, 300231, 300232, 300233, 300234, 300235, 300236, 300237, 
                                              300238, 300239, 300240, 300241};


        /// <summary>
        /// Foods the current weapon has eaten, in slot order. InitShowItem points it at the
        /// weapon's own eatList, and OnClick2 reads it by slot index.
        /// </summary>
        private List<uint> EatList = new List<uint>();
        /// <summary>
        /// Bag cells in foodsID order, so ClickList[i] shows the count for foodsID[i].
        /// </summary>
        private List<WeaponEatItem> ClickList = new List<WeaponEatItem>(); 

        private GameObject itemObj;
        private UIGrid ItemList;

        protected override void Init()
        {
            modeParent = FindChild("modeParent");
            modelSpin = this.FindInChild<SpinWithMouse>("modeParent");
            // The template row is hidden, and every bag cell below is a clone of it.
            itemObj = FindChild("ScrollView/itemList/0");
            itemObj.SetActive(false);
            ItemList = this.FindInChild<UIGrid>("ScrollView/itemList");
            total = this.FindInChild<UILabel>("total");
            title = this.FindInChild<UILabel>("title3");
            labelName = this.FindInChild<UILabel>("titleBg/title1");
            attrtxt = this.FindInChild<UILabel>("bg/attatxt");


            for (int i = 0; i < 12; i++)
            {
                // Each clone's GameObject name is set to its index, which OnClick parses back to
                // an int, so renaming these objects breaks the click mapping.
                WeaponEatItem itemTm = NGUITools.AddMissingComponent<WeaponEatItem>(NGUITools.AddChild(ItemList.gameObject, itemObj));
                itemTm.transform.localPosition = new Vector3(0.8f, 0.8f, 0.8f);
                itemTm.gameObject.SetActive(true);
                itemTm.Init();
                itemTm.gameObject.name = i.ToString();
                itemTm.SetGoods(foodsID[i]);
                ClickList.Add(itemTm);
            }

            for (int i = 0; i < 3; i++)
            {
                // The three eaten-food slots are existing children show0..show2, not clones.
                WeaponEatItem itemTm = NGUITools.AddMissingComponent<WeaponEatItem>(FindChild("showList/show" + i));
                itemTm.Init();
                itemTm.SetBtn(i.ToString());
                // showList is declared further down, but its field initializer runs at
                // construction, before Init can be called.
                showList.Add(itemTm);

            }

            // Before updateInfo runs, weaponId is still 0, so InitShowItem can only match a weapon
            // whose id is 0.
            InitItem();

            InitShowItem();
       
        }

        private List<WeaponEatItem> showList = new List<WeaponEatItem>();

        public void popRules()
        {
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 290, null);
        }

        public void updateInfo(SysWeaponChangeVo vo)
        {
            // This must be set before InitShowItem runs, because that method picks the weapon by
            // this field.
            weaponId = vo.id;
            changeWeaponMode(weaponId);

            labelName.text = vo.name;
            InitShowItem();
            InitItem();
        }

        void OnTipsClick(uint id, byte type, byte index)
        {
            Singleton<WeaponEatTipsView>.Instance.OpenTheView(weaponId, id, type, index);

        }

        SysWeaponEat GetTitleByte(uint id)
        {
            uint titleId = 0;
            if (id == 300230 || id == 300232)
            {
                titleId = 1;
            }
            else if (id == 300231 || id == 300234)
            {
                titleId = 2;
            }
            else if (id == 300233|| id == 300235)
            {
                titleId = 3;
            }
            return BaseDataMgr.instance.GetDataById<SysWeaponEat>(titleId);
        }

        /// <summary>
        /// Example: a cell named "4" sends foodsID[4] with index 5. Type 1 marks a bag cell.
        /// </summary>
        void OnClick(GameObject go)
        {
            int Nameid = int.Parse(go.name);
            OnTipsClick(foodsID[Nameid], 1, (byte)(Nameid + 1));
        }

        /// <summary>
        /// Expects the clicked object's name to be its slot index. InitShowItem turns off the
        /// collider on empty slots, which keeps the index inside EatList.
        /// </summary>
        void OnClick2(GameObject go)
        {
            int Nameid = int.Parse(go.name);
            OnTipsClick(EatList[Nameid],2, (byte)(Nameid+1));
        }

        public void updateMaterial()
        {
        }

        /// <summary>
        /// Refreshes each cell's bag count. onClick is assigned rather than added to, so repeated
        /// calls do not stack handlers.
        /// </summary>
        public void InitItem()
        {
            for (int i = 0; i < 12; i++)
            {
                ClickList[i].item.setItemCount((uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(foodsID[i]), false ,true);
                (ClickList[i].gameObject.GetComponent<Button>()).onClick = OnClick;
            }
        }

        /// <summary>
        /// Pairs are checked in a fixed order and the first pair fully present wins, with 0 for
        /// none. Example: {300231, 300234, 300230} fails the first pair because 300232 is absent,
        /// then matches the second and returns 2. A nonzero result is used as a SysWeaponEat id.
        /// </summary>
        uint CheckTitleByte(List<uint> HaveGoods)
        {
            uint BuffByte = 0;
            if (HaveGoods.Contains(300230) && HaveGoods.Contains(300232))
            {
                BuffByte = 1;
            }
            else if (HaveGoods.Contains(300231) && HaveGoods.Contains(300234))
            {
                BuffByte = 2;
            }
            else if (HaveGoods.Contains(300233) && HaveGoods.Contains(300235))
            {
                BuffByte = 3;
            }
            else if (HaveGoods.Contains(300236) && HaveGoods.Contains(300238))
            {
                BuffByte = 4;
            }
            else if (HaveGoods.Contains(300237) && HaveGoods.Contains(300240))
            {
                BuffByte = 5;
            }
            else if (HaveGoods.Contains(300239) && HaveGoods.Contains(300241))
            {
                BuffByte = 6;
            }
            else
            {
                BuffByte = 0;
            }
            return BuffByte;
        }

        /// <summary>
        /// Rebuilds the three eaten slots and the attribute text for the weapon matching weaponId.
        /// If no weapon matches, attrtxt is left as it was.
        /// </summary>
        public void InitShowItem()
        {
            string BasicsAttrStr = string.Empty;
            string TitleNameStr = string.Empty;
            string TitleStr = string.Empty;
            
            foreach (PWeapon vo in Singleton<WeaponModel>.Instance.weaponList)
            {
                if (vo.id == weaponId)
                {
                    List<uint> FoodsTm = vo.eatList;
                    // This is the same list object as the weapon's eatList, not a copy.
                    EatList = vo.eatList;
                    uint BuffByte  = CheckTitleByte(FoodsTm);
                    for (int i = 0; i < showList.Count; i++)
                    {
                        // Slots past the number of eaten foods are cleared.
                        if (i < FoodsTm.Count)
                        {
                            showList[i].SetGoods(FoodsTm[i]);
                            SysItemVo ItemVoTm = (SysItemVo)BaseDataMgr.instance.GetDataById<SysItemVo>(FoodsTm[i]);
                            // The item's attr string is parsed to ints: arr[0] is an attribute
                            // type and arr[1] its value. For example, {t, 50} adds one line "name
                            // of t：+50" followed by a blank line.
                            int[] arr = StringUtils.GetArrayStringToInt(ItemVoTm.attr);
                            BasicsAttrStr += string.Format("{0}：+{1}", VoUtils.GetRoleAttr(arr[0]), arr[1]) + "\n\n";
                            showList[i].btn.GetComponent<BoxCollider>().enabled = true;
                            showList[i].btn.onClick = OnClick2;
                        }
                        else
                        {
                            showList[i].ClearItem();
                            // With the collider off, an empty slot cannot be clicked, so OnClick2
                            // never indexes past EatList.
                            showList[i].btn.GetComponent<BoxCollider>().enabled = false;
                        }  
                    }

                    // A bonus exists only when CheckTitleByte found a complete pair. Its number is
                    // looked up as a SysWeaponEat record, giving a heading plus one entry per
                    // attribute pair.
                    if (BuffByte != 0)
                    {
                        SysWeaponEat weaponEatVoTm = (SysWeaponEat)BaseDataMgr.instance.GetDataById<SysWeaponEat>(BuffByte);
                        TitleNameStr = "[4e321e]契约：" + weaponEatVoTm.name + "[-]\n\n";
                        foreach (uint[] attrPair in weaponEatVoTm.attr)
                        {
                            TitleStr += string.Format("{0}：+{1}", VoUtils.GetRoleAttr((int)attrPair[0]) , GetAttr(attrPair));
                        }
                    }
                    else
                    {
                        TitleNameStr = string.Empty;
                        TitleStr = string.Empty;
                    }  
                    // The base attribute lines come first, then the bonus heading, then the bonus
                    // values.
                    attrtxt.text = BasicsAttrStr + TitleNameStr + TitleStr;
                }
            }
            // Runs whether or not a weapon matched. Clearing the flag stops Update from refreshing
            // again until WeaponModel sets it.
            Singleton<WeaponModel>.Instance._InitItem = false;         
        }

        /// <summary>
        /// attr is [attrType, valueType, value]; value types 1 and 2 are shown as a percentage,
        /// anything else as a raw number.
        /// </summary>
        private string GetAttr(uint[] attr)
        {
            string Attrstr = string.Empty;
            if (attr[1] == 1 || attr[1] == 2)
            {
                Attrstr = VoUtils.GetAttrPercent(attr[2]);
            }
            else
            {
                Attrstr = attr[2].ToString();
            }
            return Attrstr;
        }


        void setDisplayState(bool isRefine)
        {
            bool isShow = !isRefine;
        }

        /// <summary>
        /// The first call creates the model for the player's job with this weapon. Later calls only
        /// swap the weapon on the existing model.
        /// </summary>
        void changeWeaponMode(uint weaponId)
        {
            if (WeaponMod == null)
            {
                WeaponMod = new RoleDisplay();
                // Loading completes through LoadRoleCallBack, which places the model.
                WeaponMod.CreateRole(MeVo.instance.job, weaponId, 0, 0, 0, 0, 0, LoadRoleCallBack, 1);
            }
            else
            {
                WeaponMod.ChangeWeapon(weaponId, 0);
            }
        }


        private void LoadRoleCallBack(GameObject g)
        {
            // The load can finish after the panel's view is gone, and then the model is not
            // attached.
            if (view == null)
            {
                return;
            }
            modelSpin.target = WeaponMod.GoBase.transform;
            modelSpin.speed = 3;
            SetModel();
        }

        /// <summary>
        /// Parents the loaded model under modeParent on the "Mode" layer, centres it and turns it
        /// 100 degrees about the Y axis. It also turns off the cloth object's collider and hides
        /// every child of that object except the one named Bip001.
        /// </summary>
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
                
                for ( int  i= 0;i < WeaponMod.GoCloth.transform.childCount ;i++)
                {
                    GameObject BipObj = WeaponMod.GoCloth.transform.GetChild(i).gameObject;
                    if(BipObj.name!="Bip001")
                    BipObj.SetActive(false);
                }

            }
        }

        /// <summary>
        /// WeaponMod is reset to null so the next changeWeaponMode builds a fresh model instead of
        /// calling ChangeWeapon on a disposed one.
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
        /// WeaponView calls this each frame while this tab is active.
        /// </summary>
        public void Update()
        {
            if ( Singleton<WeaponModel>.Instance._InitItem)
            {
                InitItem();
                InitShowItem();
            }
        }

       

        protected override void OnRegiest()
        {

            // Paired with the removal in OnRemove so the handler does not stay on the model after
            // the panel is removed.
            Singleton<WeaponModel>.Instance.dataUpdated += DataUpdated;

            UpdateAutoRefineState();
        }

        protected override void OnRemove()
        {

            Singleton<WeaponModel>.Instance.dataUpdated -= DataUpdated;
        }


        private void DataUpdated(object sender, int code)
        {
            if (code == 3)
            {
                UpdateAutoRefineState();
            }
        }


       
        public void UpdateAutoRefineState()
        {

        }
    }
}
