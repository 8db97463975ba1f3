/*
 * Shows the medicine purification panel: a list of owned medicines and, for the selected one, its
 * purify level, bonus rows, current and next-level attribute bonus, experience bar, and gold and
 * item cost. OpenView records which medicine type to preselect, and after opening, UpdateAll
 * builds or refreshes the list entries from MedicineMode and selects one. MsItemOnClick fills the
 * detail side and caches the next level's data in nexVo. OnPurity checks nexVo before sending one
 * or ten purify requests through MedicinePurifyControl. Medicine updates rebuild the list, and
 * goods updates refresh the selected entry.
 */
using PCustomDataType;
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Message;
using com.game.module.test;
using UnityEngine;
using System;
using com.game.Public.Rules;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using com.game.consts;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;
using com.game.module.Mall;
using com.game.module.Alchemy.Medicine;

namespace com.game.module.MedicinePurify
{
    class MedicinePurifyView : BaseView<MedicinePurifyView>
    {
        public override string url
        {
            get { return "UI/MedicinePurify/MedicinePurifyView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 243;
            }
        }

        private UISprite Icon;
        private UILabel labName;
        private UILabel desc;
        private UILabel desc1;
        private UILabel att;
        private UILabel attNex;
        private UILabel need;
        private UISprite needItem;
        private UILabel gold;
        private UIToggle auto;
        private UISlider slider;
        private UILabel sliderValue;
        private Button btnTen;
        private Button btnPurify;

        /// <summary>
        /// Medicine type preselected on open, then replaced by the clicked entry's type; it is the
        /// type sent in purify requests.
        /// </summary>
        private byte selectType;

        private GameObject medicineItemMs;
        private UIGrid medicineItemGridMs;
        private UIScrollView medicineItemScrollView;
        private List<MedicinePurifyItem> medicineList;

        /// <summary>
        /// False until the first UpdateAll finishes; the first pass only marks the toggle, and
        /// later passes also refresh the details directly.
        /// </summary>
        private bool isUpdate;

        /// <summary>
        /// Data of the next purify level for the current entry, or null at the top level; a null
        /// value makes OnPurity return at once.
        /// </summary>
        private SysMedicinePurifyVo nexVo;
        private MedicinePurifyItem curItem;

        protected override void Init()
        {
            FindInChild<Button>(IdConst.BTN_CLOSE).onClick = (o) =>
            {
                CloseView();
            };
            FindInChild<UIWidgetContainer>("rule").onClick = (o) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            medicineList = new List<MedicinePurifyItem>();

            labName = FindInChild<UILabel>("name");
            desc = FindInChild<UILabel>("attr/desc");
            desc1 = FindInChild<UILabel>("desc1");
            att = FindInChild<UILabel>("att");
            attNex = FindInChild<UILabel>("attNex");
            need = FindInChild<UILabel>("need");
            gold = FindInChild<UILabel>("gold");
            auto = FindInChild<UIToggle>("auto");
            slider = FindInChild<UISlider>("slider");
            sliderValue = FindInChild<UILabel>("slider/value");
            btnTen = FindInChild<Button>("btnTen");
            btnTen.onClick = OnTenClick;
            btnPurify = FindInChild<Button>("btnPurify");
            btnPurify.onClick = OnPurifyClick;

            // Template entry: it is hidden and cloned under the grid once for each medicine.
            medicineItemMs = FindChild("ms/grid/icon1");
            Icon = FindInChild<UISprite>("item");
            Icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            needItem = FindInChild<UISprite>("need/item");
            needItem.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

            medicineItemMs.SetActive(false);
            medicineItemScrollView = FindInChild<UIScrollView>("ms");
            medicineItemGridMs = FindInChild<UIGrid>("ms/grid");
            // Every grid reposition also resets the scroll view's position.
            medicineItemGridMs.onReposition += medicineItemScrollView.ResetPosition;
        }

        private void OnPurifyClick(GameObject go)
        {
            OnPurity(1);
        }

        private void OnTenClick(GameObject go)
        {
            OnPurity(10);
        }

