/*
 * Runs the training panel for one mount's four talent values. OpenView(id) stores the mount id and
 * its static SysMount row, then HandleAfterOpenView fills the value labels, sliders and
 * pending-change labels from MountMode's PMount. The train, save, one-key and auto buttons send
 * requests through MountControl, and the replies come back as MountMode dataUpdated codes handled
 * in DataUpdated. The pending-change labels also act as state: an empty label means there is no
 * unsaved training result, and this decides whether training saves first or asks for confirmation.
 * Auto mode repeats a training request from Update every half second until the talents reach their
 * maxima or the training item runs out, and both of those cases close the view.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Mount
{
    public class MountTrainView : BaseView<MountTrainView>
    {
        public override string url
        {
            get { return "UI/Mount/MountTrainView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }


        private UISprite itemIcon;
        private UILabel itemName;
        private ItemContainer itemObj;
        private Button btnAuto;

        /// <summary>
        /// Mount id set by OpenView; when it is 0, showItemIcon is skipped after opening.
        /// </summary>
        private UInt32 id;
        /// <summary>
        /// Static config row for the mount; it supplies soul_id (the training item) and the att
        /// table that getMaxTalent reads.
        /// </summary>
        private SysMount MountVo;
    
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (obj) => { CloseView(); };

            FindInChild<Button>("train/btn_train").onClick = trainOnClick;

            FindInChild<Button>("train/btn_save").onClick = saveOnClick;

            FindInChild<Button>("train/btn_onekey_train").onClick = onekeyOnClick;

            btnAuto = FindInChild<Button>("train/btn_auto");

            btnAuto.onClick = autoOnClick;

            // Holds the training item icon and its bag-count label, both refreshed by
            // showItemIcon.
            itemObj = FindChild("train/lbl_xiaohao/item").AddMissingComponent<ItemContainer>().initContainer();
            

            // Binds rows 0-3 under train/property to the four parallel arrays, so index i refers
            // to the same talent everywhere in this class.
            for (int i = 0; i < slideres.Length; i++)
            {
                slideres[i] = FindInChild<UISlider>("train/property/" + i + "/slider");
                lbl_values[i] = FindInChild<UILabel>("train/property/" + i + "/slider/hh");
                lbl_title[i] = FindInChild<UILabel>("train/property/" + i + "/title");
                lbl_adds[i] = FindInChild<UILabel>("train/property/" + i + "/add");
            }

        }

        protected override void HandleAfterOpenView()
        {
            PMount pm = MountMode.Instance.getPMount(id);
            if (pm != null)
            {
                List<PKeyValue> props = pm.talent;

                for (int i = 0; i < props.Count; i++)
                {
                    // Shown as current/max, for example 450/1000; the slider gets the same ratio,
                    // 0.45, because getMaxTalent returns a float.
                    lbl_values[i].text = props[i].val + "/" + getMaxTalent(i);
                    slideres[i].value = props[i].val / getMaxTalent(i);
                    // Passing index 0 always takes the static MountVo.att branch of getMaxTalent,
                    // and that column's value is appended to a word key to get the attribute name.
                    String propertyName = LanguageManager.GetWord("Role.Attr" + getMaxTalent(i,0));
                    lbl_title[i].text = propertyName + LanguageManager.GetWord("MonutTrainView_100");
                }

                List<PKeyValue> proAdds = pm.talentTmp;

                for (int i = 0; i < proAdds.Count; i++)
                {
                    // A positive raw value is an offset from 100, so 105 shows +5 and 95 shows -5.
                    // A raw 0 stays 0 and is shown in white.
                    int talentChange = proAdds[i].val > 0 ? Convert.ToInt32(proAdds[i].val) - 100 : Convert.ToInt32(proAdds[i].val);
                    // Colour tag plus signed number, closed by [-], which ends the colour in the
                    // label markup.
                    lbl_adds[i].text = getAddColor(talentChange) + getPropertyNum(talentChange) + "[-]";
                }

            }

            if (id > 0)
                showItemIcon();
           

        }

        public override void RegisterUpdateHandler()
        {
            MountMode.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateGoodsHander;
        }

        /// <summary>
        /// Must remove the same two handlers that RegisterUpdateHandler added.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            MountMode.Instance.dataUpdated -= DataUpdated;

            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateGoodsHander;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Reply to a manual or auto train request: shows the new pending changes and refreshes
            // the item count.
            if (code == MountMode.UPDATE_TRAIN)
            {
                updateProperty();
                showItemIcon();
                
                
            }
            else if (code == MountMode.UPDATE_TRAINSAVE)
            {
                // Save confirmed: copies the saved values into the value labels and sliders.
                savePropertryOK();
            }
            else if (code == MountMode.UPDATE_TRAIN_ONEKEY)
            {
                // Emptying the change labels tells trainOnClick and saveOnClick that there is no
                // unsaved result.
                clearAdds();
            }
        }

        public void UpdateGoodsHander(object sender, int code)
        {
            if (code == GoodsMode.Instance.UPDATE_GOODS)
                showItemIcon();
        }

        /// <summary>
        /// Entry point for this view. id and MountVo have to be set before base.OpenView, because
        /// HandleAfterOpenView and the click handlers read both.
        /// </summary>
        public void OpenView(UInt32 id)
        {
            this.id = id;
            MountVo = BaseDataMgr.instance.GetDataById<SysMount>(id);
            base.OpenView();
        }

        private void trainOnClick(GameObject go)
        {
            
            // Checks run in this order: full talents first, then the training item, then the
            // pending result.
            if(chaeckTrainIsMax())
            {
                MessageManager.Show(LanguageManager.GetWord("MonutTrainView_200"), MessageManager.ShowType.NORMAL);
                return;
            }
            // Without the item, opens the item-source guide and closes this view instead of
            // sending a request.
            if (GoodsMode.Instance.getGoodsCountInBag(MountVo.soul_id) <= 0)
            {

                GoodsGuideToGetView.Instance.OpenTheView(MountVo.soul_id);

                CloseView();

                return;
            }

            // Filled change labels mean an unsaved result exists. If no raw value fell below 100,
            // that result is saved before training again. Otherwise the player confirms first, and
            // the confirm button only sends the train request without saving.
            if (!addNumIsNullorEmpty())
            {
                if (isTrainOrSave())
                {
                    savePropertry();
                    requestTrain();
                }
                else
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MonutTrainView_300"), LanguageManager.GetWord("MonutTrainView_400"), requestTrain, LanguageManager.GetWord("MonutTrainView_400"), null, LanguageManager.GetWord("MonutTrainView_600"), null);
                }
            }else
            {
                requestTrain();
            }
        }

        private void onekeyOnClick(GameObject go)
        {
            if (chaeckTrainIsMax())
            {
                MessageManager.Show(LanguageManager.GetWord("MonutTrainView_200"), MessageManager.ShowType.NORMAL);
                return;
            }
            // Asks for confirmation first; the reply code UPDATE_TRAIN_ONEKEY clears the change
            // labels.
            ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MountTrainView_300"), "MOUNT_TRAIN_ONEKEY", requestOnekeyTrain, string.Empty, null, string.Empty, null); 
        }

        void requestOnekeyTrain()
        {
            MountControl.Instance.request66_11(id);

            WaitingView.Instance.OpenView();
        }
        
        private void requestTrain()
        {
            // The false flag marks a manual request; autoTrain sends the same request with true.
            MountControl.Instance.request66_5(id, false);
        }

        /// <summary>
        /// Called from Update about every 0.5 s while isAuto is set.
        /// </summary>
        private void  autoTrain()
        {
            if (chaeckTrainIsMax())
            {
                MessageManager.Show(LanguageManager.GetWord("MonutTrainView_200"), MessageManager.ShowType.NORMAL);
                // Calling autoOnClick here flips isAuto back to false and clears the change labels
                // before the view closes.
                autoOnClick(null);
                CloseView();
                // Lets the single-mount panel refresh its status once every talent is at its
                // maximum.
                SingleMountView.Instance.UpStatus();
                return;
            }
            if (GoodsMode.Instance.getGoodsCountInBag(MountVo.soul_id) <= 0)
            {

                GoodsGuideToGetView.Instance.OpenTheView(MountVo.soul_id);

                CloseView();

                return;
            }
            MountControl.Instance.request66_5(id, true);
        }

        private void saveOnClick(GameObject go)
        {
            // There is nothing to save while any change label is empty.
            if (addNumIsNullorEmpty()) { return; }

            // A raw value below 100 is shown as a red, negative change, so saving asks for
            // confirmation first.
            if (!isTrainOrSave())
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MonutTrainView_700"), LanguageManager.GetWord("MonutTrainView_800"), savePropertry, LanguageManager.GetWord("MonutTrainView_800"), null, LanguageManager.GetWord("MonutTrainView_1000"), null); 

            }else
            {
                savePropertry();
            }
        }

		/// <summary>
		/// Auto-training flag, toggled by btn_auto and polled in Update.
		/// </summary>
		private bool isAuto = false;

        private void autoOnClick(GameObject go)
        {
            isAuto = !isAuto;
			if (isAuto)
            {
				btnAuto.label.text =  LanguageManager.GetWord("MountTrainView_100");
            }else
			{
				// Turning auto off clears the change labels, so later train and save clicks see no
				// pending result.
				btnAuto.label.text =  LanguageManager.GetWord("MountTrainView_200");
                for (int i = 0; i < lbl_adds.Length; i++)
                {
                    lbl_adds[i].text = String.Empty;
                }
                
            }
        }


        private void savePropertry()
        {
            // The labels are cleared before the request is sent, so no pending result is shown
            // while the save reply is outstanding.
            clearAdds();
            MountControl.Instance.request66_6(id);
        }

        private void clearAdds()
        {
            for (int i = 0; i < lbl_adds.Length; i++)
            {
                lbl_adds[i].text = String.Empty;
            }
        }

        private void savePropertryOK()
        {
            // Reads MountMode's saved list, not the PMount talent list used when the view opens.
            List<PKeyValue> props = MountMode.Instance.listTrainSave;

            for (int i = 0; i < props.Count; i++)
            {
                lbl_values[i].text = props[i].val + "/" + getMaxTalent(i);
                slideres[i].value = props[i].val / getMaxTalent(i);
            }
        }

        /// <summary>
        /// NGUI colour tags: green for a gain, white for no change, red for a loss.
        /// </summary>
        private string getAddColor(int addNum)
        {
            if (addNum > 0)
                return "[279800]";
            if (addNum == 0)
                return "[FFFFFF]";

            return "[ff0000]";
        }
        private String getPropertyNum(int value)
        {
            if (value > 0) { return "+" + value; }

            return value.ToString();
        }

        private void updateProperty()
        {
            List<PKeyValue> adds = MountMode.Instance.listTrain;

            // Loops over all four rows, so listTrain needs at least four entries.
            for(int j = 0 ; j < slideres.Length ; j++ )
            {
                int trainChange = adds[j].val > 0 ? Convert.ToInt32(adds[j].val) - 100 : Convert.ToInt32(adds[j].val);
                lbl_adds[j].text = getAddColor(trainChange) + getPropertyNum(trainChange) + "[-]";
            }

        }

        /// <summary>
        /// Orders entries by their key parsed as an integer, in ascending order.
        /// </summary>
        private int comparFuncPro(PKeyValue a, PKeyValue b)
        {
            return int.Parse(a.key.ToString()) - int.Parse(b.key.ToString());
        }

        /// <summary>
        /// Returns true as soon as any change label is empty, which this class treats as having no
        /// unsaved result; it returns false only when all four labels are filled.
        /// </summary>
        private bool addNumIsNullorEmpty()
        {
            for (int i = 0; i < lbl_adds.Length; i++)
            {
                if (String.IsNullOrEmpty(lbl_adds[i].text))
                {
                    return true;
                }
            }
            return false;
        }

        private bool isTrainOrSave()
        {
            // Returns true only when every raw value is 100 or more. Any raw value below 100,
            // including 0, makes it false and sends the train and save clicks down their
            // confirmation paths.
            List<PKeyValue> props = MountMode.Instance.listTrain;

            for (int i = 0; i < props.Count; i++)
            {
                if (props[i].val < 100)
                {
                    return false;
                }
            }
            
            return true;
        }

        private void showItemIcon()
        {
            int countInBag = GoodsMode.Instance.getGoodsCountInBag(MountVo.soul_id);
            itemObj.setGoods(MountVo.soul_id);
            // Shows the bag count against 1, for example 3/1.
            itemObj.labelNumber.text = countInBag + "/" + 1;
            itemObj.updateGoodsSprite();
        }


        /// <summary>
        /// With index 2 this reads the talent maximum; other columns come from the static table. It
        /// returns 1000 when MountVo is null.
        /// </summary>
        private float getMaxTalent(int i,int index = 2)
        {
            UInt32 attValue = 1000;

            if (MountVo != null)
            {
                // An owned mount (one found in MountList) takes its maximum from GetAtt for its
                // transLvl, so the cap follows that level. Unowned mounts, and any column other
                // than 2, use MountVo.att.
                PMount mount = MountMode.Instance.MountList.Find(o => o.mountId == MountVo.id);

                if (mount != null && index == 2)
                {
                    attValue = MountMode.Instance.GetAtt(mount.mountId, mount.transLvl)[i][index];
                }
                else
                {
                    attValue = MountVo.att[i][index];
                }
            }

            return attValue;
        }

        /// <summary>
        /// True only when every talent equals its maximum; the loop stops at the first one that
        /// does not. A missing PMount or an empty talent list gives false.
        /// </summary>
        private bool chaeckTrainIsMax()
        {
            bool is_max = false;

            PMount pm = MountMode.Instance.getPMount(id);
            if (pm != null)
            {
                List<PKeyValue> props = pm.talent;

                for (int i = 0; i < props.Count; i++)
                {
                    is_max = props[i].val == getMaxTalent(i);
                    if (!is_max)
                    {
                        break;
                    }
                }
            }
            return is_max;
        }

        /// <summary>
        /// Parallel per-row arrays with four entries each, filled in Init.
        /// </summary>
        private UISlider[] slideres = new UISlider[4];
        private UILabel[] lbl_adds = new UILabel[4];
        private UILabel[] lbl_values = new UILabel[4];
        private UILabel[] lbl_title = new UILabel[4];

        public override void Update()
        {
            if(isAuto)
            {
                // nextAutoTime starts at 0, so a request goes out as soon as auto is on, unless
                // one was sent less than 0.5 s earlier.
                if (Time.time > nextAutoTime)
                {
                    autoTrain();
                    nextAutoTime = Time.time + 0.5f;
                }
            }
        }
        private float nextAutoTime;
    }

    
    
}
