/*
 * Runs a wing panel with three progress bars, one per attribute, each filled by the attribute's
 * value against a per-level cap from the wing's static data. Opening the view picks the
 * congealInfo entry for the selected wing, draws it and sets WingMode's isInWingCongeal flag;
 * closing clears the flag. Data events from WingMode, RoleMode and GoodsMode redraw the bars or
 * refresh the cost line. While any bar is below full, the up button spends gold and an item and
 * sends request9. Once all three are full, the train button sends request10, unless the level
 * label reads "10".
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.Public.Message;

using com.game.module.Mall;

using Proto;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingAcongealView : BaseView<WingAcongealView>
    {
        /// <summary>
        /// Parallel arrays with one slot per child "train/0" to "train/2". Init fills them, and
        /// showWingCongeal and UpdateSliderInfo read them by the same index.
        /// </summary>
        UILabel[] lbl_addArray = new UILabel[3];
        UISlider[] sliderArray = new UISlider[3];
        UILabel[] lbl_numArray = new UILabel[3];
        UISprite[] sli_bg = new UISprite[3];
        UILabel[] lbl_up = new UILabel[3];

        Button btn_train;
        Button btn_save;
        Button btn_up;

        UIToggle ckbAutoBuyItem;
        UISprite featherIcon;
        UILabel txtFeatherName;
        UILabel txtMoneyCount;
        UILabel curWingLv;
        UILabel txtshowDesc;
        GameObject Aconsume;

        private bool isNeedTrainSave;
        bool isTrain = true;
        /// <summary>
        /// True after the train button is pressed, so the next redraw shows "+ 0" on every bar
        /// instead of the gain. The up button resets it to false.
        /// </summary>
        bool isUp;
        bool isTrainSave;
        /// <summary>
        /// The congealInfo entry whose id matches the chosen wing. Its lvl selects the row of the
        /// grow table, so it must be resolved before any redraw reads it.
        /// </summary>
        private PCustomDataType.PWingCongeal nowWinginfo;
        /// <summary>
        /// Key for the static SysWingLines lookup and for matching congealInfo. showWingCongeal
        /// does nothing unless WingMode reports this wing as owned.
        /// </summary>
        public uint ChooseWingId;
        public uint Winglvl;
        uint WingID;
        public bool isUpdateInfo;
        public List<PCustomDataType.PKeyValue> newWingInfo = new List<PCustomDataType.PKeyValue>();
        public List<PCustomDataType.PWingCongeal> congealInfo = new List<PCustomDataType.PWingCongeal>();
        /// <summary>
        /// Label prefixes for lbl_up, indexed like the bars. UpdateSliderInfo appends info.max
        /// divided by 100 and a percent sign.
        /// </summary>
        string[] up = new string[] { "火墙触发+", "雷电触发+", "冰霜触发+" };
        private List<PCustomDataType.PKeyValue> attrList = new List<PCustomDataType.PKeyValue>();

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
            btn_train = this.FindInChild<Button>("train/btn_train");
            btn_up = this.FindInChild<Button>("train/btn_up");
            btn_train.SetActive(false);

            Aconsume = FindChild("train/consume");
            curWingLv = this.FindInChild<UILabel>("train/title/hh");
            ckbAutoBuyItem = this.FindInChild<UIToggle>("train/ckb_danxuan_gou");
            featherIcon = this.FindInChild<UISprite>("train/consume/needitem/itemIcon");
            txtFeatherName = this.FindInChild<UILabel>("train/consume/needitem/itemName");
            txtshowDesc = this.FindInChild<UILabel>("train/showdesc");
            txtshowDesc.SetActive(false);
            txtMoneyCount = this.FindInChild<UILabel>("train/consume/needgold/value");

            btn_train.onClick = onBtnTrainClick;
            btn_up.onClick = onBtnUpClick;

            // The toggle's state lives in the WingMode singleton rather than in this view. It
            // starts from that stored value and writes every change back.
            ckbAutoBuyItem.value = Singleton<WingMode>.Instance.autoBuyItem_advanced;
            EventDelegate.Add(ckbAutoBuyItem.onChange, () => {
                Singleton<WingMode>.Instance.autoBuyItem_advanced = ckbAutoBuyItem.value;
            });

            UILabel lbl_num;
            UISlider slider;
            GameObject TrainPbar0 = null;
            // Each bar group is found by its numeric child name, so the hierarchy must hold
            // children named "0", "1" and "2" under "train".
            for (int i = 0; i < 3; i++) {
                TrainPbar0 = FindChild("train/"+i);
                slider = TrainPbar0.FindInChild<UISlider>("slider");
                lbl_num = slider.gameObject.FindInChild<UILabel>("hh");
                lbl_addArray[i] = TrainPbar0.FindInChild<UILabel>("add");
                sliderArray[i] = slider;
                lbl_numArray[i] = lbl_num;
                sli_bg[i] = slider.gameObject.FindInChild<UISprite>("bg");
                lbl_up[i] = TrainPbar0.FindInChild<UILabel>("up");
            }
            InitLanguage();
        }

        private void InitLanguage(){
            btn_train.label.text = LanguageManager.GetWord("WingAdvancedView_1800");
            btn_up.label.text = LanguageManager.GetWord("WingAdvancedView_1700");
        }
        protected override void HandleAfterOpenView()
        {
            // Matches on WingView's current selection. If no entry matches, nowWinginfo keeps its
            // earlier value, and showWingCongeal then resolves it again by ChooseWingId.
            for (int i = 0; i < congealInfo.Count; i++)
            {
                if(congealInfo[i].id == Singleton<WingView>.Instance.curSeclectGoodsId)
                {
                     nowWinginfo  = congealInfo[i];
                }
            }
            showWingCongeal();
            Singleton<WingMode>.Instance.isInWingCongeal = true;
            // Refreshes the wing shown in WingView using the selected wing's id and its star count
            // from WingMode.
            Singleton<WingView>.Instance.ChangeWing(Singleton<WingView>.Instance.curSeclectGoodsId,Singleton<WingMode>.Instance.GetWingStar(Singleton<WingView>.Instance.curSeclectGoodsId));
        }

        protected override void HandleBeforeCloseView()
        {
           Singleton<WingMode>.Instance.isInWingCongeal = false;
           CoroutineManager.StopCoroutine("checkTrainOrSave");
        }

        public override void RegisterUpdateHandler()
        {
            // Each handler added here is removed in CancelUpdateHandler. Keeping the two lists the
            // same avoids DataUpdated running twice per event.
            Singleton<WingMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void Update()
        {
            base.Update();
        }

        public override void DataUpdated(object sender, int code)
        {
            // Dispatches on both sender and code. WingMode codes 10 and 11 redraw the bars, code 3
            // only sets a flag, and goods or fortune changes refresh the cost line alone.
            if (sender == (object)Singleton<WingMode>.Instance && code == Singleton<WingMode>.Instance.UPDATE_CODE_10)
            {
                showWingCongeal();
            }
            else if (sender == (object)Singleton<WingMode>.Instance && code == Singleton<WingMode>.Instance.UPDATE_CODE_3)
            {
                if (Singleton<WingMode>.Instance.list_TrainValue.Count > 0)
                {
                    isNeedTrainSave = true;
                }
            }
            else if (sender == (object)Singleton<WingMode>.Instance && code == Singleton<WingMode>.Instance.UPDATE_CODE_11)
            {
                showWingCongeal();
            }
            else if (sender == (object)Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                updateItemCount();
            }
            else if (sender == (object)Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_FORTUNE)
            {
                updateItemCount();
            }
        }
        /// <summary>
        /// When info is null, attributes come from the cached congealInfo. Otherwise they come from
        /// the message, while the level still comes from nowWinginfo. nowWinginfo.lvl must be at
        /// least 1, because lvl - 1 indexes the grow table.
        /// </summary>
        public void showWingCongeal(WingCongealMsg_51_9 info = null,uint clvl=0)
        {


            if (!Singleton<WingMode>.Instance.FindOwnWingAll(ChooseWingId))
            {
                return;
            }
            SysWingLines WingLines = BaseDataMgr.instance.GetDataById<SysWingLines>(ChooseWingId);
            if (info == null)
            {
                for (int i = 0; i < congealInfo.Count; i++)
                {
                    if (congealInfo[i].id == ChooseWingId)
                    {
                        nowWinginfo = congealInfo[i];
                        attrList = nowWinginfo.attrList;
                    }
                }

            }
            else
            {
                attrList = info.attrList;
            }

            Winglvl = nowWinginfo.lvl;
            curWingLv.text = nowWinginfo.lvl.ToString();
            // This check reads the slider values left by the previous draw, before the loop below
            // writes new ones. The UpdateSliderInfo call after the loop re-runs the check on the
            // fresh values.
            if (sliderArray[0].value == 1 && sliderArray[1].value == 1 && sliderArray[2].value == 1)
            {
                btn_up.SetActive(false);
                ckbAutoBuyItem.SetActive(false);
                Aconsume.SetActive(false);
                // The level is read back from the label text. A label of "10" counts as the top
                // level: the train button stays hidden and the description is shown.
                if (curWingLv.text == "10")
                {
                    btn_train.SetActive(false);
                    txtshowDesc.SetActive(true);
                }
                else
                {
                    btn_train.SetActive(true);
                }

            }
            else
            {
                btn_up.SetActive(true);
                btn_train.SetActive(false);
                ckbAutoBuyItem.SetActive(true);
                Aconsume.SetActive(true);
                txtshowDesc.SetActive(false);

            }
            for (int i = 0; i < 3; i++)
            {
                switch (i)
                {
                    case 0:
                        // All three bars share the cap in column 1 of row lvl - 1. For example, a
                        // value of 30 with a cap of 60 shows "30/60" and fills the slider to 0.5.
                        lbl_numArray[i].text = string.Format("{0}/{1}", attrList[i].val, WingLines.grow[nowWinginfo.lvl-1][1]);
                        sliderArray[i].value = ((float)attrList[i].val) / (((float)WingLines.grow[nowWinginfo.lvl-1][1]) * 1f);

                        break;
                    case 1:
                        lbl_numArray[i].text = string.Format("{0}/{1}", attrList[i].val, WingLines.grow[nowWinginfo.lvl-1][1]);
                        sliderArray[i].value = ((float)attrList[i].val) / (((float)WingLines.grow[nowWinginfo.lvl-1][1]) * 1f);
                        break;
                    case 2:
                        lbl_numArray[i].text = string.Format("{0}/{1}", attrList[i].val, WingLines.grow[nowWinginfo.lvl-1][1]);
                        sliderArray[i].value = ((float)attrList[i].val) / (((float)WingLines.grow[nowWinginfo.lvl-1][1]) * 1f);
                        break;
                }

                // The gain shown is the change since WingMode.lastNum, which is then overwritten,
                // so the next draw shows only the newest gain. For example, a lastNum of 20 and a
                // value of 26 show "+ 6" and store 26.
                lbl_addArray[i].text = "+ " + (attrList[i].val - Singleton<WingMode>.Instance.lastNum[i]).ToString();
                Singleton<WingMode>.Instance.lastNum[i] = attrList[i].val;
                if (sliderArray[i].value == 1)
                {
                    UpdateSliderInfo(WingLines);
                }
                if (isUp)
                {
                    lbl_addArray[i].text = "+ 0";
                }
                // Full bars use the "hp4" sprite and all others use "hp6".
                sliderArray[i].gameObject.FindInChild<UISprite>("foreground").spriteName = (sliderArray[i].value >= 1) ? "hp4" : "hp6";
            }
            UpdateSliderInfo(WingLines);
            updateItemCount();
        }
        /// <summary>
        /// Sets isUpdateInfo to true while any bar is below full, and swaps the up or train
        /// controls to match. For each full bar it hides the gain label and background and shows
        /// the bonus line instead, so a max of 500 gives the prefix plus "5%".
        /// </summary>
        void UpdateSliderInfo(SysWingLines info)
        {
            if (sliderArray[0].value == 1 && sliderArray[1].value == 1 && sliderArray[2].value == 1)
            {
                isUpdateInfo = false;
                btn_up.SetActive(false);
                ckbAutoBuyItem.SetActive(false);
                Aconsume.SetActive(false);
                if (curWingLv.text == "10"  )
                {
                    btn_train.SetActive(false);
                    txtshowDesc.SetActive(true);
                }
                else
                {
                    btn_train.SetActive(true);
                }
            }
            else
            {
                isUpdateInfo = true;
                btn_up.SetActive(true);
                btn_train.SetActive(false);
                ckbAutoBuyItem.SetActive(true);
                Aconsume.SetActive(true);
                txtshowDesc.SetActive(false);
            }
            for (int i = 0; i < sliderArray.Length; i++)
            {
                if (sliderArray[i].value == 1)
                {
                    lbl_addArray[i].SetActive(false);
                    sli_bg[i].SetActive(false);
                    lbl_up[i].text = up[i] + info.max / 100 + "%";
                    lbl_up[i].SetActive(true);
                }
                else
                {
                    lbl_addArray[i].SetActive(true);
                    sli_bg[i].SetActive(true);
                    lbl_up[i].SetActive(false);
                }
            }
        }
        void OnbtnTenClisk(GameObject go)
        {
            for (int i = 0; i < 10; i++)
            {
                isUp = false;
                WingID = Singleton<WingView>.Instance.curSeclectGoodsId;
                SysWingLines info = BaseDataMgr.instance.GetDataById<SysWingLines>(ChooseWingId);
                UpdateSliderInfo(info);
                byte trainCount = go == btn_train.gameObject ? ((byte)1) : ((byte)10);
                this.Train(trainCount, WingID);
            }
        }
        private void updateItemCount()
        {
            WingInfoMsg_51_2 wingInfo = Singleton<WingMode>.Instance.wingInfo;
            SysWingLines data = BaseDataMgr.instance.GetDataById<SysWingLines>(ChooseWingId);
            uint[] goods = data.goods;
            SysItemVo itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(goods[0]);
            int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemData.id);

            txtMoneyCount.text = data.gold <= MeVo.instance.gold ? string.Format("[FFFFFF]{0}[-]", data.gold.ToString()) : string.Format("[ff0000]{0}[-]", data.gold.ToString());
            // With enough items, the name takes its quality color. Otherwise it turns red, for
            // example "(3/5)" when five are needed and three are held.
            if (itemCount >= goods[1])
            {
                txtFeatherName.text = ColorUtils.GetEquipColor(itemData.color, itemData.name + string.Format("（{0}/{1}）", itemCount, goods[1]));
            }
            else
            {
                txtFeatherName.text = ColorConst.RedText(itemData.name + string.Format("（{0}/{1}）", itemCount, goods[1]));
            }
            featherIcon.SetItemIcon(itemData.icon);
        }

        /// <summary>
        /// The static row is looked up by the id passed in, which the up button sets from
        /// WingView's selection. The costs are checked before anything is sent.
        /// </summary>
        private void Train(byte count, uint id = 0)
        {
            WingInfoMsg_51_2 wingInfo = Singleton<WingMode>.Instance.wingInfo;
            SysWingLines data = BaseDataMgr.instance.GetDataById<SysWingLines>(id);
            uint[] goods = data.goods;
            uint itemID = goods[0];
            SysItemVo itemData = BaseDataMgr.instance.GetDataById<SysItemVo>(itemID);
            int itemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemData.id);

            // The gold cost scales with count, so a count of 10 and a cost of 100 require 1000
            // gold. On shortfall, nothing further happens.
            if (!GoodsConst.isGoldEnough((int)data.gold * count, null)) return;
            
            // goods[1] is the required amount of item goods[0]; scaled by count, it is compared
            // against the bag count.
            if (itemCount < goods[1] * count)
            {
                // With auto-buy on, the purchase view runs requestTrain only through its callback.
                // With it off, the item source guide opens and no request is sent.
                if (ckbAutoBuyItem.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(itemID, "WingAdvanced", true, delegate () {
                        requestTrain(count);
                    }, null);
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(itemID);
                }
            }
            else
            {
                requestTrain(count);
            }
        }

        /// <summary>
        /// Only a count of 1 opens the waiting overlay on btn_train. request9 receives WingID and
        /// the auto-buy flag, not the count, and the buttons are then re-evaluated from the current
        /// slider values.
        /// </summary>
        private void requestTrain(byte count)
        {
            if (count == 1)
            {
                Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btn_train });
            }
            Singleton<WingControl>.Instance.request9(WingID,ckbAutoBuyItem.value);
            SysWingLines info = BaseDataMgr.instance.GetDataById<SysWingLines>(ChooseWingId);

            UpdateSliderInfo(info);
        }

        /// <summary>
        /// Sets isUp first, so the redraw that follows the server's reply shows "+ 0" gains. The
        /// request goes out with ChooseWingId.
        /// </summary>
        private void onBtnTrainClick(GameObject go)
        {
            isUp = true;
            Singleton<WingControl>.Instance.request10(ChooseWingId);
        }

        private void onBtnUpClick(GameObject go)
        {
            // Refreshes WingID from the current selection before Train, so both the cost lookup
            // and request9 use the wing selected now.
            isUp = false;
            WingID = Singleton<WingView>.Instance.curSeclectGoodsId;
            SysWingLines info = BaseDataMgr.instance.GetDataById<SysWingLines>(ChooseWingId);

            UpdateSliderInfo(info);
            // This handler is bound to btn_up, so go is normally btn_up and trainCount is 10.
            byte trainCount = go == btn_train.gameObject ? ((byte)1) : ((byte)10);
            this.Train(trainCount, WingID);
        }
    }
}
