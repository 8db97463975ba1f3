/*
 * Shows the growth attributes of the current wing level, lets the player train them once or ten
 * times, and lets the player advance the level once every attribute is capped. DataUpdated listens
 * to WingMode (codes 2, 3 and 8) and to goods and fortune updates, and redraws the bars, the
 * pending training deltas or the material cost. Train checks gold and materials against the
 * SysWingGrowVo row for wingInfo.level. It then sends request3, opens the auto-buy dialog, or
 * opens the get-item guide. The flags isTrain, isNeedTrainSave and isTrainSave are shared state:
 * showWingDetails recomputes isTrain, which gates both Train and button visibility, and
 * checkTrainOrSave waits on isTrainSave, which code 8 sets.
 */
using com.game;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Mall;
using com.game.module.test;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using com.net;
using PCustomDataType;
using Proto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// Stays alive between openings (isDestroy is false). Its content depends on WingMode.wingInfo
    /// already being filled before showWingDetails or updateItemCount run.
    /// </summary>
    class WingAdvancedView : BaseView<WingAdvancedView>
    {
        Button btn_train; // 养成
        Button btn_save; // 保存
        Button btn_up; // 进阶
        UIToggle ckbAutoBuyItem;
        UISprite featherIcon;
        UILabel txtFeatherName;
        UILabel txtMoneyCount;
        UILabel curWingLv;
        /// <summary>
        /// The three arrays are indexed 0..2, one entry per attribute row "train/0".."train/2".
        /// Index 0 is checked against att_max, 1 against def_p and 2 against def_m in
        /// showWingDetails.
        /// </summary>
        UILabel[] lbl_addArray = new UILabel[3];
        UISlider[] sliderArray = new UISlider[3];
        UILabel[] lbl_numArray = new UILabel[3];

        /// <summary>
        /// True while at least one growAdd value is below its cap for the current level; recomputed
        /// on every showWingDetails call.
        /// </summary>
        bool isTrain = true;
        /// <summary>
        /// Set when the server reports training deltas (list_TrainValue non-empty), i.e. results
        /// that have not been saved yet.
        /// </summary>
        bool isNeedTrainSave = false; //你的培养属性暂未保存，是否继续培养？
        /// <summary>
        /// Set only when WingMode reports update code 8; checkTrainOrSave polls it to know the save
        /// has come back.
        /// </summary>
        bool isTrainSave = false;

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
            btn_train = FindInChild<Button>("train/btn_train");
            // The object found at "train/btn_train10" is the ten-times training button:
            // showWingDetails sets its onClick to onBtnTrainClick, which maps any non-btn_train
            // sender to a count of 10.
            btn_save = FindInChild<Button>("train/btn_train10");
            btn_up = FindInChild<Button>("train/btn_up");
            curWingLv = FindInChild<UILabel>("train/title/hh");
            ckbAutoBuyItem = FindInChild<UIToggle>("train/ckb_danxuan_gou");
            featherIcon = FindInChild<UISprite>("train/consume/needitem/itemIcon");
            txtFeatherName = FindInChild<UILabel>("train/consume/needitem/itemName");
            txtMoneyCount = FindInChild<UILabel>("train/consume/needgold/value");
            btn_train.onClick = onBtnTrainClick;
            btn_up.onClick = onBtnUpClick;
            // 自动购买材料
            ckbAutoBuyItem.value = Singleton<WingMode>.Instance.autoBuyItem_advanced;
            ckbAutoBuyItem.onChange.Add(new EventDelegate(
                ()=> { Singleton<WingMode>.Instance.autoBuyItem_advanced = ckbAutoBuyItem.value; }
            ));
            //初始化属性条
            String path = null;
            GameObject go = null;
            UILabel lbl;
            UISlider st;
            // Each row holds a "slider" whose child "hh" shows "current/max", and an "add" label
            // for the pending training delta.
            for (int i = 0; i < 3; i++)
            {
                path = "train/" + i;
                go = FindChild(path);
                st = NGUITools.FindInChild<UISlider>(go, "slider");
                lbl = NGUITools.FindInChild<UILabel>(st.gameObject, "hh");

                lbl_addArray[i] = NGUITools.FindInChild<UILabel>(go, "add");
                sliderArray[i] = st;
                lbl_numArray[i] = lbl;
            }
            InitLanguage();
        }
        private void InitLanguage()
        {
            btn_train.label.text = LanguageManager.GetWord("WingAdvancedView_100"); //养成
            btn_up.label.text = LanguageManager.GetWord("WingAdvancedView_300");  //进阶
        }

        protected override void HandleAfterOpenView()
        {
            // Redraws the wing model for the selected goods id at that wing's own star count; the
            // awaken view passes 10 here instead.
            Singleton<WingView>.Instance.ChangeWing(Singleton<WingView>.Instance.curSeclectGoodsId,Singleton<WingMode>.Instance.GetWingStar(Singleton<WingView>.Instance.curSeclectGoodsId));
        }

        protected override void HandleBeforeCloseView()
        {
            //是保存培养属性，还是马上关闭
            CoroutineManager.StopCoroutine("checkTrainOrSave");
        }

        public override void RegisterUpdateHandler()
        {
            // All three sources share one DataUpdated handler; CancelUpdateHandler must remove
            // exactly these three to avoid duplicate calls after reopening.
            Singleton<WingMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Branches are chosen by both sender and code, since different modes can raise the
            // same integer code.
            if (sender == Singleton<WingMode>.Instance && code == Singleton<WingMode>.Instance.UPDATE_CODE_2)//成长属性
            {
                showWingDetails();
            }
            else if (sender == Singleton<WingMode>.Instance && code == Singleton<WingMode>.Instance.UPDATE_CODE_3)//成长属性养成值
            {
                if (Singleton<WingMode>.Instance.list_TrainValue.Count > 0)
                {
                    // An empty list leaves the flag untouched here; updateAddValue then clears all
                    // three delta labels.
                    isNeedTrainSave = true;
                }
                updateAddValue(Singleton<WingMode>.Instance.list_TrainValue);
            }
            else if (sender == Singleton<WingMode>.Instance && code == Singleton<WingMode>.Instance.UPDATE_CODE_8)//保存培养属性
            {
                isNeedTrainSave = false;
                isTrainSave = true;
                // Redraws with the saved values as deltas instead of wingInfo.growDelta.
                showWingDetails(Singleton<WingMode>.Instance.list_TrainValue);
            }
            else if (sender == Singleton<Com.Game.Module.Role.GoodsMode>.Instance && code == Singleton<Com.Game.Module.Role.GoodsMode>.Instance.UPDATE_GOODS)
            {
                updateItemCount();
            }
            else if (sender == Singleton<Com.Game.Module.Role.RoleMode>.Instance && code == Singleton<Com.Game.Module.Role.RoleMode>.Instance.UPDATE_FORTUNE)
            {
                updateItemCount();
            }
        }

        //翅膀成长属性 listTrainValue：成长属性养成值
        public void showWingDetails(List<PKeyValue> list_TrainValue = null)
        {
            WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;
            // With no argument, the deltas come from the server's growDelta on wingInfo.
            if (list_TrainValue == null)
            {
                list_TrainValue = info.growDelta;
            }
            // The growth row for the current level supplies the per-attribute caps used below.
            global::com.game.data.SysWingGrowVo gVo = BaseDataMgr.instance.GetDataById<global::com.game.data.SysWingGrowVo>(info.level);
            curWingLv.text = info.level.ToString();
            isTrain = false;
            // Drives the loop from growAdd. When list_TrainValue is non-empty, it is indexed with
            // the same i, so it needs at least as many entries as growAdd.
            for (int i = 0; i < info.growAdd.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        lbl_numArray[i].text = string.Format("{0}/{1}", info.growAdd[i], gVo.att_max);
                        // The *1.0f forces float division. For example, growAdd 150 with att_max
                        // 300 shows "150/300" and sets the slider to 0.5.
                        sliderArray[i].value = info.growAdd[i] / (gVo.att_max * 1.0f);
                        if (info.growAdd[i] < gVo.att_max)
                        {
                            isTrain = true;
                        }
                        break;
                    case 1:
                        lbl_numArray[i].text = string.Format("{0}/{1}", info.growAdd[i], gVo.def_p);
                        sliderArray[i].value = info.growAdd[i] / (gVo.def_p * 1.0f);
                        if (info.growAdd[i] < gVo.def_p)
                        {
                            isTrain = true;
                        }
                        break;
                    case 2:
                        lbl_numArray[i].text = string.Format("{0}/{1}", info.growAdd[i], gVo.def_m);
                        sliderArray[i].value = info.growAdd[i] / (gVo.def_m * 1.0f);
                        if (info.growAdd[i] < gVo.def_m)
                        {
                            isTrain = true;
                        }
                        break;
                }
                // The foreground sprite switches once the bar is full (value at least 1).
                NGUITools.FindInChild<UISprite>(sliderArray[i].gameObject, "foreground").spriteName = sliderArray[i].value >= 1 ? "hp4" : "hp6";
                if (list_TrainValue.Count > 0)
                {
                    isNeedTrainSave = true;
                    // Key 0 is shown as a gain with "+" in dark text; any other key is shown with
                    // "-" in red. For example, key 1 with val 5 gives "[ff0000]-5[-]".
                    string symbol = list_TrainValue[i].key == 0 ? "+" : "-";
                    lbl_addArray[i].text = string.Format(list_TrainValue[i].key == 0 ? "[4e321e]{0}[-]" : "[ff0000]{0}[-]", symbol + list_TrainValue[i].val);
                }
                else //培养属性需要保存，在培养的时候判断如果有保存属性的时候进行提示，属性保存在执行培养后合并赋值到info.growAdd
                {
                    isNeedTrainSave = false;
                    lbl_addArray[i].text = string.Empty;
                }
            }
            // Advance appears only when every attribute is capped and a growth row exists for
            // level + 1; training buttons show in the opposite case.
            btn_up.SetActive(!isTrain && BaseDataMgr.instance.GetDataById<global::com.game.data.SysWingGrowVo>(info.level + 1) != null);
            btn_train.SetActive(isTrain);
            btn_save.SetActive(isTrain);
            btn_train.isEnabled = btn_up.gameObject.activeSelf;
            btn_train.isEnabled = btn_train.gameObject.activeSelf;
            btn_save.isEnabled = btn_save.gameObject.activeSelf;
            // The second button gets its caption and click handler on each redraw rather than in
            // Init.
            btn_save.label.text = LanguageManager.GetWord("WingAdvancedView_1100");
            btn_save.onClick = onBtnTrainClick;
            // The cost line is refreshed whenever details are redrawn, because the level, and with
            // it the cost row, may have changed.
            updateItemCount();
        }

        //翅膀成长属性养成值成长属性
        private void updateAddValue(List<PKeyValue> list_TrainValue)
        {
            // Labels beyond the list length are cleared. For example, two entries fill rows 0 and
            // 1 and leave row 2 empty.
            string symbol = string.Empty;
            for (int i = 0; i < lbl_addArray.Length; i++)
            {
                if (i < list_TrainValue.Count)
                {
                    symbol = list_TrainValue[i].key == 0 ? "+" : "-";
                    lbl_addArray[i].text = string.Format(list_TrainValue[i].key == 0 ? "[4e321e]{0}[-]" : "[ff0000]{0}[-]", symbol + list_TrainValue[i].val);
                }
                else
                {
                    lbl_addArray[i].text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Sets every bar to full regardless of data.
        /// </summary>
        private void updateSliderValue()
        {
            for (int i = 0; i < sliderArray.Length; i++)
            {
                sliderArray[i].value = 1;
            }
        }

        private void updateItemCount()
        {
            //消耗材料   获得属性
            WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;
            SysWingGrowVo gVo = BaseDataMgr.instance.GetDataById<global::com.game.data.SysWingGrowVo>(info.level);
            // The goods string parses to ints: index 0 is the item id and index 1 the amount
            // needed per training.
            int[] stringToInt = StringUtils.GetStringToInt(gVo.goods);
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)stringToInt[0]);
            int goodsCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)itemVo.id);

            // The gold cost is white when the player's gold covers it and red otherwise.
            txtMoneyCount.text = (long)gVo.gold <= MeVo.instance.gold ?
                string.Format("[FFFFFF]{0}[-]", gVo.gold.ToString()) :
                string.Format("[ff0000]{0}[-]", gVo.gold.ToString());
            //材料是否足够以及显示
            if (goodsCount >= stringToInt[1])   //材料数量充足
            {
                txtFeatherName.text = ColorUtils.GetEquipColor(itemVo.color, itemVo.name + string.Format("（{0}/{1}）", goodsCount, stringToInt[1]));//文字描述
            }
            else
            {
                txtFeatherName.text = ColorConst.RedText(itemVo.name + string.Format("（{0}/{1}）", goodsCount, stringToInt[1]));//文字描述
            }
            featherIcon.SetItemIcon(itemVo.icon);
        }

        /// <summary>
        /// 翅膀进阶
        /// </summary>
        public void showLvUp(int oldLv, int newLv)//表示是进阶成功后
        {
            // Plays only when the level rose by at least one. A negative oldLv or an unchanged
            // level does nothing.
            if (oldLv < 0 || (newLv - oldLv) < 1)
            {
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("WingAdvancedView_400"));// 培养成功，提高了一定属性
            // Expects a TweenScale already on the level label; resetting before playing restarts
            // it from the start.
            TweenScale ts = curWingLv.transform.GetComponent<TweenScale>();
            ts.ResetToBeginning();
            ts.PlayForward();
        }


        /// <summary>
        /// 每次培养消耗材料、铜币
        /// 自动购买取决CkbAutoBuyItem
        /// </summary>
        private void Train(byte count)
        {
            //翅膀升级消耗的材料 
            if (!isTrain)
            {
                return;
            }
            WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;
            var animalGrowVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level);
            int[] stringToInt = StringUtils.GetStringToInt(animalGrowVo.goods);
            uint itemId = (uint)stringToInt[0];
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
            int goodsCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)itemVo.id);
            // Gold is checked for the whole batch. For example, a cost of 1000 with count 10 needs
            // 10000.
            if (!GoodsConst.isGoldEnough((int)animalGrowVo.gold * count))
            {
                return;
            }
            //自动购买材料
            if (goodsCount < stringToInt[1] * count)  // 不足
            {
                if (ckbAutoBuyItem.value)// 问
                {

                    // The auto-buy dialog receives a callback that sends the training request
                    // after the purchase.
                    Singleton<MallMode>.Instance.ShowAutoBuyView(itemId, "WingAdvanced", true, delegate { requestTrain(count); });
                }
                else
                {
                    Singleton<Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(itemId);
                }
            }
            else//满足条件  
            {
                requestTrain(count);
            }
        }
        private void requestTrain(byte count)
        {
            if (count == 1)
            {
                // The waiting overlay is shown only for single training, anchored on btn_train.
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btn_train);
            }
            // The server receives both the auto-buy flag and the count.
            Singleton<WingControl>.Instance.request3(ckbAutoBuyItem.value, count);
        }

        private void onBtnTrainClick(GameObject go)
        {
            byte count = go == btn_train.gameObject ? (byte)1 : (byte)10;
            this.Train(count);
        }

        //是否保存再培养
        IEnumerator checkTrainOrSave(byte times)
        {
            // IsPositive is true when no pending delta has a non-zero key, i.e. every change is a
            // gain.
            if (IsPositive()) //大于0
            {
                isTrainSave = false;
                this.savePropertry();
                // Waits one frame at a time until update code 8 sets isTrainSave. It exits early
                // if the view closes or its GameObject is gone.
                while (isTrainSave == false)
                {
                    if (IsOpened == false || this.gameObject == null)
                    {
                        yield break;
                    }
                    yield return 0;
                }
                // Re-reads isTrain because the save's redraw may have capped every attribute.
                if (isTrain) //技能没满级
                {
                    this.Train(times);
                }
            }
            else
            {
                // With any negative delta pending, asks for confirmation and trains only on
                // acceptance.
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("WingAdvancedView_1300"),//你的培养属性有负面效果，培养有可能出现负增长，是否继续培养？
                string.Empty, () => { this.Train(times); }, string.Empty, null, string.Empty, null);
            }
        }

        private void onBtnSaveClick(GameObject go)
        {
            // Nothing happens when no training result is pending.
            if (isNeedTrainSave == true)//成长属性养成值大于0时才需要保存
            {
                // A negative net sum asks for confirmation, with savePropertry run on accept.
                if (!isSave())
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("WingAdvancedView_1400"),//你的培养属性有负面效果，保存后有可能出现负增长，是否继续保存
                string.Empty, this.savePropertry, string.Empty, null, string.Empty, null);
                    return;
                }
                savePropertry();
            }
        }

        private void onBtnUpClick(GameObject go)
        {
            // Sends the advance request directly; visibility of btn_up is the only gate applied
            // here.
            Singleton<WingControl>.Instance.request4();
        }
        //培养值大于0 才需要保存
        private bool isSave()
        {
            // Sums the deltas as signed values. For example, +5, -3 and +0 give 2, so the result
            // is true; an empty list gives 0, which is also true.
            List<PKeyValue> trainValues = Singleton<WingMode>.Instance.list_TrainValue;
            int tempNum = 0;
            for (int i = 0; i < trainValues.Count; i++)
            {
                if (trainValues[i].key == 0)
                {
                    tempNum += (int)trainValues[i].val;
                }
                else
                {
                    tempNum -= (int)trainValues[i].val;
                }
            }
            return tempNum >= 0;
        }

        /// <summary>
        /// Stricter than isSave: a single entry with a positive key returns false, even when the
        /// net sum is positive.
        /// </summary>
        private bool IsPositive()
        {
            List<PKeyValue> trainValues = Singleton<WingMode>.Instance.list_TrainValue;
            for (int i = 0; i < trainValues.Count; i++)
            {
                if (trainValues[i].key > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Clears only the delta labels; no request is sent from this method.
        /// </summary>
        private void savePropertry()
        {
            //保存成功后清空addValue
            for (int i = 0; i < lbl_addArray.Length; i++)
            {
                lbl_addArray[i].text = string.Empty;
            }
        }

    }
}
