/*
 * Shows the list of tiangong slots and the details of the selected one. The slot list comes from
 * the config table, merged with the player's records held by TianGongMode. updateItemList creates
 * one TianGongItem per config id on its first call and reuses it afterwards. When nothing is
 * selected, it selects the first unlocked item. Selecting an item writes its data into
 * TianGongMode.selectTianGongVO, which TianGongLevelUpView and TianGongProperty read when they
 * initialise. Updates from TianGongMode arrive through dataUpdatedWithParam, subscribed in
 * RegisterUpdateHandler and removed in CancelUpdateHandler, and refresh one item, the fight point
 * or the suit point label.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using PCustomDataType;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using com.game.Public.Message;
using com.game.module.tiangong.view;

namespace com.game.module.tiangong
{
    public class TianGongView : BaseView<TianGongView>
    {
        private UILabel lab_tiangongPower;
        private UILabel lab_tiangongName;
        private UILabel lab_fabaoCurrRate;
        private UILabel lab_fabaoNextRate;
        private Button btn_showCompent;
        private Button btn_upLevel;
        private UISlider bar_exp;
        private UILabel lab_exp;
        private Button btn_wenhao;
        private UIGrid itemGrid;
        /// <summary>
        /// Keyed by tiangong id and filled by updateItemList; the 5203 update handler looks items
        /// up here, so an id must have been added before an update for it arrives.
        /// </summary>
        public Dictionary<byte, TianGongItem> tiangongItemDic;
        /// <summary>
        /// Currently highlighted item; it stays null until an unlocked item is selected, and once
        /// set it stops updateItemList from changing the selection on later refreshes.
        /// </summary>
        public TianGongItem currSelectItem;
        //天工法宝框
        public TrumpContainer trumpItem;
        /// <summary>
        /// Child of itemGrid that is cloned for each slot; each clone is activated, while the
        /// template's own active state is not touched here.
        /// </summary>
        private GameObject templateItem;

        private UILabel lab_PointNum;

        public override bool isDestroy
        {
            get { return false; }
        }

        public override int panelID
        {
            get { return 63; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        /// <summary>
        /// Finds the child widgets by path and wires the buttons; the trump box gets a
        /// TrumpContainer initialised with 0.5f and its highlight cleared, and clicking it opens
        /// the trump selection view.
        /// </summary>
        protected override void Init()
        {
            tiangongItemDic = new Dictionary<byte, TianGongItem>();
            lab_tiangongPower = FindInChild<UILabel>("lab_tiangongPower");
            lab_tiangongName = FindInChild<UILabel>("lab_tiangongName");
            lab_fabaoCurrRate = FindInChild<UILabel>("lab_fabaoCurrRate");
            lab_fabaoNextRate = FindInChild<UILabel>("lab_fabaoNextRate");

            btn_upLevel = FindInChild<Button>("btn_upLevel");
            btn_upLevel.onClick = OnOpenLevelUp;

            btn_showCompent = FindInChild<Button>("btn_showCompent");

            bar_exp = FindInChild<UISlider>("expBar");
            lab_exp = FindInChild<UILabel>("expBar/lab_exp");

            btn_wenhao = FindInChild<Button>("btn_wenhao");

            itemGrid = FindInChild<UIGrid>("itemGrid");

            templateItem = FindChild("itemGrid/TianGongItem");

            trumpItem = FindChild("fabaoBox").AddComponent<TrumpContainer>().initContainer(0.5f);
            trumpItem.highLight = null;
            lab_PointNum = FindInChild<UILabel>("pointNum/lab_PointNum");

            btn_showCompent.onClick = OnOpenTGSuit;
            trumpItem.onClick = OnOpenTrumpSelectView;
            btn_wenhao.onClick = OpenTianGongPropertyView;
        }

        //刷新所有天工列表
        public void updateItemList()
        {
            List<PTiangong> tiangongList = Singleton<TianGongMode>.Instance.tiangongList;
            List<SysTianGongVo> sysTianGongVoList = BaseDataMgr.instance.GetSysTianGongVoList();
            TianGongItem item = null;
            // Walks the config list rather than the player's list, so slots the player has no
            // record for still appear.
            for (int a = 0; a < sysTianGongVoList.Count; a++)
            {
                SysTianGongVo vo = sysTianGongVoList[a];
                PTiangong _pvo = Singleton<TianGongMode>.Instance.getPTiangongVO(vo.id);
                // A slot with no player record is shown from a default record at level 1 with 0
                // exp and trumpId 0.
                if (_pvo == null)
                {
                    _pvo = new PTiangong();
                    _pvo.id = (byte)vo.id;
                    _pvo.lvl = 1;
                    _pvo.exp = 0;
                    _pvo.trumpId = 0;
                }
                // The first refresh creates and registers the item; later refreshes reuse it, so
                // calling this again adds no duplicate rows.
                if (!tiangongItemDic.ContainsKey(_pvo.id))
                {
                    GameObject go = NGUITools.AddChild(itemGrid.gameObject, templateItem);
                    go.SetActive(true);
                    item = createTianGongItem(go);
                    item.onSelect = onTiangongItemSelect;
                    item.itemVO = new TianGongItemVO();
                    tiangongItemDic.Add(_pvo.id, item);
                }
                else
                    item = tiangongItemDic[_pvo.id];

                // The record is reassigned on every pass, so reused items show the latest level
                // and exp.
                item.itemVO.pvo = _pvo;
                item.setInfo(item.itemVO);
                // Auto-selects only when nothing is selected, so the first unlocked slot in config
                // order wins and locked slots are passed over.
                if (currSelectItem == null && !item.itemVO.isLock)
                {
                    onTiangongItemSelect(item);
                }
            }
            // After the loop, the fight point and suit count labels are refreshed and the grid
            // lays out any newly added children.
            updateFightPoint();
			lab_PointNum.text = Singleton<TianGongMode>.Instance.suitActiveNum.ToString();
			itemGrid.Reposition();
        }
        /// <summary>
        /// Appends TianGongMode's total fight point to the localised caption; does nothing if the
        /// label was not found.
        /// </summary>
        public void updateFightPoint()
        {
            if (lab_tiangongPower != null)
                lab_tiangongPower.text =  LanguageManager.GetWord("TianGongView_100") + Singleton<TianGongMode>.Instance.tiangongFightPoint;
        }
        private TianGongItem createTianGongItem(GameObject go)
        {
            TianGongItem vo = new TianGongItem();
            vo.buildView(go);
            return vo;
        }

        /// <summary>
        /// A locked item only shows a message with the level from tiangongVO.lvl and leaves the
        /// previous selection as it was.
        /// </summary>
        private void onTiangongItemSelect(TianGongItem item)
        {
            if (item.itemVO.isLock)
            {
                MessageManager.Show(LanguageManager.GetWord("TianGongView_200") + item.itemVO.tiangongVO.lvl + LanguageManager.GetWord("TianGongView_300"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (currSelectItem != null)
            {
                currSelectItem.selected = false;
            }
            currSelectItem = item;
            currSelectItem.selected = true;

            // TianGongLevelUpView and TianGongProperty read this in their Init, so it must be set
            // before either of them opens.
            Singleton<TianGongMode>.Instance.selectTianGongVO = item.itemVO;

            lab_tiangongName.text = "Lv." + item.itemVO.pvo.lvl + " " + item.itemVO.tiangongVO.name;

            // Fraction of this level's exp; for example, 30 exp against a growUpVO.exp of 120
            // gives 0.25.
            bar_exp.value = (float)item.itemVO.pvo.exp / item.itemVO.growUpVO.exp;
            lab_exp.text = item.itemVO.pvo.exp + "/" + item.itemVO.growUpVO.exp;

            // ratio is divided by 100 for display, so a ratio of 1250 shows as 12.5%.
            float _rate = item.itemVO.growUpVO.ratio / 100f;
            lab_fabaoCurrRate.text = LanguageManager.GetWord("TianGongView_400") + _rate + "%";
            // nextGrowUpVO is null when there is no next growth entry; otherwise the gain to the
            // next level is shown, e.g. ratios 1250 and 1500 give +2.5%. [279800]...[-] is NGUI
            // colour markup.
            if (item.itemVO.nextGrowUpVO != null)
            {
                float nextValue = (item.itemVO.nextGrowUpVO.ratio - item.itemVO.growUpVO.ratio) / 100f;

                lab_fabaoNextRate.text = LanguageManager.GetWord("TianGongView_600") + _rate + "% " + string.Format("[279800]{0}[-]", ("+" + nextValue + "%"));
            }
            else
                lab_fabaoNextRate.text = LanguageManager.GetWord("TianGongView_800") + string.Format("[279800]{0}[-]", LanguageManager.GetWord("TianGongView_900"));

            trumpItem.setTrumpVO(item.itemVO.trumpVO, true);
        }


        /// <summary>
        /// Rebuilds the list on each open and re-applies the highlight to the selection kept from
        /// before.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            updateItemList();
            if (currSelectItem != null)
                currSelectItem.selected = true;
        }

        private void OpenTianGongPropertyView(GameObject go)
        {
            Singleton<TianGongProperty>.Instance.OpenView();
        }

        private void OnOpenTrumpSelectView(GameObject go)
        {
            Singleton<TianGongSelectTrumpView>.Instance.OpenView();
        }

        private void OnOpenTGSuit(GameObject go)
        {
            Singleton<TianGongSuitView>.Instance.OpenView();
        }

        private void OnOpenLevelUp(GameObject go)
        {
            Singleton<TianGongLevelUpView>.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TianGongMode>.Instance.dataUpdatedWithParam += UpdateTianGongModeHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TianGongMode>.Instance.dataUpdatedWithParam -= UpdateTianGongModeHandlerParm;
        }

        /// <summary>
        /// Dispatches TianGongMode updates by type code; codes other than the three below are
        /// ignored.
        /// </summary>
        private void UpdateTianGongModeHandlerParm(object sender, int type, object param)
        {
            TianGongItemVO vo = null;
            TianGongItem item = null;
            switch (type)
            {
                // Swaps in the new data for that id and resets the item's display. If it is the
                // item being shown, selection is re-run so the detail panel follows the change.
                // The lookup goes through the singleton instance's dictionary.
                case 5203:
                    vo = param as TianGongItemVO;
                    item = Singleton<TianGongView>.Instance.tiangongItemDic[vo.pvo.id];
                    item.itemVO = vo;
                    item.reset();
                    if (currSelectItem != null && vo.pvo.id == currSelectItem.itemVO.pvo.id)
                    {
                        onTiangongItemSelect(item);
                    }
                    break;
                case 5204:
                    updateFightPoint();
                    break;
                case 5206:
                    // Shows param via ToString in the same label that updateItemList fills from
                    // suitActiveNum.
                    lab_PointNum.text = param.ToString();
                    break;
            }
        }
    }
}