        /// <summary>
        /// times is 1 or 10 from the two buttons; the bag check treats each attempt as needing one
        /// item, so at least times items must be owned.
        /// </summary>
        private void OnPurity(byte times)
        {
            if (nexVo == null) return;
            // Gold is checked for all attempts at once: a cost of 200 with times 10 requires 2000
            // gold, and if that is short nothing is sent.
            if (!GoodsConst.isGoldEnough((int)nexVo.gold * times)) return;
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(nexVo.goods);
            if (count < times)
            {
                // With auto-buy on, the request is sent only from the auto-buy view's callback,
                // which reads auto.value again at that moment.
                if (auto.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(nexVo.goods, "ClosetStrenBuy", false, delegate()
                    {
                        Singleton<MedicinePurifyControl>.Instance.CallPurify(selectType, times, auto.value);
                    });
                    return;
                }
                else
                {
                    // Without auto-buy, the view for obtaining the item opens and no request is
                    // sent.
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(nexVo.goods);
                }
            }
            else
            {
                Singleton<MedicinePurifyControl>.Instance.CallPurify(selectType, times, auto.value);
            }
        }

        protected override void HandleAfterOpenView()
        {
            UpdateAll();
        }

        /// <summary>
        /// With the default 0, selection falls back to the first entry unless a medicine of type 0
        /// exists.
        /// </summary>
        public void OpenView(byte selectType = 0)
        {
            this.selectType = selectType;
            base.OpenView();
        }

        private void UpdateAll()
        {
            List<PMedicine> infos = Singleton<MedicineMode>.Instance.medicineInfos;
            // Existing entries are reused by index and only missing ones are cloned from the
            // template, so a refresh does not duplicate entries; entries beyond infos.Count are
            // left as they were.
            for (byte i = 0; i < infos.Count; i++)
            {
                if (i < medicineList.Count)
                {
                    medicineList[i].SetMedicineInfo(infos[i]);
                }
                else
                {
                    MedicinePurifyItem item = new MedicinePurifyItem();
                    GameObject medicineObj = NGUITools.AddChild(medicineItemGridMs.gameObject, medicineItemMs.gameObject);
                    item.Init(medicineObj, MsItemOnClick);
                    item.SetMedicineInfo(infos[i]);
                    medicineList.Add(item);
                }
            }
      
            // Picks the entry whose medicine type equals selectType, or the first entry when none
            // matches.
            int selectIndex = medicineList.FindIndex(m => m.medicineInfo.type == selectType);
            if(selectIndex < 0)selectIndex = 0;
            medicineList[selectIndex].btnObj.startsActive = true;

            //在界面获取显示情况下更新
            if(isUpdate)
            {
                MsItemOnClick(medicineList[selectIndex]);
            }
            
            medicineItemGridMs.Reposition();
            isUpdate = true;
        }

        /// <summary>
        /// Both modes feed the same handler; CancelUpdateHandler removes exactly these two
        /// subscriptions.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MedicineMode>.Instance.dataUpdated += UpdateMedicineInfoHander;
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateMedicineInfoHander;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MedicineMode>.Instance.dataUpdated -= UpdateMedicineInfoHander;
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateMedicineInfoHander;
        }

