/*
 * Drives a tabbed detail panel for one trump, either an owned one looked up in TrumpMode or
 * another player's pet passed in whole. Init binds the close, prev and next buttons and six tab
 * toggles, and attaches singleton child views to sub-objects of this panel, all hidden at first.
 * OpenView or ShowOtherPet sets trumpId and the display mode before base.OpenView, and
 * HandleAfterOpenView then runs OpenChild. OpenChild shows the tabs that apply, opens the child
 * view for the selected toggle and closes the rest. Prev and next step through TrumpListView's id
 * list with wraparound, and update events from four modes refresh the red dots and switch buttons.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpOperationView : BaseView<TrumpOperationView>
    {
        /// <summary>
        /// Id of the trump on show. It is written before every base.OpenView and read by OpenChild,
        /// the red-dot checks and the prev/next index lookup.
        /// </summary>
        private uint trumpId = 0;
        /// <summary>
        /// Resolved again on every OpenChild through getTrumpVo. While it is null, every tab except
        /// info is hidden.
        /// </summary>
        public TrumpVo currentTrumpVo;
        private UILabel lab_title;
        private Button btn_prev;
        private Button btn_next;
        public Button CloseButton;
        public UIToggle tog_info;
        public UIToggle tog_mark;
        public UIToggle tog_equip;
        public UIToggle tog_assist;
        public UIToggle tog_mohua;
        public UIToggle tog_peiyang;
        /// <summary>
        /// Last toggle that turned on. OnStateChange compares against it so a repeated "on" for the
        /// same tab does not reopen the child, and OpenChild branches on it.
        /// </summary>
        private UIToggle curTog;
        private GameObject hhhd_Mark;
        private GameObject hhhd_Equip;
        /// <summary>
        /// True only after ShowOtherPet. It makes getTrumpVo return ShowPetVo and keeps both red
        /// dots off.
        /// </summary>
        public bool IsOtherPet = false;
        public TrumpVo ShowPetVo;

        public GameObject propertyTipsGo;
        /// <summary>
        /// Reset to true in HandleBeforeCloseView, so only an OpenView call that passes false, or
        /// ShowOtherPet, hides the prev/next buttons.
        /// </summary>
        private bool isShowSwitchButtons = true;

        public TrumpOperationView()
        {
        }

        public override string url
        {
            get { return "UI/Trump/TrumpOperationView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            lab_title = FindInChild<UILabel>("trumpOperation/title");

            // 关闭按钮
            CloseButton = FindInChild<Button>("trumpOperation/btn_close");
            CloseButton.onClick = OnCloseClick;

            btn_prev = FindInChild<Button>("trumpOperation/switchButtons/btn_prev");
            btn_prev.onClick = onBtnPrevClick;

            btn_next = FindInChild<Button>("trumpOperation/switchButtons/btn_next");
            btn_next.onClick = onBtnNextClick;

            tog_info = FindInChild<UIToggle>("trumpOperation/function/info");
            tog_info.onStateChange = OnStateChange;
            tog_mark = FindInChild<UIToggle>("trumpOperation/function/mark");
            tog_mark.onStateChange = OnStateChange;
            tog_equip = FindInChild<UIToggle>("trumpOperation/function/equip");
            tog_equip.onStateChange = OnStateChange;
            tog_assist = FindInChild<UIToggle>("trumpOperation/function/yuhun");
            tog_assist.onStateChange = OnStateChange;
            tog_mohua = FindInChild<UIToggle>("trumpOperation/function/mohua");
            tog_mohua.onStateChange = OnStateChange;
            tog_peiyang = FindInChild<UIToggle>("trumpOperation/function/peiyang");
            tog_peiyang.onStateChange = OnStateChange;

            //红点标记
            hhhd_Mark = FindChild("trumpOperation/function/mark/hhhd");
            // Later this dot changes only when TrumpMarkMode raises UPDATE_RED in DataUpdated.
            hhhd_Mark.SetActive(TrumpMarkMode.Instance.isMarkFree && !IsOtherPet);

            // 装备红点标记
            hhhd_Equip = FindChild("trumpOperation/function/equip/hhhd");

            //技能界面
            TrumpSkillView.Instance.gameObject = NGUITools.FindChild(gameObject, "skill");
            // Each child singleton is bound to a node inside this panel and starts hidden.
            // OpenChild or the child's own flow shows it later.
            TrumpSkillView.Instance.gameObject.SetActive(false);

            //转生界面
            TrumpRebirthView.Instance.gameObject = NGUITools.FindChild(gameObject, "trans");
            TrumpRebirthView.Instance.gameObject.SetActive(false);

            //进化界面
            TrumpEvloveUpView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpEvloveUp");
            // Puts the evolve panel on the layer named TopUI, the same layer given to the tips
            // root below.
            NGUITools.SetLayer(TrumpEvloveUpView.Instance.gameObject, LayerMask.NameToLayer("TopUI"));
            TrumpEvloveUpView.Instance.gameObject.SetActive(false);

            //tips
            TrumpSkillTips.Instance.init(NGUITools.FindChild(gameObject, "tips/skillTips"));
            // The tips root itself stays active, while each tip, such as the property tip, starts
            // hidden and is shown on demand.
            NGUITools.FindChild(gameObject, "tips").SetActive(true);
            NGUITools.SetLayer(FindChild("tips"), LayerMask.NameToLayer("TopUI"));
            propertyTipsGo = FindChild("tips/property");
            propertyTipsGo.SetActive(false);

            //基础
            TrumpInfoView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation/trumpinfo");
            TrumpInfoView.Instance.gameObject.SetActive(false);

            //附魔
            TrumpMarkView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation/Mark");
            TrumpMarkView.Instance.gameObject.SetActive(false);

            //装备
            TrumpEquipView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation/equip");
            TrumpEquipView.Instance.gameObject.SetActive(false);

            //御魂
            TrumpAssistView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation/yuhun");
            TrumpAssistView.Instance.gameObject.SetActive(false);

            //幻化
            TrumpMuHuaView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation/mohua");
            TrumpMuHuaView.Instance.gameObject.SetActive(false);

            //培养
            TrumpPeiYangView.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation/peiyang");
            TrumpPeiYangView.Instance.gameObject.SetActive(false);

            // Marks the info toggle as the one checked at start, so the first tab to turn on is
            // info.
            tog_info.startsActive = true;
        }

        /// <summary>
        /// Shared by all six toggles, with UIToggle.current naming the sender. "Off" events are
        /// ignored, so a tab switch acts only on the toggle that turned on.
        /// </summary>
        private void OnStateChange(bool state)
        {
            if (state == true)
            {
                if (UIToggle.current != curTog)
                {
                    curTog = UIToggle.current;
                    OpenChild();
                }
            }
        }

        private void OpenChild()
        {
            // Toggle changes that arrive before the view is open are ignored. HandleAfterOpenView
            // calls OpenChild once the view is open, so the selected tab still gets shown.
            if (!IsOpened)
                return;

            currentTrumpVo = getTrumpVo(trumpId);

            // A tab appears only when a trump resolved and its function id is open. Mohua also
            // needs the list to be in ShenShou mode, and info has no condition.
            tog_mark.SetActive(currentTrumpVo != null && GameConfig.isFuncOpen(100));
            tog_equip.SetActive(currentTrumpVo != null && GameConfig.isFuncOpen(217));
            tog_assist.SetActive(currentTrumpVo != null && GameConfig.isFuncOpen(242));
            tog_mohua.SetActive(currentTrumpVo != null && GameConfig.isFuncOpen(286)
                && TrumpListView.Instance.petShowType == TrumpListView.PetShowType.ShenShou);
            tog_peiyang.SetActive(currentTrumpVo != null && GameConfig.isFuncOpen(287));

            // When equip is hidden but mark is shown, mark takes the equip slot so no gap is left
            // in the tab row.
            if (!tog_equip.gameObject.activeSelf && tog_mark.gameObject.activeSelf)
            {
                tog_mark.transform.localPosition = tog_equip.transform.localPosition;
            }

            updateSwitchButtons();

            // Each branch sets the title and opens its child, then closes the other children only
            // if the child reports open. Otherwise it selects info, which raises OnStateChange and
            // re-enters OpenChild on the info branch. Example: the mark tab is picked but
            // TrumpMarkView stays closed, so tog_info turns on and TrumpInfoView opens.
            if (curTog == tog_mark)
            {
                lab_title.text = LanguageManager.GetWord("TrumpOperationView_300");
                TrumpMarkView.Instance.OpenView(currentTrumpVo);
                if (TrumpMarkView.Instance.IsOpened)
                {
                    TrumpInfoView.Instance.CloseView();
                    TrumpEquipView.Instance.CloseView();
                    TrumpAssistView.Instance.CloseView();
                    TrumpMuHuaView.Instance.CloseView();
                    TrumpPeiYangView.Instance.CloseView();
                }
                else
                {
                    tog_info.value = true;
                }
            }
            else if (curTog == tog_info)
            {
                lab_title.text = LanguageManager.GetWord("TrumpOperationView_400");
                // Info, mohua and peiyang children take the id, while mark, equip and assist take
                // the resolved TrumpVo.
                TrumpInfoView.Instance.OpenView(trumpId);
                TrumpMarkView.Instance.CloseView();
                TrumpEquipView.Instance.CloseView();
                TrumpAssistView.Instance.CloseView();
                TrumpMuHuaView.Instance.CloseView();
                TrumpPeiYangView.Instance.CloseView();
            }
            else if (curTog == tog_equip)
            {
                lab_title.text = LanguageManager.GetWord("TrumpOperationView_500");
                TrumpEquipView.Instance.OpenView(currentTrumpVo);
                if (TrumpEquipView.Instance.IsOpened)
                {
                    TrumpInfoView.Instance.CloseView();
                    TrumpMarkView.Instance.CloseView();
                    TrumpAssistView.Instance.CloseView();
                    TrumpMuHuaView.Instance.CloseView();
                    TrumpPeiYangView.Instance.CloseView();
                }
                else
                {
                    tog_info.value = true;
                }
            }
            else if (curTog == tog_assist)
            {
                lab_title.text = LanguageManager.GetWord("TrumpOperationView_600");
                TrumpAssistView.Instance.OpenView(currentTrumpVo);
                if (TrumpAssistView.Instance.IsOpened)
                {
                    TrumpInfoView.Instance.CloseView();
                    TrumpMarkView.Instance.CloseView();
                    TrumpEquipView.Instance.CloseView();
                    TrumpMuHuaView.Instance.CloseView();
                    TrumpPeiYangView.Instance.CloseView();
                }
                else
                {
                    tog_info.value = true;
                }
            }
            else if (curTog == tog_mohua)
            {
                lab_title.text = LanguageManager.GetWord("TrumpOperationView_100");
                TrumpMuHuaView.Instance.OpenView(trumpId);
                if (TrumpMuHuaView.Instance.IsOpened)
                {
                    TrumpInfoView.Instance.CloseView();
                    TrumpMarkView.Instance.CloseView();
                    TrumpEquipView.Instance.CloseView();
                    TrumpAssistView.Instance.CloseView();
                    TrumpPeiYangView.Instance.CloseView();
                }
                else
                {
                    tog_info.value = true;
                }
            }
            else if (curTog == tog_peiyang)
            {
                lab_title.text = "培养";
                TrumpPeiYangView.Instance.OpenView(trumpId);
                if (TrumpPeiYangView.Instance.IsOpened)
                {
                    TrumpInfoView.Instance.CloseView();
                    TrumpMarkView.Instance.CloseView();
                    TrumpEquipView.Instance.CloseView();
                    TrumpAssistView.Instance.CloseView();
                    TrumpMuHuaView.Instance.CloseView();
                }
                else
                {
                    tog_info.value = true;
                }
            }
        }

        /// <summary>
        /// Recomputes the equip dot for the current id, then shows whichever tab curTog holds.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            hhhd_Equip.SetActive(!IsOtherPet && TrumpEquipMode.Instance.CheckEquipTips(TrumpMode.Instance.GetTrumpByTrumpId(trumpId)));
            OpenChild();
        }

        /// <summary>
        /// Prev and next call this with only the new id, so isShowSwitchButtons falls back to true
        /// and curTog keeps the current tab for the next trump.
        /// </summary>
        public void OpenView(uint _trumpId, bool isShowSwitchButtons = true)
        {
            trumpId = _trumpId;
            this.isShowSwitchButtons = isShowSwitchButtons;
            IsOtherPet = false;
            base.OpenView();
        }

        /// <summary>
        /// Shows a TrumpVo that comes from outside TrumpMode. getTrumpVo then returns this object
        /// for any id, and the switch buttons and red dots are turned off.
        /// </summary>
        public void ShowOtherPet(TrumpVo trumpVo)
        {
            ShowPetVo = trumpVo;
            trumpId = trumpVo.trumpId;
            isShowSwitchButtons = false;
            IsOtherPet = true;
            base.OpenView();
        }

        // 注册指定事件处理器
        public override void RegisterUpdateHandler()
        {
            // The same DataUpdated handler listens to four modes, and DataUpdated tells them apart
            // by sender. CancelUpdateHandler must remove exactly these subscriptions.
            TrumpMode.Instance.dataUpdated += DataUpdated;
            GoodsMode.Instance.dataUpdated += DataUpdated;
            TrumpMarkMode.Instance.dataUpdated += DataUpdated;
            TrumpEquipMode.Instance.dataUpdated += DataUpdated;
            TrumpMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        // 取消指定事件处理器
        public override void CancelUpdateHandler()
        {
            TrumpMode.Instance.dataUpdated -= DataUpdated;
            GoodsMode.Instance.dataUpdated -= DataUpdated;
            TrumpMarkMode.Instance.dataUpdated -= DataUpdated;
            TrumpEquipMode.Instance.dataUpdated -= DataUpdated;
            TrumpMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        /// <summary>
        /// Once the panel is destroyed, the child singletons still hold nodes from it, so each is
        /// cleared here.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();

            TrumpSkillTips.Instance.clear();
            TrumpSkillView.Instance.Clear();
            TrumpEvloveUpView.Instance.Clear();
            TrumpInfoView.Instance.Clear();
            TrumpMarkView.Instance.Clear();
            TrumpEquipView.Instance.Clear();
            TrumpAssistView.Instance.Clear();
            TrumpMuHuaView.Instance.Clear();
        }

        /// <summary>
        /// Closes the tips and the child views, and restores the switch-button default for the next
        /// open.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            TrumpSkillTips.Instance.clear();
            TrumpSkillView.Instance.CloseView();
            TrumpEvloveUpView.Instance.CloseView();
            isShowSwitchButtons = true;
            TrumpInfoView.Instance.CloseView();
            TrumpMarkView.Instance.CloseView();
            TrumpEquipView.Instance.CloseView();
            TrumpAssistView.Instance.CloseView();
            TrumpMuHuaView.Instance.CloseView();
        }

        private void updateSwitchButtons()
        {
            // Both buttons need more than one id in the list and switching allowed. Example: a
            // list of one trump hides them even with isShowSwitchButtons true.
            btn_prev.SetActive(TrumpListView.Instance.ShowTrumpIdList.Count > 1 && isShowSwitchButtons);
            btn_next.SetActive(TrumpListView.Instance.ShowTrumpIdList.Count > 1 && isShowSwitchButtons);
        }

        /// <summary>
        /// Parameterised TrumpMode updates go to the assist view whichever tab is showing.
        /// </summary>
        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (sender == TrumpMode.Instance)
            {
                TrumpAssistView.Instance.DataUpdatedWithParam(sender, code, param);
            }
        }

        /// <summary>
        /// Each sender is compared with its mode singleton, and only the listed codes cause any
        /// refresh.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == TrumpMode.Instance)
            {
                if (code == 3)
                {
                    // On TrumpMode code 3 the equip dot is recomputed and the switch buttons are
                    // checked again, since the list count may have changed.
                    hhhd_Equip.SetActive(!IsOtherPet && TrumpEquipMode.Instance.CheckEquipTips(TrumpMode.Instance.GetTrumpByTrumpId(trumpId)));
                    updateSwitchButtons();
                }
            }
            else if (sender == GoodsMode.Instance)
            {
                if (code == GoodsMode.Instance.UPDATE_PET_GOODS)
                {
                    updateSwitchButtons();
                }
            }
            else if (sender == TrumpMarkMode.Instance)
            {
                if (code == TrumpMarkMode.Instance.UPDATE_RED)
                {
                    hhhd_Mark.SetActive(TrumpMarkMode.Instance.isMarkFree && !IsOtherPet);
                }
            }
            else if (sender == TrumpEquipMode.Instance)
            {
                if (code == 11)
                {
                    hhhd_Equip.SetActive(!IsOtherPet && TrumpEquipMode.Instance.CheckEquipTips(TrumpMode.Instance.GetTrumpByTrumpId(trumpId)));
                    return;
                }
            }
        }

        private void OnCloseClick(GameObject obj)
        {
            // Selecting info before closing runs OpenChild on the info branch and leaves curTog on
            // info, so the next open starts on that tab.
            tog_info.value = true;
            CloseView();
        }

        private void onBtnPrevClick(GameObject go)
        {
            // IndexOf gives -1 when the id is not in the list. Prev then reaches -2 and wraps to
            // the last entry, and next reaches 0.
            int curIndex = TrumpListView.Instance.ShowTrumpIdList.IndexOf(trumpId);
            // On the assist tab the step skips trumps that are themselves assists, because
            // findNotAssistTrumpFromIndex looks for the nearest non-assist entry.
            if (curTog == tog_assist)
            {
                curIndex = findNotAssistTrumpFromIndex(curIndex, -1);
            }
            else
            {
                --curIndex;
            }
            // Wraps backward. Example: four ids, current index 0, prev gives -1 and becomes 3.
            if (curIndex < 0) curIndex = TrumpListView.Instance.ShowTrumpIdList.Count - 1;

            OpenView(TrumpListView.Instance.ShowTrumpIdList[curIndex]);
        }

        private void onBtnNextClick(GameObject go)
        {
            int curIndex = TrumpListView.Instance.ShowTrumpIdList.IndexOf(trumpId);
            if (curTog == tog_assist)
            {
                curIndex = findNotAssistTrumpFromIndex(curIndex, 1);
            }
            else
            {
                ++curIndex;
            }
            // Wraps forward. Example: four ids, current index 3, next gives 4 and becomes 0.
            if (curIndex >= TrumpListView.Instance.ShowTrumpIdList.Count) curIndex = 0;

            OpenView(TrumpListView.Instance.ShowTrumpIdList[curIndex]);
        }

        /// <summary>
        /// Scans the id list circularly from index in the direction of step's sign, skipping
        /// entries whose isAssist is true, and returns index itself when every other entry is an
        /// assist. Example: ids [A,B,C,D], index 1, step 1, C an assist: C is skipped and 3 is
        /// returned. Stepping back from 1 checks 0, then 3 and 2.
        /// </summary>
        private int findNotAssistTrumpFromIndex(int index, int step)
        {
            List<uint> trumpIds = TrumpListView.Instance.ShowTrumpIdList;
            int trumpNum = trumpIds.Count;
            TrumpVo trumpVo;
            if (step > 0)
            {
                for (int i = index + 1; i < trumpNum; ++i)
                {
                    trumpVo = getTrumpVo(trumpIds[i]);
                    if (!trumpVo.isAssist())
                        return i;
                }
                for (int i = 0; i < index; ++i)
                {
                    trumpVo = getTrumpVo(trumpIds[i]);
                    if (!trumpVo.isAssist())
                        return i;
                }
            }
            else
            {
                for (int i = index - 1; i >= 0; --i)
                {
                    trumpVo = getTrumpVo(trumpIds[i]);
                    if (!trumpVo.isAssist())
                        return i;
                }
                for (int i = trumpNum - 1; i > index; --i)
                {
                    trumpVo = getTrumpVo(trumpIds[i]);
                    if (!trumpVo.isAssist())
                        return i;
                }
            }

            return index;
        }

        /// <summary>
        /// Moves curIndex by value through TrumpMode.AllTrumps, wrapping at both ends. When isPet
        /// is true it returns that neighbour. Example: five trumps, index 4, value 1 gives 5, which
        /// becomes 0.
        /// </summary>
        private TrumpVo getNearTrumpOrPet(int curIndex, int value, bool isPet)
        {
            curIndex += value;

            if (curIndex >= TrumpMode.Instance.AllTrumps.Count)
            {
                curIndex = 0;
            }
            if (curIndex < 0)
            {
                curIndex = TrumpMode.Instance.AllTrumps.Count - 1;
            }
            TrumpVo vo = TrumpMode.Instance.AllTrumps[curIndex];
            if (isPet)
            {
                return vo;
            }
            else
            {
                return getNearTrumpOrPet(curIndex, value, isPet);
            }
        }

        /// <summary>
        /// In other-pet mode the id is ignored. Otherwise the lookup goes to TrumpMode, and
        /// OpenChild treats a null result as no trump and leaves only info visible.
        /// </summary>
        public TrumpVo getTrumpVo(uint trumpId)
        {
            if (IsOtherPet)
            {
                return ShowPetVo;
            }
            return TrumpMode.Instance.GetTrumpByTrumpId(trumpId);
        }
    }
}
