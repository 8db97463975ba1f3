/*
 * Shows the powers embedded in the five holes of the selected equipment slot, with the attribute
 * and suit totals they give. Init wires the hole widgets and buttons and opens the shared
 * SimpleEquipList beside the panel. RegisterUpdateHandler hooks PowerMode data updates and the
 * SimpleEquipList selection and check callbacks, and CancelUpdateHandler undoes each. Data comes
 * from PowerMode.booldPowerDic, keyed by selectEquipPos. When PowerMode reports an update or the
 * player picks another slot, dataList is reloaded and showHoleList and showPowerInfo redraw. Hole
 * and button clicks either open PowerBagView or send a request through PowerControl, and the view
 * redraws only when PowerMode reports new data.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Equip;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Assets.Scripts.com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Power
{
    class PowerView : BaseView<PowerView>
    {
        /// <summary>
        /// Five hole objects, filled in Init from left/holeList/1 to 5; each hole's object name is
        /// its 1-based number, which onHoleClick parses back into an index.
        /// </summary>
        public GameObject[] holeList;//孔列表

        public Button btn_onekey_off;//一键卸下
        public  Button btn_onekey_on;//一键镶嵌
        public Button btn_bag;//背包
        /// <summary>
        /// 1-based equipment slot whose holes are shown and the key into PowerMode.booldPowerDic;
        /// it starts at slot 1 and is replaced when SimpleEquipList reports a selection.
        /// </summary>
        public byte selectEquipPos = 1;//选中的装备位置

        private UILabel txtTitle;//战力标题
        private UILabel txtBaseAttr1;//基础属性1
        private UILabel txtBaseAttr2;//基础属性2
        private UILabel txtBaseAttr3;//基础属性3

        private UILabel txtSuit1;//套装1
        private UILabel txtSuit2;//套装2

        private GameObject noneSuit;//无套装

        /// <summary>
        /// Powers of the selected slot, one entry per hole in order, with null for an empty hole;
        /// it is null before the first data update and again after the view closes.
        /// </summary>
        private List<PCustomDataType.PPower> dataList;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {

            txtTitle = FindInChild<UILabel>("middle/title/name");
            txtBaseAttr1 = FindInChild<UILabel>("middle/baseAttr/1");
            txtBaseAttr2 = FindInChild<UILabel>("middle/baseAttr/2");
            txtBaseAttr3 = FindInChild<UILabel>("middle/baseAttr/3");

            txtSuit1 = FindInChild<UILabel>("middle/suitAttr/suit1");
            txtSuit2 = FindInChild<UILabel>("middle/suitAttr/suit2");
            noneSuit = FindChild("middle/suitAttr/none");

            // Opens the shared equipment list inside this panel at a fixed offset; Clear closes it
            // again, so the two calls must stay paired.
            Singleton<SimpleEquipList>.Instance.OpenView(gameObject.GetComponent<UIPanel>(), new Vector3(290, -17, 0), SimpleEquipParentType.Power);

            holeList = new GameObject[5];
            for (int i = 0; i < holeList.Length; i++)
            {
                holeList[i] = FindChild("left/holeList/" + (i + 1));
                // Every hole shares the same handler; the clicked hole is identified by its object
                // name.
                holeList[i].GetComponent<UIWidgetContainer>().onClick = onHoleClick;
            }

            btn_onekey_on = FindInChild<Button>("middle/btn_onekey_on");
            btn_onekey_off = FindInChild<Button>("middle/btn_onekey_off");
            btn_bag = FindInChild<Button>("middle/btn_bag");


            btn_onekey_off.onClick = (onBtnOneKeyOffClick);
            btn_onekey_on.onClick = onBtnOneKeyOnClick;
            btn_bag.onClick = onBtnBagOnClick;

        }

        protected override void HandleAfterOpenView()
        {
            // Asks PowerControl for data with the arguments 1 and 2; the holes and totals are
            // drawn in DataUpdated when PowerMode reports data, not here.
            Singleton<PowerControl>.Instance.request1(1, false);
            Singleton<PowerControl>.Instance.request1(2, false);
            Singleton<SimpleEquipList>.Instance.UpdateUpTip();
        }

        protected override void HandleBeforeCloseView()
        {
            // With the list dropped, onHoleClick treats every hole as empty until fresh data
            // arrives on the next opening.
            dataList = null;
        }


        public override void Clear()
        {
            // Closes the equipment list opened in Init before the base clearing runs.
            Singleton<SimpleEquipList>.Instance.CloseView();
            base.Clear();
        }



        public override void RegisterUpdateHandler()
        {
            Singleton<PowerMode>.Instance.dataUpdated += DataUpdated;
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler += OnSelectEquip;
            // This is a single check delegate rather than an event, so CancelUpdateHandler sets it
            // back to null instead of unsubscribing.
            Singleton<SimpleEquipList>.Instance.checkSelectFunc = OnEquipCheckSelect;

        }

        public override void CancelUpdateHandler()
        {
            Singleton<PowerMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= OnSelectEquip;
            Singleton<SimpleEquipList>.Instance.checkSelectFunc = null;
        }



        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<PowerMode>.Instance)
            {
                // Only these two codes trigger a redraw; the list is always reread for
                // selectEquipPos, whatever slot the update concerned.
                if (code == Singleton<PowerMode>.Instance.UPDATE_CODE_1 || code == Singleton<PowerMode>.Instance.UPDATE_CODE_1_2)
                {
                    dataList = Singleton<PowerMode>.Instance.booldPowerDic[selectEquipPos];
                    Singleton<SimpleEquipList>.Instance.UpdateUpTip();
                    showHoleList();
                    showPowerInfo();
                }
            }
        }

        private  void OnSelectEquip(PCustomDataType.PEquipPos equipPos,PCustomDataType.PGoods pGoods)
        {
            // Switches the shown slot and redraws at once from data PowerMode already holds,
            // without sending a request.
            selectEquipPos = equipPos.pos;
            dataList = Singleton<PowerMode>.Instance.booldPowerDic[selectEquipPos];
            showHoleList();
            showPowerInfo();
            
        }

        /// <summary>
        /// SimpleEquipList consults this gate before it selects slot pos; returning false blocks
        /// the selection and shows a message naming the level needed.
        /// </summary>
        private bool OnEquipCheckSelect(int pos,PCustomDataType.PGoods pGoods)
        {
            bool bool1 = true;
            // Guide-limit rows for the slots start at id 76, so slot 1 reads row 76 and slot 3
            // reads row 78; if a slot has no row, the selection is allowed.
            SysGuideLimitVo vo =BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)(76 + pos - 1));
            if(vo!=null)
            {
                if((MeVo.instance.Level < vo.lvl))
                {
                    bool1 = false;
                    MessageManager.Show(string.Format(LanguageManager.GetWord("PowerView_1400"), vo.lvl), MessageManager.ShowType.NORMAL);
                }
            }
            return bool1;
        }

        /// <summary>
        /// 镶嵌孔点击
        /// </summary>
        /// <param name="go"></param>
        private void onHoleClick(GameObject go)
        {
            // A hole named "3" gives index 2. An empty hole opens the bag with the 1-based hole
            // number, and a filled hole opens it with that power.
            int index = int.Parse(go.name) - 1;
            if (dataList == null || dataList[index] == null)
            {
                Singleton<PowerBagView>.Instance.OpenView(index + 1);
            }
            else
            {
                PCustomDataType.PPower power = dataList[index];
                Singleton<PowerBagView>.Instance.OpenView(power);
            }
        }

        /// <summary>
        /// 一键卸载
        /// </summary>
        /// <param name="go"></param>
        private void onBtnOneKeyOffClick(GameObject go)
        {
            // Collects the ids of all powers in the selected slot, skipping empty holes; if there
            // are none, an error is shown and nothing is sent.
            List<uint> powerIds = new List<uint>();
            List<PCustomDataType.PPower> powerDatas = Singleton<PowerMode>.Instance.booldPowerDic[selectEquipPos];
            foreach(PCustomDataType.PPower power in powerDatas)
            {
                if(power == null)
                {
                    continue;
                }
                powerIds.Add(power.id);
            }
            if(powerIds.Count<1)
            {
                MessageManager.ShowError(LanguageManager.GetWord("PowerView_200"));
                return;
            }
            // The holes redraw only when PowerMode reports the result of this request.
            Singleton<PowerControl>.Instance.request3(Singleton<PowerView>.Instance.selectEquipPos, powerIds);
        }

        /// <summary>
        /// 魂晶合成
        /// </summary>
        /// <param name="go"></param>
        private void onBtnCombian(GameObject go)
        {
        }

        /// <summary>
        /// 打开魂晶包
        /// </summary>
        /// <param name="go"></param>
        private void onBtnBagOnClick(GameObject go)
        {
            // Opens the bag with the same argument an empty first hole would pass.
            Singleton<PowerBagView>.Instance.OpenView(1);
            
        }

        /// <summary>
        /// 一键穿戴
        /// </summary>
        /// <param name="go"></param>
        private void onBtnOneKeyOnClick(GameObject go)
        {
            List<PCustomDataType.PPower> powerDatas = Singleton<PowerMode>.Instance.booldPowerDic[selectEquipPos];
            // Only the slot number is sent with this request; the result shows up through
            // DataUpdated.
            Singleton<PowerControl>.Instance.request5(selectEquipPos);

        }

    
        /// <summary>
        /// 显示镶嵌孔列表
        /// </summary>
        private void showHoleList()
        {
            // Expects dataList to be loaded with at least five entries, one per hole; it is called
            // only after DataUpdated or OnSelectEquip has assigned it.
            for (int i = 0; i < holeList.Length; i++)
            {
                setOneHoleView(holeList[i], dataList[i], i);
            }
        }

        /// <summary>
        /// 设置一个孔显示
        /// </summary>
        /// <param name="holeGo"></param>
        /// <param name="data"></param>
        private void setOneHoleView(GameObject holeGo, PCustomDataType.PPower data, int index)
        {
            UILabel txtName = NGUITools.FindInChild<UILabel>(holeGo, "name");
            UILabel txtDesc = NGUITools.FindInChild<UILabel>(holeGo, "desc");
            UILabel txtLv = NGUITools.FindInChild<UILabel>(holeGo, "lv");
            UISprite icon = NGUITools.FindInChild<UISprite>(holeGo, "icon");
            // Each hole is reset first, with a grey common icon and the level label hidden, so a
            // hole that held a levelled power shows no stale level.
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.IsGray = true;
            NGUITools.SetActive(txtLv, false);


            // Adds the item container on first use and reuses it after that; its collider is
            // turned off so the item itself takes no clicks.
            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(holeGo,"item")).initContainer();
            container.GetComponent<BoxCollider>().enabled = false;

            // The grey icon is shown only for an empty hole.
            NGUITools.SetActive(icon, data == null);
            if (data == null)
            {
                Singleton<ItemManager>.Instance.InitItem(container, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);

                // Hole numbers are 1-based here, so index 0 asks about hole 1.
                bool isCanEmbed = Singleton<PowerMode>.Instance.powerHoleCanEmbed(data,index+1);

                container.FindChild("add").SetActive(isCanEmbed);
                // The description and the name each use one of two NGUI colour tags, chosen by
                // whether the hole can take a power now.
                txtDesc.text = isCanEmbed ? string.Format("[279800]{0}[-]", LanguageManager.GetWord("PowerView_400")) : string.Format("[ba926e]{0}[-]", LanguageManager.GetWord("PowerView_500"));
                // Each of the five indices has its own language key for the empty-hole name; an
                // index outside 0 to 4 leaves the name unchanged.
                switch (index)
                {
                    case 0:
                        txtName.text = string.Format(isCanEmbed ? "[279800]{0}[-]" : "[ba926e]{0}[-]", LanguageManager.GetWord("PowerView_600"));
                        break;
                    case 1:
                        txtName.text = string.Format(isCanEmbed ? "[279800]{0}[-]" : "[ba926e]{0}[-]", LanguageManager.GetWord("PowerView_700"));
                        break;
                    case 2:
                        txtName.text = string.Format(isCanEmbed ? "[279800]{0}[-]" : "[ba926e]{0}[-]", LanguageManager.GetWord("PowerView_800"));
                        break;
                    case 3:
                        txtName.text = string.Format(isCanEmbed ? "[279800]{0}[-]" : "[ba926e]{0}[-]", LanguageManager.GetWord("PowerView_900"));
                        break;
                    case 4:
                        txtName.text = string.Format(isCanEmbed ? "[279800]{0}[-]" : "[ba926e]{0}[-]", LanguageManager.GetWord("PowerView_1000"));
                        break;
                }
            }
            else
            {
                Singleton<ItemManager>.Instance.InitItem(container, data.powerId, ItemType.PowerGoods);
                container.FindChild("add").SetActive(false);
                SysPower dbData = BaseDataMgr.instance.GetDataById<SysPower>(data.powerId);
                // The name's colour follows the power's table colour.
                txtName.text = ColorUtils.GetEquipColor(dbData.color, dbData.name);
                txtDesc.text = string.Format("[4e321e]" + LanguageManager.GetWord("PowerView_1100"), data.fight.ToString());
                // The level label appears only above level 0; for example, level 2 shows "+2".
                if (data.level > 0)
                {
                    NGUITools.SetActive(txtLv, true);
                    txtLv.text = "+" + data.level;
                } 
            }
        }


        /// <summary>
        /// 设置魂晶属性信息显示
        /// </summary>
        /// <param name="index"></param>
        private void showPowerInfo()
        {
            // Rebuilds the totals from scratch on each call. It sums fight, adds the attributes of
            // every power whose unlock grade the slot has reached, and counts powers per suit.
            List<PCustomDataType.PPower> powerDatas = Singleton<PowerMode>.Instance.booldPowerDic[selectEquipPos];
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();//当前魂晶属性结果
            Dictionary<int, int> suitDic = new Dictionary<int, int>();//套装数量统计结果

            SysPower dbData;
            SysPowerSuit suitData;
            int i, j = 0;
            int k = 0;
            uint fight = 0;      

            //清空显示字符
            txtTitle.text = string.Empty;
            txtSuit1.text = string.Empty;
            txtSuit2.text = string.Empty;

            NGUITools.FindInChild<UILabel>(txtSuit1.gameObject, "name").text = string.Empty;
            NGUITools.FindInChild<UILabel>(txtSuit2.gameObject, "name").text = string.Empty;

            txtBaseAttr1.text = string.Empty;
            txtBaseAttr2.text = string.Empty;
            txtBaseAttr3.text = string.Empty;

            //取当前选中装备位的等阶
            PCustomDataType.PEquipPos part = Singleton<RoleMode>.Instance.GetEquipPos(selectEquipPos);
            // A slot with no equipment data counts as grade 1.
            int equipgrade = part == null ? 1 : part.grade;

            //统计魂晶属性和套装
            foreach (PCustomDataType.PPower power in powerDatas)
            {
                if (power == null)
                {
                    continue;
                }
                fight += power.fight;
                dbData = BaseDataMgr.instance.GetDataById<SysPower>(power.powerId);
                int[] attrs = StringUtils.GetArrayStringToInt(dbData.attr);
                // dbData.attr is read in groups of four ints: attribute id, base value, per-level
                // gain and unlock grade.
                for (i = 0; i < attrs.Length; i += 4)
                {
                    // For example, the group {a, 100, 10, 2} on a level-3 power gives 100 + 10*3 =
                    // 130, counted only when the slot grade is 2 or more; equal ids from different
                    // powers are summed.
                    int value = attrs[i + 1] + attrs[i + 2] * power.level;
                    int suitegrade = attrs[i + 3];//开启等阶，当齐魂不低于这个等阶时，属性生效

                    if (equipgrade >= suitegrade)
                    {
                        //统计属性
                        if (!attrDic.ContainsKey((PropertyConst)attrs[i]))
                        {
                            attrDic.Add((PropertyConst)attrs[i], value);
                        }
                        else
                        {
                            attrDic[(PropertyConst)attrs[i]] += value;
                        }
                    } 
                }

                //统计套装
                if (suitDic.ContainsKey(dbData.suit))
                {
                    suitDic[dbData.suit]++;
                }
                else
                {
                    // Suit counts include every non-empty hole, whatever the slot grade.
                    suitDic.Add(dbData.suit, 1);
                }
            }

            txtTitle.text = string.Format(LanguageManager.GetWord("PowerView_1200"), fight) ;
            // Each attribute becomes one "name：value" line, written in the dictionary's key order.
            foreach (PropertyConst key in attrDic.Keys)
            {
                if (j % 3 == 0)
                {
                    txtBaseAttr1.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int) key), attrDic[key]) +"\n";
                }
                else if (j % 3 == 1)
                {
                    txtBaseAttr1.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)key), attrDic[key]) + "\n";
                }
                else
                {
                    txtBaseAttr1.text += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)key), attrDic[key]) + "\n";
                }
                j++;
            }

            // k numbers the suit labels: the first shown suit goes to txtSuit1, the second to
            // txtSuit2, and any further suits are skipped.
            k = 1;
            bool isHide = false;
            string showAttr = string.Empty;

            foreach (int key in suitDic.Keys)
            {
                // Only suits with at least two powers in this slot are shown.
                if (suitDic[key] > 1 && k <= 2)//数量大于1件
                {
                    showAttr = string.Empty;
                    int keyValue = suitDic[key];
                    suitData = BaseDataMgr.instance.GetDataById<SysPowerSuit>((uint)key);
	                // The effect string yields tiers, each with a piece count in key and
	                // attribute/value pairs; every tier whose count does not exceed the pieces
	                // held is listed.
	                List<StringUtils.SingleKeyAndKeyPairArrayData> di = StringUtils.GetGetSingleKeyAndKeyPairArrayList(suitData.effect);

                    for (i = 0; i < di.Count; i++)
                    {
                        if (int.Parse(di[i].key) <= keyValue)
                        {
                            isHide = true;
                            if (showAttr != string.Empty)
                            {
                                showAttr += "\n";
                            }
                            showAttr += string.Format(LanguageManager.GetWord("PowerView_1300"), di[i].key);

                            for (int  x = 0; x < di[i].kvList.Count; x++)
                            {
                                // The value is divided by 100 and shown as a percent, so 250 gives
                                // "2.5%" and 300 gives "3%".
                                string value = (int.Parse(di[i].kvList[x].Value) / 100f).ToString("0.##") + "%";

                                // Suits with id 20 or above show the percentage; lower ids show
                                // the raw value.
                                if (suitData.id >= 20)
                                {
                                    showAttr += string.Format("{0} +{1}", VoUtils.GetRoleAttr(int.Parse(di[i].kvList[x].Key)), value);
                                }
                                else
                                {
                                    showAttr += string.Format("{0} +{1}", VoUtils.GetRoleAttr(int.Parse(di[i].kvList[x].Key)), di[i].kvList[x].Value);
                                }
                                if (x < di[i].kvList.Count - 1)
                                {
                                    showAttr += "，";
                                }
                            }
                        }                        
                    }
                    UILabel txt = (k == 1) ? txtSuit1 : txtSuit2;

                    txt.text = showAttr;
                    // The suit name appears only when at least one tier was listed.
                    NGUITools.FindInChild<UILabel>(txt.gameObject, "name").text = string.IsNullOrEmpty(showAttr) ? string.Empty : suitData.name;

                    k++;
                }
            }
            // Both suit labels are shown together once any tier was listed; otherwise only the
            // no-suit placeholder is shown.
            NGUITools.SetActive(txtSuit1, isHide);
            NGUITools.SetActive(txtSuit2, isHide);
            noneSuit.SetActive(!isHide);
        }




        /// <summary>
        /// Returns the container of the first hole that has a UIWidgetContainer, which is hole 1
        /// after Init has read that component from every hole; it returns null only if no hole has
        /// one.
        /// </summary>
        public UIWidgetContainer GetGuideHole()
        {
            UIWidgetContainer container = null;
            for (int i = 0; i < holeList.Length; i++)
            {
                container = holeList[i].GetComponent<UIWidgetContainer>();
                if (container != null)
                {
                    break;
                }
            }
            return container;
        }

        public Button GetGuideXuemai()
        {
            Button btn = null;
            return btn;
        }
    }
}