        private void UpdateMedicineInfoHander(object sender, int code)
        {
            // Goods changes only refresh the entry already shown, since bag counts and cost colors
            // depend on them; medicine list or level changes rebuild the whole list. All other
            // codes are ignored.
            if(sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS && curItem != null)
                {
                    MsItemOnClick(curItem);
                }
            }
            else if(sender == Singleton<MedicineMode>.Instance)
            {
                if(code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE_LIST || code == Singleton<MedicineMode>.Instance.UPDATE_MEDICINE)
                {
                    UpdateAll();
                }
            }
        }

        /// <summary>
        /// Fills the detail side for one entry and records it in curItem and selectType, which the
        /// goods refresh and OnPurity then use.
        /// </summary>
        private void MsItemOnClick(MedicinePurifyItem item)
        {
            curItem = item;
            PMedicine info = item.medicineInfo;
            selectType = info.type;
            SysMedicineVo vo = BaseDataMgr.instance.GetDataById<SysMedicineVo>(selectType);
            labName.text = vo.name;
            Icon.spriteName = vo.icon.ToString();
            SysMedicinePurifyVo medicineVo = BaseDataMgr.instance.GetDataById<SysMedicinePurifyVo>(info.purifyLvl);
            desc1.text = vo.name + "：" + medicineVo.name;

            // bonusText starts as null so the first line gets no leading newline. Each activation row is
            // used as [purify level, attribute, value].
            string bonusText = null;
            for (int i = 0; i < vo.activation.Length; i++)
            {
                uint[] subValue = vo.activation[i];
                SysMedicinePurifyVo subVo = BaseDataMgr.instance.GetDataById<SysMedicinePurifyVo>(subValue[0]);
                if (bonusText != null) bonusText += '\n';
                // A row counts as reached once the current purify level is at or above the row's
                // level. Reached rows use the MedicinePurifyView_100 text with an extra color tag;
                // other rows use MedicinePurifyView_200, with the attribute formatted using false.
                if (info.purifyLvl >= subValue[0])
                {
                    bonusText += string.Format(LanguageManager.GetWord("MedicinePurifyView_100"), VoUtils.RoleAttrFormat((PropertyConst)subValue[1], subValue[2]), "[8f602f]", subVo.name);
                }
                else
                {
                    bonusText += string.Format(LanguageManager.GetWord("MedicinePurifyView_200"), VoUtils.RoleAttrFormat((PropertyConst)subValue[1], subValue[2], false), subVo.name);
                }
            }
            desc.text = bonusText;

            // attValue is the medicine's base attribute at its level, and the bonus is attValue *
            // addition / 10000 with integer division: 500 with addition 1500 gives 750000 / 10000
            // = 75, shown as "500 +75".
            int attValue = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(info.lvl, info.type);
            uint addition = medicineVo.addition;
            att.text = "[8f602f]" + LanguageManager.GetWord("MedicinePurifyView_300") + "[4e321e]"
                + medicineVo.name + "[8f602f]" + LanguageManager.GetWord("MedicinePurifyView_400") + "[4e321e]"
                + VoUtils.GetAttrPercent(addition) + "\n[8f602f]"
                + LanguageManager.GetWord("MedicineView.MedicineAttr" + info.type) + "：[4e321e]" + attValue +
                " +" + (attValue * addition / 10000);

            // The next level is looked up as purifyLvl + 1. A null result is treated as the top
            // level: both buttons are disabled, the bar is shown full and the costs are shown as
            // dashes.
            nexVo = BaseDataMgr.instance.GetDataById<SysMedicinePurifyVo>(info.purifyLvl + 1);
            if(nexVo == null)
            {
                btnPurify.isEnabled = false;
                btnTen.isEnabled = false;
                attNex.text = "[8f602f]" + LanguageManager.GetWord("MedicinePurifyView_500");
                slider.value = 1.0f;
                // At the top level the bar text shows the current level's exp over itself.
                sliderValue.text = medicineVo.exp + "/" + medicineVo.exp;
                gold.text = "-";
                SysItemVo goodsVo = BaseDataMgr.instance.GetDataById<SysItemVo>(medicineVo.goods);
                needItem.spriteName = goodsVo.icon.ToString();
                need.text = "-";
            }
            else
            {
                // addition is switched to the next level's value, so attNex shows the bonus the
                // same base attribute would get after one more level.
                addition = nexVo.addition;
                btnPurify.isEnabled = true;
                btnTen.isEnabled = true;
                // Progress toward the next level: 30 exp of 120 sets the bar to 0.25.
                slider.value = info.purifyExp / (float)nexVo.exp;
                sliderValue.text = info.purifyExp + "/" + nexVo.exp;
                gold.text = nexVo.gold.ToString();
                // Red marks that gold is below the cost of a single purify.
                if(MeVo.instance.gold < nexVo.gold)
                {
                    gold.color = ColorConst.RED_COLOR;
                }
                else
                {
                    gold.color = ColorConst.WHITE_COLOR;
                }
                SysItemVo goodsVo = BaseDataMgr.instance.GetDataById<SysItemVo>(nexVo.goods);
                needItem.spriteName = goodsVo.icon.ToString();
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(nexVo.goods);
                // Shows the bag count against the one item a single purify needs, in red when none
                // is owned.
                need.text = count + "/1";
                if(count < 1)
                {
                    need.color = ColorConst.RED_COLOR;
                }
                else
                {
                    need.color = ColorConst.WHITE_COLOR;
                }
                attNex.text = "[8f602f]" + LanguageManager.GetWord("MedicinePurifyView_600") + "[4e321e]"
                    + nexVo.name + "[8f602f]" + LanguageManager.GetWord("MedicinePurifyView_700") + "[4e321e]"
                    + VoUtils.GetAttrPercent(addition) + "\n[8f602f]"
                    + LanguageManager.GetWord("MedicineView.MedicineAttr" + info.type) + "：[4e321e]" + attValue +
                    " +" + (attValue * addition / 10000);
            }
        }
    }
}
