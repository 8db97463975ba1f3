/*
 * Builds the constellation window: a common tab and a holy tab that switch between two singleton
 * sub-views. It also opens a shared SimpleBagView whose filter, arrow, sort and select callbacks
 * are routed by currentClickNavID to the active tab. OpenCommonView and OpenHolyView set the tab
 * before opening; HandleAfterOpenView then sets the matching toggle, and that toggle's state
 * handler opens the sub-view. ResetPropertys renders a property dictionary into reusable labels. A
 * one-key panel stores an attribute in onKeyAttr and reloads the bag, so only items having that
 * attribute are shown.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using com.game.Public.Rules;
using com.game.consts;
using com.game.Public.Message;
using com.game.vo;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.core;
using Com.Game.Module.Role;
using com.game.data;
using com.game.module.Bag;
using com.game.utils;
using com.game.module.Alchemy.SimpleBag;
using System.Collections;
using Assets.Scripts.com.game.consts;

namespace com.game.module.Constellation
{

    /// <summary>
    /// Window hosting both constellation tabs and the shared bag.
    /// </summary>
    class ConstellationView : BaseView<ConstellationView>
    {
        /// <summary>
        /// Pool of property labels; it grows by cloning the first label when ResetPropertys needs
        /// more rows.
        /// </summary>
        private List<UILabel> attrs;
        private UIGrid attrGrid;
        private GameObject oneKeyPanel;
        public UIToggle chkCommon;
        public UIToggle chkHoly;
        /// <summary>
        /// Tab that was last accepted; used to revert the selection when the holy tab is refused.
        /// </summary>
        private UIToggle curTab;

        /// <summary>
        /// 一键装备中选择的属性值
        /// </summary>
        public byte onKeyAttr;

        public override string url { get { return "UI/Constellation/ConstellationView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return true; } }

        /// <summary>
        /// 当前点击的导航菜单（上面的功能导航按钮）
        /// </summary>
        public NAVIGATION_TYPE currentClickNavID = NAVIGATION_TYPE.NAV_COMMON;
        public enum NAVIGATION_TYPE
        {
            NAV_COMMON = 1,
            NAV_HOLY
        }
        /// <summary>
        /// The rule window and panel id follow the active tab: 142 for common, 280 for holy.
        /// </summary>
        public override int panelID { get { return currentClickNavID == NAVIGATION_TYPE.NAV_COMMON ? 142 : 280; } }
        public override bool IsShowMoney { get { return true; } }

        /// <summary>
        /// Wires the close and rule buttons, collects the property labels, builds the one-key
        /// panel, hooks the tab toggles, and binds the two sub-views to their child objects. The
        /// holy toggle and holy object are shown only when function 280 is open.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                CloseView();
            };
            FindInChild<UIWidgetContainer>("rule").onClick = (GameObject e) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            //飘字获得属性
            GameObject tmpSv = FindChild("scrollView/attrs");
            attrs = new List<UILabel>();
            // Children are looked up by the names "0", "1", … in order, so the label children must
            // be named by their index.
            for (int i = 0; i < tmpSv.transform.childCount; i++)
            {
                attrs.Add(tmpSv.transform.Find(i.ToString()).GetComponent<UILabel>());
                NGUITools.SetActive(attrs[i], false);
            }
            attrGrid = tmpSv.GetComponent<UIGrid>();
            //一键装备
            oneKeyPanel = FindChild("oneKeyPanel");
            oneKeyPanel.SetActive(false);
            FindInChild<Button>("btnOneKey").onClick = (GameObject o) =>
            {
                oneKeyPanel.SetActive(true);
            };
            FindInChild<UIWidgetContainer>("oneKeyPanel/mask").onClick = (GameObject o) =>
            {
                oneKeyPanel.SetActive(false);
            };
            setOneKeyInfo();


            chkCommon = FindInChild<UIToggle>("function/chb_menu1");
            chkHoly = FindInChild<UIToggle>("function/chb_menu2");
            chkCommon.onStateChange = onCommonStateChange;
            chkHoly.onStateChange = onHolyStateChange;

            chkHoly.SetActive(GameConfig.isFuncOpen(280));

            var commonView = Singleton<ConstellationCommonView>.Instance;
            var holyView = Singleton<ConstellationHolyView>.Instance;

            
            commonView.gameObject = FindChild("common");
            holyView.gameObject = FindChild("holy");
            FindChild("common").SetActive(true);

            FindChild("holy").SetActive(GameConfig.isFuncOpen(280));
        }

        /// <summary>
        /// Turning on records the tab and opens the common sub-view; turning off closes it.
        /// </summary>
        private void onCommonStateChange(bool state)
        {
            if (state)
            {
                curTab = UIToggle.current;
                currentClickNavID = NAVIGATION_TYPE.NAV_COMMON;
                Singleton<ConstellationCommonView>.Instance.OpenView();
            }
            else
            {
                Singleton<ConstellationCommonView>.Instance.CloseView();
            }
        }
        /// <summary>
        /// The holy tab opens only if OpenLevelLimitManager allows function 280. If it refuses,
        /// setting curTab.value back to true reselects the previous tab, and that toggle's own
        /// handler runs again.
        /// </summary>
        private void onHolyStateChange(bool state)
        {
            if (state)
            {
                if (OpenLevelLimitManager.CheckOpenState(280, true))
                {
                    curTab = UIToggle.current;
                    currentClickNavID = NAVIGATION_TYPE.NAV_HOLY;
                    Singleton<ConstellationHolyView>.Instance.OpenView();
                }
                else
                {
                    curTab.value = true;
                }
            }
            else
            {
                Singleton<ConstellationHolyView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Sets the tab before base.OpenView so that HandleAfterOpenView selects the matching
        /// toggle.
        /// </summary>
        public void OpenCommonView()
        {
            currentClickNavID = NAVIGATION_TYPE.NAV_COMMON;
            base.OpenView();
        }
        public void OpenHolyView()
        {
            currentClickNavID = NAVIGATION_TYPE.NAV_HOLY;
            base.OpenView();
        }

        /// <summary>
        /// Opens the bag inside this panel, passing ShowRule as the filter, ShowArrowRule for
        /// arrows, Comparison for order and BagSelectCallBack for clicks. Setting a toggle value
        /// afterwards fires its state handler, which opens the sub-view.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<SimpleBagView>.Instance.OpenView(gameObject.GetComponent<UIPanel>(),
                SimpleBagState.BAG,
                BagSelectCallBack,ShowRule,true,null,ShowArrowRule,null,Comparison);

            //开打界面时不提示，只有收到红点更改消息时才主动检查，见:ConstellationMode.ShowTips
            Singleton<ConstellationMode>.Instance.IsShowView = true;

            switch (currentClickNavID)
            {
                case NAVIGATION_TYPE.NAV_COMMON:
                    chkCommon.value = true;
                    break;
                case NAVIGATION_TYPE.NAV_HOLY:
                    chkHoly.value = true;
                    break;
            }
        }

        /// <summary>
        /// Sub-views are cleared after the base destroy, because this window is destroyed on close
        /// (isDestroy is true).
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            Singleton<ConstellationCommonView>.Instance.Clear();
            Singleton<ConstellationHolyView>.Instance.Clear();
        }

        /// <summary>
        /// Waits one frame, then marks the toggle as starting active and selects it.
        /// </summary>
        IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }

        /// <summary>
        /// Closes the bag and both sub-views along with this window.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<SimpleBagView>.Instance.CloseView();
            Singleton<ConstellationCommonView>.Instance.CloseView();
            Singleton<ConstellationHolyView>.Instance.CloseView();
        }

        /// <summary>
        /// Subscribes to the mode's update event; CancelUpdateHandler must remove the same handler.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<ConstellationMode>.Instance.dataUpdated += DataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ConstellationMode>.Instance.dataUpdated -= DataUpdate;
        }

        void DataUpdate(object sender, int code)
        {
        }

        /// <summary>
        /// Fills labels in two passes over every PropertyConst value: first the flat totals
        /// (item1), then the percentage totals (item2). Zero values get no row, and labels left
        /// over afterwards are hidden before the grid is repositioned.
        /// </summary>
        public void ResetPropertys(Dictionary<Assets.Scripts.com.game.consts.PropertyConst, Tuple<int, uint>> propertys)
        {
            var attrIndex = 0;
            foreach (var name in System.Enum.GetValues(typeof(Assets.Scripts.com.game.consts.PropertyConst)))
            {
                var type = (Assets.Scripts.com.game.consts.PropertyConst)name;
                if (propertys.ContainsKey(type))
                {
                    string attr = null;
                    string val = null;
                    int flatValue = propertys[type].item1;
                    if (flatValue != 0)
                    {
                        switch (type)
                        {
                            case Assets.Scripts.com.game.consts.PropertyConst.att_p_min:
                            case Assets.Scripts.com.game.consts.PropertyConst.att_m_min:
                                attr = PlayerConst.getPropertyNameById(type, true);
                                // Min and max are shown as one row and rely on the max entry being
                                // the enum value right after the min. For example, att_p_min 100
                                // with the next value 150 shows "100-150".
                                if (propertys.ContainsKey(type + 1))
                                {
                                    val = flatValue + "-" + propertys[type + 1].item1;
                                }
                                else
                                {
                                    val = flatValue.ToString();
                                }
                                break;
                            case Assets.Scripts.com.game.consts.PropertyConst.att_p_max:
                            case Assets.Scripts.com.game.consts.PropertyConst.att_m_max:
                                // Max entries are already shown with their min, so they are
                                // skipped without taking a row.
                                continue;
                            case Assets.Scripts.com.game.consts.PropertyConst.cd_reduce_1:
                            case Assets.Scripts.com.game.consts.PropertyConst.cd_reduce_2:
                            case Assets.Scripts.com.game.consts.PropertyConst.cd_reduce_3:
                            case Assets.Scripts.com.game.consts.PropertyConst.cd_reduce_4:
                                // The skill number is 1 to 4 counted from cd_reduce_1. The value
                                // is divided by 1000 with one decimal, so 1500 shows "1.5"
                                // followed by the unit word.
                                attr = string.Format(PlayerConst.getPropertyNameById(type, false), Singleton<SkillMode>.Instance.GetSkillName(MeVo.instance.job, (byte)(type - Assets.Scripts.com.game.consts.PropertyConst.cd_reduce_1 + 1)));
                                val = (flatValue / 1000f).ToString("0.0") + LanguageManager.GetWord("ConstellationView_200");
                                break;
                            case Assets.Scripts.com.game.consts.PropertyConst.hit:
                            case Assets.Scripts.com.game.consts.PropertyConst.dodge:
                            case Assets.Scripts.com.game.consts.PropertyConst.crit:
                            case Assets.Scripts.com.game.consts.PropertyConst.flex:
                            case Assets.Scripts.com.game.consts.PropertyConst.hurt_re_p:
                            case Assets.Scripts.com.game.consts.PropertyConst.hurt_re_m:
                            case Assets.Scripts.com.game.consts.PropertyConst.def_ignore:
                                attr = PlayerConst.getPropertyNameById(type, false);
                                // Integer division by 100: 1234 shows "12%".
                                val = (flatValue / 100) + "%";
                                break;
                            default:
                                attr = PlayerConst.getPropertyNameById(type, false);
                                val = flatValue.ToString();
                                break;
                        }
                        if (attrIndex < attrs.Count)
                        {
                            attrs[attrIndex].text = setAttrTextColor(attr, val);
                            NGUITools.SetActive(attrs[attrIndex], true);
                        }
                        else
                        {
                            // New rows are cloned from the first label into the same parent and
                            // kept in the pool for later calls.
                            var clone = NGUITools.AddChild(attrs[0].transform.parent.gameObject, attrs[0].gameObject).GetComponent<UILabel>();
                            attrs.Add(clone);
                            clone.text = setAttrTextColor(attr, val);

                        }
                        attrIndex++;
                    }
                }

            }
            foreach (var name in System.Enum.GetValues(typeof(Assets.Scripts.com.game.consts.PropertyConst)))
            {
                var type = (Assets.Scripts.com.game.consts.PropertyConst)name;
                if (propertys.ContainsKey(type))
                {
                    //属性  万分比
                    string attr = null;
                    string val = null;
                    uint percentValue = propertys[type].item2;
                    if (percentValue != 0)
                    {
                        attr = PlayerConst.getPropertyNameById(type, false);
                        // Percentage totals also use integer division by 100: 2550 shows "25%".
                        val = (percentValue / 100) + "%";
                        if (attrIndex < attrs.Count)
                        {
                            attrs[attrIndex].text = setAttrTextColor(attr, val);
                            NGUITools.SetActive(attrs[attrIndex], true);
                        }
                        else
                        {
                            var clone = NGUITools.AddChild(attrs[0].transform.parent.gameObject, attrs[0].gameObject).GetComponent<UILabel>();
                            attrs.Add(clone);
                            clone.text = setAttrTextColor(attr, val);
                        }
                        attrIndex++;
                    }
                }
            }

            for (; attrIndex < attrs.Count; attrIndex++)
            {
                NGUITools.SetActive(attrs[attrIndex], false);
            }
            attrGrid.Reposition();
        }
        /// <summary>
        /// Adds a full-width colon after the name and passes name and value to ColorUtils for
        /// coloring.
        /// </summary>
        public string setAttrTextColor(string attrName, string attrValue)
        {
            return ColorUtils.SetTextColor(attrName + "：", attrValue);
        }

        /// <summary>
        /// Builds one clickable entry per attribute id in the table. The entries at index 1 and 2
        /// depend on whether the job is 2. Each clone is named after its id, and a click parses
        /// that name back into a byte. The template item "0" stays clickable, and because its name
        /// parses to 0, clicking it clears the filter.
        /// </summary>
        private void setOneKeyInfo()
        {
            var attrs = new byte[] { 1, 1, 1, 8, 9, 11, 12, 13, 14, 15, 16, 18, 19, 21, 54, 55, 24, 25, 26, 27, 28, 29 };
            if (MeVo.instance.job == 2)
            {
                attrs[1] = 5;
                attrs[2] = 6;
            }
            else
            {
                attrs[1] = 3;
                attrs[2] = 4;
            }

            var grid = FindInChild<UIGrid>("oneKeyPanel/Sprite/sv/grid");
            var preItem = FindChild("oneKeyPanel/Sprite/sv/grid/0");
            preItem.GetComponent<UIWidgetContainer>().onClick = (GameObject o) =>
            {
                oneKeyPanel.SetActive(false);
                oneKeySelect(byte.Parse(o.name));
            };
            for (int i = 0; i < attrs.Length; i++)
            {
                var item = NGUITools.AddChild(grid.gameObject, preItem);
                item.name = attrs[i] + "";
                item.FindInChild<UILabel>("Label").text = VoUtils.GetRoleAttr(attrs[i]);
                item.GetComponent<UIWidgetContainer>().onClick = (GameObject o) =>
                {
                    oneKeyPanel.SetActive(false);
                    oneKeySelect(byte.Parse(o.name));
                };
            }
        }

        /// <summary>
        /// Stores the chosen attribute and reloads the bag, so ShowRule runs again with the new
        /// filter.
        /// </summary>
        private void oneKeySelect(byte attr)
        {
            onKeyAttr = attr;
            Singleton<SimpleBagView>.Instance.ReLoad(false);
        }
        /// <summary>
        /// True if the item's base stat for that attribute is above 0. Any appraise or
        /// holy-appraise entry of that type also counts, whatever its value.
        /// </summary>
        public bool isHasAttr(PCustomDataType.PGoods goods, int attr)
        {
            var attrs = GoodsConst.GetEquipPropertyInt(goods);
            var prop = (PropertyConst)attr;
            if (attrs.ContainsKey(prop) && attrs[prop] > 0)
            {
                return true;
            }
            var equip = goods.equip[0];
            foreach (var appraise in equip.appraiseAttr)
            {
                if (appraise.type == attr)
                {
                    return true;
                }
            }
            foreach (var holyAppraiseAttr in equip.holyAppraiseAttr)
            {
                if (holyAppraiseAttr.type == attr)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Bag filter. It requires an equip item above a price threshold that depends on the tab
        /// (16 for common, 30 for holy). Items that can be identified must already be identified.
        /// The item must also match the player's job and have type 1. When a one-key attribute is
        /// set, the item must have that attribute as well.
        /// </summary>
        public bool ShowRule(PCustomDataType.PGoods good)
        {
            if (!GoodsConst.IsEquip(good.goodsId))
            {
                return false;
            }
            var equip = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
            if (currentClickNavID == NAVIGATION_TYPE.NAV_COMMON && equip.goods_price < 16)
            {
                return false;
            }
            if (currentClickNavID == NAVIGATION_TYPE.NAV_HOLY && equip.goods_price < 30)
            {
                return false;
            }
            if (IdentifyPGoods.CanIdentify(good) && !IdentifyPGoods.IsIdentify(good))
                return false;
            if (equip.job != MeVo.instance.job || equip.type != 1)
                return false;
            if (onKeyAttr > 0)
            {
                return isHasAttr(good, onKeyAttr);
            }
            return true;
        }
        /// <summary>
        /// Arrows are delegated to the common sub-view; the holy tab shows none.
        /// </summary>
        private bool ShowArrowRule(PCustomDataType.PGoods good)
        {
            if (currentClickNavID == NAVIGATION_TYPE.NAV_COMMON)
            {
                return Singleton<ConstellationCommonView>.Instance.ShowArrowRule(good);
            }
            return false;
        }
        /// <summary>
        /// 背包物品比较排序
        /// 根据部位，价格
        /// </summary>
        /// <returns></returns>
        private int Comparison(PCustomDataType.PGoods x, PCustomDataType.PGoods y)
        {
            var sysX = BaseDataMgr.instance.GetDataById<SysEquipVo>(x.goodsId);
            var sysY = BaseDataMgr.instance.GetDataById<SysEquipVo>(y.goodsId);
            var result = sysX.pos.CompareTo(sysY.pos);
            if (result == 0)
                result = sysY.goods_price.CompareTo(sysX.goods_price);
            if (result == 0)
                result = GoodsConst.CalcEquipFightPoint(y).CompareTo(GoodsConst.CalcEquipFightPoint(x));
            return result;
        }
        /// <summary>
        /// Sends the clicked bag item to whichever sub-view matches the current tab.
        /// </summary>
        private void BagSelectCallBack(PCustomDataType.PGoods pGoods)
        {
            if (currentClickNavID == NAVIGATION_TYPE.NAV_COMMON)
            {
                Singleton<ConstellationCommonView>.Instance.BagSelectCallBack(pGoods);
            }
            else
            {
                Singleton<ConstellationHolyView>.Instance.BagSelectCallBack(pGoods);
            }
        }
    }
}
