/*
 * Popup for choosing auto-identify settings before a multi-identify run. A count list and a
 * quality list each write their choice into IdentifyMode for the normal or holy kind, and each
 * list's header label mirrors the chosen row. OpenView(uint, bool) stores the equipment and kind
 * that Init and onSubmit read. Submitting opens MultiIdentifyView for that equipment, saves the
 * no-tip checkbox into IdentifyMode and closes the popup.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.consts;
using UnityEngine;
using Assets.Scripts.com.game.module.Identify;
using System.Collections;

namespace com.game.module.Identify
{
    class IdentifySelectView : BaseView<IdentifySelectView>
    {
        private uint equipId;
        private bool _isHoly = false;

        private UIToggle tog1;
        private UIToggle tog2;
        private UIToggle noTip;
        /// <summary>
        /// Index 0 is the header label and index i holds the label of list row i, so row labels
        /// line up with nums and qualitys shifted by one.
        /// </summary>
        private List<UILabel> numLabels = new List<UILabel>();
        private List<UILabel> qualityLabels = new List<UILabel>();

        private List<int> nums = new List<int> {1, 2, 3, 4, 5};
        private List<int> qualitys = new List<int> {4, 5, 6, 7};

        public override string url
        {
            get { return "UI/Identify/IdentifySelectView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            base.Init();
            this.FindInChild<Button>("btnClose").onClick = (o) => CloseView();

            this.FindInChild<Button>("btnSubmit").onClick = onSubmit;

            numLabels.Clear();
            qualityLabels.Clear();
            numLabels.Add(this.FindInChild<UILabel>("selectNum/my/name"));
            tog1 = this.FindInChild<UIToggle>("selectNum/my");
            noTip = this.FindInChild<UIToggle>("notTips/ckb_danxuan_gou");

            // Normal identify shows all five count rows; holy shows only as many as GetHolyAttrNum
            // allows. For example, transLvl 17 gives 3 and hides rows 4 and 5.
            int numCount = 5;
            if(_isHoly)
            {
                numCount = Singleton<IdentifyMode>.Instance.GetHolyAttrNum(GoodsConst.GetEquipPGoodsInfoById(equipId));
            }

            for (int i = 1; i <= nums.Count; i++)
            {
                numLabels.Add(this.FindInChild<UILabel>("selectNum/list/" + i + "/name"));
                Button btn = this.FindInChild<Button>("selectNum/list/" + i);
                btn.onClick = OnNumSelected;
                btn.SetActive(i <= numCount);
            }
            // Copies the label of the row for the stored count into the header: count 3 has
            // IndexOf 2, so label 3 is used. A count missing from nums gives IndexOf -1, and the
            // header keeps its own text.
            numLabels[0].text = numLabels[nums.IndexOf(IdentifyMode.Instance.GetAutoIdentifyNum(_isHoly)) + 1].text;
            qualityLabels.Add(this.FindInChild<UILabel>("selectQaulity/my/name"));
            tog2 = this.FindInChild<UIToggle>("selectQaulity/my");
            for (int i = 1; i <= qualitys.Count; i++)
            {
                qualityLabels.Add(this.FindInChild<UILabel>("selectQaulity/list/" + i + "/name"));
                this.FindInChild<Button>("selectQaulity/list/" + i).onClick = OnQualitySelected;
            }
            qualityLabels[0].text = qualityLabels[qualitys.IndexOf(IdentifyMode.Instance.GetAutoIdentifyQuality(_isHoly)) + 1].text;
        }

        private void OnQualitySelected(GameObject go)
        {
            // Row objects are named by their 1-based position, so row "2" maps to index 1, which
            // is quality 5 here or count 2 in OnNumSelected.
            int index = int.Parse(go.name) - 1;
            IdentifyMode.Instance.SetAutoIdentifyQuality(_isHoly, qualitys[index]);
            qualityLabels[0].text = go.FindInChild<UILabel>("name").text;
            tog2.value = false;
        }

        private void OnNumSelected(GameObject go)
        {
            int index = int.Parse(go.name) - 1;
            IdentifyMode.Instance.SetAutoIdentifyNum(_isHoly, nums[index]);
            numLabels[0].text = go.FindInChild<UILabel>("name").text;
            tog1.value = false;
        }

        /// <summary>
        /// When the count is 5, resets quality to 4, updates its header and disables tog2 one frame
        /// later if the count is still 5; any other count re-enables tog2.
        /// </summary>
        private void upateNum()
        {
            if(IdentifyMode.Instance.GetAutoIdentifyNum(_isHoly) == 5)
            {
                IdentifyMode.Instance.SetAutoIdentifyQuality(_isHoly, 4);
                qualityLabels[0].text = qualityLabels[qualitys.IndexOf(IdentifyMode.Instance.GetAutoIdentifyQuality(_isHoly)) + 1].text;
                tog2.value = false;
                CoroutineManager.StartCoroutine(delayUpdateTog2State(),true);
            }
            else
            {
                tog2.enabled = true;
            }
        }

        private IEnumerator delayUpdateTog2State()
        {
            yield return 0;
            if (IdentifyMode.Instance.GetAutoIdentifyNum(_isHoly) == 5)
            {
                tog2.enabled = false;
            }
        }

        private void onSubmit(GameObject go)
        {
            // Holy and normal keep separate no-tip flags, which IdentifyMode.resetNoMoreTip clears
            // together.
            Singleton<MultiIdentifyView>.Instance.OpenViewAndIdentify(equipId, _isHoly);
            if (_isHoly)
            {
                Singleton<IdentifyMode>.Instance.nomoreTipHoly = noTip.value;
            }
            else
            {
                Singleton<IdentifyMode>.Instance.nomoreTip = noTip.value;
            }
            CloseView();
        }

        /// <summary>
        /// Sets the equipment and kind read by Init and onSubmit before the base OpenView is
        /// called.
        /// </summary>
        public void OpenView(uint equipId,bool isHoly)
        {
            this.equipId = equipId;
            _isHoly = isHoly;
            OpenView();
        }
    }
}
