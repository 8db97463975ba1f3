/*
 * Team dungeon selection screen with group tabs on the left and the chosen group's dungeons on the
 * right, both built from TeamCopyMode.dungeonDic, whose keys run from 1 to the group count.
 * Opening the view requests data from TeamCopyMode, and its dataUpdated event then drives the
 * screen. Code 1 rebuilds the tabs and the list, codes 2 and 3 open and close the matching dialog,
 * code 9 refreshes the tip text, and codes 10 and 11 refresh the like count. Picking a tab fills
 * the list and auto-selects an item. The match buttons act on the selected item and ask for
 * confirmation when its required fight points exceed the player's.
 */
using Com.Game.Module.Guild;
using Com.Game.Module.Waiting;
using com.game.Public;
using com.game.Public.Rules;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.fight;
using com.game.utils;
namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyView : BaseView<TeamCopyView>
    {
        private UILabel labTime;

        private UILabel labTip;

        private UILabel zanNum;

        public Button btnSingleMatch;

        private Button btnMultiMatch;

        private Button btnClose;

        /// <summary>
        /// Pooled dungeon items in the scroll view. itemList may also hold hidden surplus items
        /// left over from a larger group.
        /// </summary>
        private ItemAsynCreater _itemList;

        private UIScrollView copyListScrollView;

        /// <summary>
        /// Pooled group tabs; the tab at index i-1 stands for group i and is named i.
        /// </summary>
        private ItemAsynCreater tabList;

        private GameObject matching;

        private UILabel matchTime;

        /// <summary>
        /// The selected dungeon item. Only an item whose IsOpen was true is stored here, and both
        /// match buttons do nothing while it is null.
        /// </summary>
        public TeamCopyItem selectCopyItem = null;
        private UIArrowScrollMove ScrollArrow = null;

        public TeamCopyView()
        {
        }

        public override string url
        {
            get
            {
                return "UI/TeamCopy/TeamCopyView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This value is also passed to RulesView by the rule button in Init.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 62;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Skips reopening when this view and the match view are both already open; otherwise it
        /// opens normally.
        /// </summary>
        public override void OpenView()
        {
            if (Module.TeamCopy.TeamCopyMatchView.Instance.IsOpened && Module.TeamCopy.TeamCopyView.Instance.IsOpened)
            {
                return;
            }
            base.OpenView();
        }

        /// <summary>
        /// The dungeon grid's reposition callback resets the scroll view's position each time the
        /// list is rebuilt. The arrow helper is tied to the same scroll view and pool. zanNum stays
        /// hidden until showZanNum gets a positive count.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("rule").onPress = (GameObject go, bool state) =>
            {
                RulesView.instance.ShowWindow(panelID, null);
            };
            btnClose = FindInChild<Button>("btn_close");
            btnSingleMatch = FindInChild<Button>("btn_SingleMatch");
            btnSingleMatch.label.text = LanguageManager.GetWord("TeamCopyView_800");
            btnMultiMatch = FindInChild<Button>("btn_MultiMatch");
            btnClose.onClick = CloseOnClick;
            FindInChild<Button>("btn_teamList").onClick = (GameObject o) => { Module.TeamCopy.TeamCopyListView.Instance.OpenView(); };
            btnSingleMatch.onClick = SingleMatchOnClick;
            btnMultiMatch.onClick = MultiMatchOnClick;
            labTime = FindInChild<UILabel>("num");
            labTip = FindInChild<UILabel>("tip");
            NGUITools.SetActive(labTip, true);
            this.tabList = NGUITools.AddMissingComponent<ItemAsynCreater>(this.FindChild("left/panel/grid"));
            this.tabList.itemTemplete = NGUITools.FindChild(this.tabList.gameObject, "item");
            this._itemList = NGUITools.AddMissingComponent<ItemAsynCreater>(this.FindChild("scrollView/grid"));
            this._itemList.itemTemplete = FindChild("scrollView/grid/item");
            this.copyListScrollView = FindInChild<UIScrollView>("scrollView");
            this._itemList.grid.onReposition = copyListScrollView.ResetPosition;
            ScrollArrow = NGUITools.AddMissingComponent<UIArrowScrollMove>(this.FindChild("arrow")).Init(this.copyListScrollView.gameObject, this._itemList);
            zanNum = FindInChild<UILabel>("zan");
            NGUITools.SetActive(this.zanNum, false);
        }

        /// <summary>
        /// Does nothing when no item is selected. When the dungeon's NeedFight is above the
        /// player's FightPoint, an OK/Cancel alert is shown with ConfirmSingleMatch as the OK
        /// action; otherwise the match starts at once.
        /// </summary>
        private void SingleMatchOnClick(GameObject go)
        {
            if (selectCopyItem != null)
            {
                if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_100"), "OK_CANCEL", ConfirmSingleMatch, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    ConfirmSingleMatch();
                }
            }
        }

        /// <summary>
        /// The selection is checked again because this can run later from the alert. By then a data
        /// update may have cleared the selection through AutoSelectItem.
        /// </summary>
        private void ConfirmSingleMatch()
        {
            if (this.selectCopyItem == null)
            {
                return;
            }
            // Sends the match request for the selected dungeon id, then opens the waiting view
            // tied to the pressed button.
            Module.TeamCopy.TeamCopyMode.Instance.Match(1, (uint)selectCopyItem.TeamCopyVo.id);
            Module.Waiting.WaitingView.Instance.DelayOpenView(btnSingleMatch);
        }

        /// <summary>
        /// Same flow as SingleMatchOnClick, with its own alert text and ConfirmMultiMatch as the OK
        /// action.
        /// </summary>
        private void MultiMatchOnClick(GameObject go)
        {
            if (selectCopyItem != null)
            {
                if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_200"), "OK_CANCEL", ConfirmMultiMatch, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                }
                else
                {
                    ConfirmMultiMatch();
                }
            }
        }

        /// <summary>
        /// Guild member info is checked and invite rights are requested for the dungeon before the
        /// team is created. The waiting view then opens on the multi-match button.
        /// </summary>
        private void ConfirmMultiMatch()
        {
            if (this.selectCopyItem == null)
            {
                return;
            }
            Module.Guild.GuildMode.Instance.CheckMemberInfos();
            Module.TeamCopy.TeamCopyMode.Instance.RequestCanInvite((uint)selectCopyItem.TeamCopyVo.id);
            Module.TeamCopy.TeamCopyMode.Instance.CreateTeam((uint)selectCopyItem.TeamCopyVo.id);
            Module.Waiting.WaitingView.Instance.DelayOpenView(btnMultiMatch);
        }

        private void TrumpChoiceCallBack()
        {
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Returns early when there are no groups, which leaves the old tabs untouched. Pooled tabs
        /// beyond the group count are hidden. A group that is missing from the dictionary or has no
        /// dungeons gets no tab update.
        /// </summary>
        private void ResetTab()
        {
            int groupCount = Module.TeamCopy.TeamCopyMode.Instance.dungeonDic.Count;
            if (groupCount <= 0)
            {
                return;
            }
            for (int i = groupCount; i < this.tabList.itemList.Count; i++)
            {
                this.tabList.itemList[i].SetActive(false);
            }
            for (int i = 1; i <= groupCount; i++)
            {
                List<PCustomDataType.PTeamDungeon> groupDungeons;
                if (Module.TeamCopy.TeamCopyMode.Instance.dungeonDic.TryGetValue(i, out groupDungeons))
                {
                    if (groupDungeons.Count > 0)
                    {
                        // The tab's name carries the group number for OnTabChange to parse. Its
                        // label and level both come from the group's first dungeon, whose id is
                        // looked up in the dungeon table and in the map table.
                        UIToggle tabItem = this.tabList.GetPoolItem<UIToggle>(i - 1);
                        tabItem.name = i.ToString();
                        PCustomDataType.PTeamDungeon firstData = groupDungeons[0];
                        SysTeamDungeonVo vo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(firstData.id);
                        SysMapVo sysMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(firstData.id);
                        NGUITools.FindInChild<UILabel>(tabItem.gameObject, "label").text = (vo.group_name);
                        tabItem.onStateChange = this.OnTabChange;
                        // When no group is chosen yet (-1), the default becomes the group just
                        // before the first one above the player's level, but never below the first
                        // group. If the player can enter every group, the last one is used.
                        // Example: level 30 and groups needing 10, 20, 40 gives group 2.
                        if (MeVo.instance.Level < sysMapVo.lvl || i == groupCount)
                        {
                            if (Module.TeamCopy.TeamCopyMode.Instance.group == -1)
                            {
                                if (i == groupCount && MeVo.instance.Level >= sysMapVo.lvl)
                                {
                                    Module.TeamCopy.TeamCopyMode.Instance.group = i;
                                }
                                else
                                {
                                    Module.TeamCopy.TeamCopyMode.Instance.group = Mathf.Max(i - 1, 1);
                                }
                            }
                        }
                    }
                }
            }
            this.tabList.Reposition();
        }

        /// <summary>
        /// Reacts only when a toggle turns on. UIToggle.current is the toggle that fired, and its
        /// name is the group number set in ResetTab.
        /// </summary>
        private void OnTabChange(bool state)
        {
            if (state)
            {
                this.ChangeGroup(int.Parse(UIToggle.current.name));
            }
        }

        /// <summary>
        /// Stores the group in TeamCopyMode before the lookup, so the group changes even when it
        /// has no dungeons and the list is left as it was. Otherwise, surplus pooled items are
        /// hidden, one item is filled for each dungeon in order, the time label shows remaining
        /// over maximum, and an item is auto-selected.
        /// </summary>
        private void ChangeGroup(int group)
        {
            Module.TeamCopy.TeamCopyMode.Instance.group = group;
            List<PCustomDataType.PTeamDungeon> groupDungeons;
            Module.TeamCopy.TeamCopyMode.Instance.dungeonDic.TryGetValue(Module.TeamCopy.TeamCopyMode.Instance.group, out groupDungeons);
            if (groupDungeons == null || groupDungeons.Count == 0)
            {
                return;
            }
            int dungeonCount = groupDungeons.Count;
            for (int i = dungeonCount; i < this._itemList.itemList.Count; i++)
            {
                this._itemList.itemList[i].SetActive(false);
            }
            for (int i = 0; i < dungeonCount; i++)
            {
                TeamCopyItem poolItem = this._itemList.GetPoolItem<TeamCopyItem>(i);
                poolItem.Set(groupDungeons[i]);
            }
            this._itemList.Reposition();
			ScrollArrow.UpdateArrow();
            // "[-]" is NGUI's tag that ends the current color.
            labTime.text = LanguageManager.GetWord("TeamCopyView_500") + Module.TeamCopy.TeamCopyMode.Instance.remainTime + "/" + Module.TeamCopy.TeamCopyMode.Instance.maxTime + "[-]";
            AutoSelectItem();
        }

        /// <summary>
        /// Rebuilds the tabs first so that a default group is set, then turns on that group's tab.
        /// This relies on group being a 1-based number within the tab count. ChangeGroup is also
        /// called directly, so the list is filled for that group whatever the toggle's callback
        /// does.
        /// </summary>
        private void UpdateItemList()
        {
            ResetTab();
            if (this.tabList.itemList.Count > 0)
            {
                this.tabList.itemList[Module.TeamCopy.TeamCopyMode.Instance.group - 1].GetComponent<UIToggle>().value = true;
            }
            ChangeGroup(Module.TeamCopy.TeamCopyMode.Instance.group);
        }

        /// <summary>
        /// Clears the old selection's highlight first. Picking a closed item leaves nothing
        /// selected, so clicking one cancels the previous choice.
        /// </summary>
        private void ChangeSelectItem(TeamCopyItem item)
        {
            if (selectCopyItem != null)
            {
                selectCopyItem.Selected(false);
                selectCopyItem = null;
            }
            if (item.IsOpen)
            {
                selectCopyItem = item;
                selectCopyItem.Selected(true);
            }
        }

        /// <summary>
        /// Clears the selection first, so an item from the previously shown group never stays
        /// selected. It tries to select again only if at least one pooled item is open.
        /// </summary>
        private void AutoSelectItem()
        {
            if (selectCopyItem != null)
            {
                selectCopyItem.Selected(false);
                selectCopyItem = null;
            }
            if (this._itemList.itemList.Count > 0)
            {
                for (int i = 0; i < this._itemList.itemList.Count; i++)
                {
                    TeamCopyItem itemScript = this._itemList.itemList[i].GetComponent<TeamCopyItem>();
                    if (itemScript.IsOpen)
                    {
                        TeamCopyItem item = this._itemList.itemList[0].GetComponent<TeamCopyItem>();
                        this.ChangeSelectItem(item);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for items to report a click; the same IsOpen rule applies.
        /// </summary>
        public void ClickSelectItem(TeamCopyItem item)
        {
            this.ChangeSelectItem(item);
        }

        /// <summary>
        /// Each call must be matched by CancelUpdateHandler; otherwise UpdateTeamCopyView runs once
        /// for every extra subscription.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Module.TeamCopy.TeamCopyMode.Instance.dataUpdated += UpdateTeamCopyView;
        }

        public override void CancelUpdateHandler()
        {
            Module.TeamCopy.TeamCopyMode.Instance.dataUpdated -= UpdateTeamCopyView;
        }

        /// <summary>
        /// Codes not listed here are ignored.
        /// </summary>
        private void UpdateTeamCopyView(object sender, int code)
        {
            switch (code)
            {
                case 2:
                    // The matching dialog's cancel action cancels the match in TeamCopyMode and
                    // closes the dialog. Its text is set just after it opens.
                    global::MatchingView.Instance.OpenView(() =>
                    {
                        Module.TeamCopy.TeamCopyMode.Instance.CancelMatch();
                        global::MatchingView.Instance.CloseView();
                    });
                    global::MatchingView.Instance.content = LanguageManager.GetWord("TeamCopyView_700");
                    break;

                case 3:
                    global::MatchingView.Instance.CloseView();
                    break;

                case 1:
                    UpdateItemList();
                    break;

                case 9:
                    UpdateTip();
                    break;

                case 10:
                    showZanNum();
                    break;

                case 11:
                    showZanNum();
                    break;
            }
        }

        /// <summary>
        /// Refreshes the tip text, then requests the team dungeon data. When that data arrives
        /// through dataUpdated, it fills the tabs and the list. The match view is opened again if
        /// it was already open.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateTip();
            Module.TeamCopy.TeamCopyMode.Instance.GetTeamCopyInfo();
            Module.TeamCopy.TeamCopyMode.Instance.Request49_16();
            if (Module.TeamCopy.TeamCopyMatchView.Instance.IsOpened)
            {
                Module.TeamCopy.TeamCopyMatchView.Instance.OpenView();
            }
        }

        /// <summary>
        /// Picks one of two tip texts depending on whether TeamCopyMode reports double time.
        /// </summary>
        private void UpdateTip()
        {
            if (Module.TeamCopy.TeamCopyMode.Instance.IsDoubleTime)
            {
                this.labTip.text = DifferentManager.instance.GetTeamCopyDoubleText();
            }
            else
            {
                labTip.text = DifferentManager.instance.GetTeamCopyDoubleText2();
            }
        }

        /// <summary>
        /// A zero count changes nothing, so the label stays hidden or keeps its last text. A
        /// positive count is shown inside an NGUI color tag, followed by the language text.
        /// </summary>
        private void showZanNum()
        {
            uint likeCount = Module.TeamCopy.TeamCopyMode.Instance.zanNum;
            if (likeCount > 0)
            {
                NGUITools.SetActive(this.zanNum, true);
                this.zanNum.text = string.Format("[FED600]{0}[-]", likeCount.ToString()) + LanguageManager.GetWord("TeamCopyView_600");
            }
        }
    }
}
