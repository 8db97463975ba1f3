/*
 * Wraps one cloned list entry of the purify screen. Init binds the entry's toggle, icon and labels
 * and stores a selection callback. SetMedicineInfo then fills them from static medicine and
 * purify-level data, or hides the entry when given null. Init must run before SetMedicineInfo,
 * because the labels that SetMedicineInfo writes are looked up in initView.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.game.module.effect;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.Alchemy;
using com.game.module.Alchemy.Medicine;

using PCustomDataType;
using UnityEngine;

namespace com.game.module.MedicinePurify
{
    public class MedicinePurifyItem
    {
        public GameObject gameObject;

        private UISprite Icon;
        private UILabel labName;
        private UILabel labAttr;

        public UIToggle btnObj;

        public PMedicine medicineInfo;

        /// <summary>
        /// Called with this item only when its toggle switches on; switching off is ignored, and so
        /// is a null callback.
        /// </summary>
        private SetMedicinePurifyItemSelection onSelection;

        public void Init(GameObject itemObj, SetMedicinePurifyItemSelection onSelection)
        {
            gameObject = itemObj;
            this.onSelection = onSelection;
            initView();
        }

        private void initView()
        {
            btnObj = gameObject.GetComponent<UIToggle>();
            btnObj.onStateChange = (isOn) => { 
                if(isOn && onSelection != null) {
                    onSelection(this);
                }
            };
            
            Icon = NGUITools.FindInChild<UISprite>(gameObject, "icon");
            labName = NGUITools.FindInChild<UILabel>(gameObject, "lable_name");
            labAttr = NGUITools.FindInChild<UILabel>(gameObject, "lable_attr");
        }

        public void SetMedicineInfo(PMedicine info)
        {
            medicineInfo = info;
            // medicineInfo is stored before the null check, so a hidden entry reports null through
            // that field.
            if (info == null)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            SysMedicineVo medicineVo = BaseDataMgr.instance.GetDataById<SysMedicineVo>(info.type);
            labName.text = medicineVo.name;
            Icon.SetItemIcon(medicineVo.icon);
            SysMedicinePurifyVo purifyVo = BaseDataMgr.instance.GetDataById<SysMedicinePurifyVo>(info.purifyLvl);
            // The [rrggbb] tags give the label prefix and the purify level name different colors.
            labAttr.text = "[8f602f]" + LanguageManager.GetWord("MedicinePurifyItem_100") + "[4e321e]" + purifyVo.name;
            List<PGoods> pGoods = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine,info.type);
            List<MedicineItemInfo> items = Singleton<MedicineView>.Instance.GetMedicineItems(pGoods);
        }

        /// <summary>
        /// Callback type the list owner supplies to learn which entry was selected.
        /// </summary>
        public delegate void SetMedicinePurifyItemSelection(MedicinePurifyItem item);
    }
}
