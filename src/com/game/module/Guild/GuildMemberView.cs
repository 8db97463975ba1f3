/*
 * Drives a three-tab guild panel with a member list, join applications and a guild log. The menu
 * buttons choose which tab object is active, and each tab is rebuilt from data cached in
 * GuildMode. Button handlers send requests through GuildMode and often open WaitingView. Replies
 * come back through the dataUpdated event, whose three handlers redraw only their own tab, mostly
 * only while that tab is visible. Every list reuses a pool that starts with the prefab's template
 * row, grows by cloning it, and hides surplus rows. RegisterUpdateHandler and CancelUpdateHandler
 * add and remove the same three handlers.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.consts;
using com.game.vo;
using PCustomDataType;
using com.game.utils;
using System;
using Proto;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.Guild;
using com.game.manager;
using Com.Game.Module.Waiting;
using UnityEngine;

namespace Com.Game.Module.Guild {
	//新版 公会成员
	public class GuildMemberView : BaseView<GuildMemberView> {
		/// <summary>
		/// Menu buttons; MenuOnClick works out which one was clicked by comparing the sender with
		/// each button's gameObject.
		/// </summary>
		private Button  btnMember;
		private Button  btnApply;
		private Button  btnLog;
		
		/// <summary>
		/// Tab roots. MenuOnClick leaves at most one of them active, and the update handlers check
		/// activeSelf to skip redraws of hidden tabs.
		/// </summary>
		private GameObject  memberObj;
		private GameObject  applyObj;
		private GameObject  logObj;
		
		//--------------菜单一：成员列表---------------//
		private UIGrid  memberGrid;
		private UIScrollView  memberScrollView;
		/// <summary>
		/// Row pool. Index 0 wraps the template row found in Init, and UpdateMemberInfo only
		/// appends clones, never removes them.
		/// </summary>
		private List<GuildMemberItem> memberItemList;
		private GameObject  memberItemObj;
		
		/// <summary>
		/// The "load more" entry is the grid child named "z". It is shown only while data.page &lt;
		/// data.sum.
		/// </summary>
		private GameObject  memberAddMore;
		
		private Button btnMemberManage;
		private Button btnGuildList;
		private Button btnQuitGuild;
		/// <summary>
		/// Its label text doubles as the batch-mode state that BatchDelOnClick reads.
		/// </summary>
		private Button btnBatchDel;
		//--------------菜单二：申请列表---------------//
		private UIGrid applyGrid;
		private UIScrollView applyScrollView;
		private List<GuildApplyItem> applyItemList;
		private GameObject applyItemObj;
		
		private UIToggle togAutoAccept;
		private UILabel labAcceptTip;
		
		private Button btnRefreshApply;
		private Button btnClearApply;
		//--------------菜单三：日志列表---------------//
		private UIGrid logGrid;
		private UIScrollView logScrollView;
		private List<GameObject> logItemList;
		private GameObject logItemObj;
		
		private Button  btnRefreshLog;
		private GameObject  logAddMore;
		
		private GameObject  applyNoneObj;
		private GameObject  logNoneObj;

		/// <summary>
		/// Badge on the apply tab button; Update toggles it from GuildMode.ShowApplyTips.
		/// </summary>
		private UISprite hhhd_GuildApply;
		
		public override ViewLayer layerType {
			get {
				return ViewLayer.NoneLayer;
			}
		}
		
		/// <summary>
		/// For each list, the grid child named "item" becomes the clone template and the first pool
		/// entry, hidden until a data update fills it.
		/// </summary>
		protected override void Init() {
			btnMember = FindInChild <Button>("memu/btn_member");
			btnApply = FindInChild <Button>("memu/btn_apply");
			btnLog = FindInChild <Button>("memu/btn_log");
			
			memberObj = FindChild("memberlist");
			applyObj = FindChild("applylist");
			logObj = FindChild("loglist");
			
			btnMember.onClick = MenuOnClick;
			btnApply.onClick = MenuOnClick;
			btnLog.onClick = MenuOnClick;
			
			hhhd_GuildApply = FindInChild<UISprite>("memu/btn_apply/hhhd");
			NGUITools.SetActive(hhhd_GuildApply, false);
			
			applyNoneObj = FindChild("applylist/none");
			applyNoneObj.SetActive(false);
			logNoneObj = FindChild("loglist/none");
			logNoneObj.SetActive(false);
			
			memberGrid = FindInChild<UIGrid>("memberlist/ScrolView/grid");
			memberScrollView = FindInChild<UIScrollView>("memberlist/ScrolView");
			
			memberItemList = new List<GuildMemberItem>();
			memberItemObj = memberGrid.transform.Find("item").gameObject;
			
			// The template row is wrapped and pooled instead of left idle, so a list of N entries
			// needs only N - 1 clones.
			GuildMemberItem memberItem = new GuildMemberItem();
			memberItem.Init(memberItemObj);
			memberItemList.Add(memberItem);
			memberItemObj.SetActive(false);

			memberAddMore = FindChild("memberlist/ScrolView/grid/z");
			memberAddMore.GetComponent<UIWidgetContainer>().onClick = MemberAddMoreOnClick;
			
			btnMemberManage = FindInChild<Button>("memberlist/btn_manager");
			btnGuildList= FindInChild<Button>("memberlist/btn_guild_list");
			btnQuitGuild = FindInChild<Button>("memberlist/btn_quit");
			btnBatchDel = FindInChild<Button>("memberlist/btn_batch_del");
			
			btnMemberManage.onClick = MemberManageOnClick;
			btnGuildList.onClick = GuildListOnClick;
			btnQuitGuild.onClick = QuitGuildOnClick;
			btnBatchDel.onClick = BatchDelOnClick;
			
			//申请列表
			applyGrid = FindInChild<UIGrid>("applylist/ScrolView/grid");
			applyScrollView = FindInChild<UIScrollView>("applylist/ScrolView");
			// Only the apply grid resets its scroll view on every Reposition. The member and log
			// lists reset only when their one-shot flags are set.
			applyGrid.onReposition = applyScrollView.ResetPosition;
			applyItemList = new List<GuildApplyItem>();
			applyItemObj = applyGrid.transform.Find("item").gameObject;
			GuildApplyItem applyItem = new GuildApplyItem();
			applyItem.Init(applyItemObj);
			applyItemList.Add(applyItem);
			applyItemObj.SetActive(false);
			
			btnRefreshApply = FindInChild<Button>("applylist/btn_refresh");
			btnClearApply = FindInChild<Button>("applylist/btn_clear");
			
			togAutoAccept = FindInChild<UIToggle>("applylist/ckbAutoEnter");
			labAcceptTip = FindInChild<UILabel>("applylist/ckbAutoEnter/label");
			
			// The toggle is wired through onChange rather than onClick, so AutoAcceptOnClick runs
			// whenever the toggle value changes.
			togAutoAccept.onChange.Add(new EventDelegate(AutoAcceptOnClick));
			
			btnRefreshApply.onClick = RefreshApplyOnClick;
			btnClearApply.onClick = ClearApplyOnClick;
			
			//日志列表
			logGrid = FindInChild<UIGrid>("loglist/ScrolView/grid");
			logScrollView = FindInChild<UIScrollView>("loglist/ScrolView");
			
			logItemList = new List<GameObject>();
			logItemObj = logGrid.transform.Find("item").gameObject;
			// Log rows stay bare GameObjects that SetOneLogItem fills directly, with no item
			// wrapper class.
			logItemList.Add(logItemObj);
			logItemObj.SetActive(false);
			
			btnRefreshLog = FindInChild<Button>("loglist/btn_refresh");
			
			btnRefreshLog.onClick = RefreshLogOnClick;
			
			logAddMore = FindChild("loglist/ScrolView/grid/z");
			logAddMore.GetComponent<UIWidgetContainer>().onClick = LogAddMoreOnClick;
		}
		
		private void MemberAddMoreOnClick(GameObject go) {
			// The reply arrives as an UPDATE_GUILD_MEMBERS event and is drawn by
			// UpdateMemberHandle.
			GuildMode.Instance.GetGuildMembersInfo(MeVo.instance.guildId, false);
		}
		private void MemberManageOnClick(GameObject go) {
			GuildMemberManageView.Instance.OpenView();
		}
		private void QuitGuildOnClick(GameObject go) {
			// LeaveGuild runs only from the confirmation's OK callback.
			ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuildMemberView_100"), "OK_CANCEL",LeaveGuild, NGUIText.Alignment.Automatic);
		}
		private void BatchDelOnClick(GameObject go) {
			// The label text is the mode state. If it shows the GuildMemberView_200 word, batch
			// mode turns on and the label switches to the _300 word. Any other text turns batch
			// mode off and shows the _400 word.
			if (btnBatchDel.label.text == LanguageManager.GetWord("GuildMemberView_200")) {
				IsBatchMode = true;
				btnBatchDel.label.text = LanguageManager.GetWord("GuildMemberView_300");
			} else {
				IsBatchMode = false;
				btnBatchDel.label.text = LanguageManager.GetWord("GuildMemberView_400");
			}
			// IsBatchMode is public and is assigned before this loop, so every row's ShowDelTag
			// runs with the new mode already in place.
			for (int i = 0; i < memberItemList.Count; i++) {
				memberItemList[i].ShowDelTag();
			}
		}
		
		private void LeaveGuild() {
			GuildMode.Instance.LeaveGuild();
		}
		private void GuildListOnClick(GameObject go) {
			GuildJoinView.Instance.OpenView();
		}
		private void AutoAcceptOnClick() {
			// Both the guild item and its info are checked before other is written. The new flag
			// (1 on, 0 off) is stored locally, then sent with the unchanged lvlLimit.
			GuildBasicInfoMsg_31_6 guildItem = GuildMode.Instance.GetGuildItem(MeVo.instance.guildId);
			if (guildItem == null || guildItem.info == null) {
				return;
			}
			guildItem.other.autoAcceptStudent = (byte) (togAutoAccept.value ? 1 : 0);
			GuildMode.Instance.ModifySetting(guildItem.other.lvlLimit, guildItem.other.autoAcceptStudent);
		}
		private void RefreshApplyOnClick(GameObject go) {
			// Only members who pass CheckPermission can refresh. The stored time feeds the
			// 5-second cooldown that UpdateApplyInfo puts on this button.
			if (GuildMode.Instance.CheckPermission()) {
				WaitingView.Instance.OpenView();
				GuildMode.Instance.VerifyGuildList();
				GuildMode.Instance.LastApplyRefreshTime = Time.time;
			} else {
				MessageManager.Show(LanguageManager.GetWord("GuildMemberView_500"));
			}
		}
		private void ClearApplyOnClick(GameObject go) {
			if (GuildMode.Instance.CheckPermission()) {
				// Clearing follows the same pattern, with a 30-second cooldown applied in
				// UpdateApplyInfo.
				GuildMode.Instance.ClearVerifyList();
				WaitingView.Instance.OpenView();
				GuildMode.Instance.LastApplyClearTime = Time.time;
			} else {
				MessageManager.Show(LanguageManager.GetWord("GuildMemberView_600"));
			}
		}
		private void RefreshLogOnClick(GameObject go) {
			WaitingView.Instance.DelayOpenView(btnRefreshLog);
			// LogData is cleared before the request, unlike LogAddMoreOnClick, which keeps it.
			GuildMode.Instance.LogData = null;
			GuildMode.Instance.GetLogList();
		}
		private void LogAddMoreOnClick(GameObject go) {
			WaitingView.Instance.OpenView();
			GuildMode.Instance.GetLogList();
		}
		private void MenuOnClick(GameObject go) {
			// Comparing the sender with each menu button gives at most one true flag. A sender
			// matching none hides all three tabs and refreshes nothing.
			bool showMember = btnMember.gameObject == go;
			bool showApply = btnApply.gameObject == go;
			bool showLog = btnLog.gameObject == go;
			
			btnMember.SetHighLightState(showMember);
			btnApply.SetHighLightState(showApply);
			btnLog.SetHighLightState(showLog);

			memberObj.SetActive(showMember);
			applyObj.SetActive(showApply);
			logObj.SetActive(showLog);
			
			if (showMember) {
				UpdateMemberInfo();
			} else if (showApply) {
				UpdateApplyInfo();
				UpdateMyGuildVerifyList();
			} else if (showLog) {
				// Opening the log tab always discards cached LogData. UpdateMyGuildLogList then
				// finds null and requests the log, and the flag stays set until the returned data
				// is drawn and the scroll view is reset.
				resetLogScrollView = true;
				GuildMode.Instance.LogData = null;
				UpdateMyGuildLogList();
			}
		}
		private void UpgradeOnClick(GameObject go) {
			GuildUpgradeView.Instance.OpenView();
		}
		
		/// <summary>
		/// One-shot flags. Each is set when a list should scroll back to its start and cleared by
		/// the update that performs the reset.
		/// </summary>
		private bool resetMemberScrollView;
		private bool resetLogScrollView;
		
		protected override void HandleAfterOpenView() {
			// MenuOnClick already redraws the members, but the reset flag is set afterwards, so
			// ResetPosition happens in the second UpdateMemberInfo call below.
			MenuOnClick(btnMember.gameObject);
			resetMemberScrollView = true;
			IsBatchMode = false;
			// Batch delete is offered only to members who pass CheckPermission, and batch mode
			// starts off on every open.
			btnBatchDel.SetActive(GuildMode.Instance.CheckPermission());
			UpdateMemberInfo();
		}
		public bool IsBatchMode;
		private float nextShowTipsTime = 0f;
		public override void Update() {
			// Polls the badge at most once per second rather than every frame. When Time.time
			// passes the mark, the badge is updated and the mark moves one second ahead.
			if (Time.time > nextShowTipsTime) {
				nextShowTipsTime = Time.time + 1f;
				NGUITools.SetActive(hhhd_GuildApply, GuildMode.Instance.ShowApplyTips);
			}
		}
		public override void RegisterUpdateHandler() {
			GuildMode.Instance.dataUpdated += UpdateMemberHandle;
			GuildMode.Instance.dataUpdated += UpdateMyGuildVerifyListHandle;
			GuildMode.Instance.dataUpdated += UpdateMyGuildLogListHandle;
		}
		public override void CancelUpdateHandler() {
			GuildMode.Instance.dataUpdated -= UpdateMemberHandle;
			GuildMode.Instance.dataUpdated -= UpdateMyGuildVerifyListHandle;
			GuildMode.Instance.dataUpdated -= UpdateMyGuildLogListHandle;
		}
		private void UpdateMyGuildLogListHandle(object sender, int type) {
			if (GuildMode.Instance.UPDATE_LOG_LIST == type && logObj.activeSelf) {
				UpdateMyGuildLogList();
			}
		}
		/// <summary>
		/// The member list is redrawn only while its tab is visible, but manager changes are
		/// handled even when it is hidden. A change to plain Member rebuilds the whole list; any
		/// other position is patched into the rows via SetMemberPosition with ManagerRoleId.
		/// </summary>
		private void UpdateMemberHandle(object sender, int type) {
			if (GuildMode.Instance.UPDATE_GUILD_MEMBERS == type && memberObj.activeSelf) {
				UpdateMemberInfo();
			} else if (GuildMode.Instance.UPDATE_MEMBER_MANAGER == type) {
				if (GuildMode.Instance.ManagerPos == GuildMemberPosition.Member) {
					UpdateMemberInfo();
				} else {
					for (int i = 0; i < memberItemList.Count; i++) {
						memberItemList[i].SetMemberPosition(GuildMode.Instance.ManagerRoleId, GuildMode.Instance.ManagerPos);
					}
				}
			}
		}
		private void UpdateMyGuildVerifyListHandle(object sender, int type) {
			if (GuildMode.Instance.UPDATE_VERIFY_LIST == type && applyObj.activeSelf) {
				UpdateApplyInfo();
				UpdateMyGuildVerifyList();
			}
		}
		//更新成员列表
		private void UpdateMemberInfo() {
			GuildMemberListMsg_31_7 data = GuildMode.Instance.GetGuildMembersList(MeVo.instance.guildId);
			// With no cached member data the rows stay as they are, and no request is sent from
			// here.
			if (data == null) {
				return;
			}
			int length = data.list.Count;
			int tm = memberItemList.Count;
			// Grows the pool to the data size. Example: a pool of 1 and 5 entries makes 4 clones;
			// if 3 entries arrive later, rows 3 and 4 are hidden. When the data is shorter than
			// the pool, this loop runs zero times.
			for (int i = 0; i < length - tm; i++) {
				GameObject rowObj = GameObject.Instantiate(memberItemObj);
				rowObj.gameObject.name = memberItemObj.gameObject.name;
				// Clones share the template's parent so the grid lays them out. Their local
				// transform is reset and their layer set to "NGUI".
				rowObj.transform.parent = memberItemObj.transform.parent.transform;
				rowObj.transform.localPosition = Vector3.zero;
				rowObj.transform.localRotation = Quaternion.identity;
				rowObj.transform.localScale = Vector3.one;
				NGUITools.SetLayer(rowObj, LayerMask.NameToLayer("NGUI"));
				
				GuildMemberItem memberItem = new GuildMemberItem();
				memberItem.Init(rowObj);
				memberItemList.Add(memberItem);
			}
			for (int i = 0; i < memberItemList.Count; i++) {
				if (i < length) {
					memberItemList[i].SetMemberInfo(data.list[i], i);
				} else {
					memberItemList[i].guildMemberGameObejct.SetActive(false);
				}
			}
			GuildBasicInfoMsg_31_6 myGuild = GuildMode.Instance.GetGuildItem(MeVo.instance.guildId);
			
			// Load-more shows while the current page is below the total, e.g. page 1 of 3.
			memberAddMore.SetActive(data.page < data.sum);
			memberGrid.Reposition();
			if (resetMemberScrollView) {
				memberScrollView.ResetPosition();
				resetMemberScrollView = false;
			}
		}
		
		private void UpdateMyGuildVerifyList() {
			List<PGuildApplyMember> data = GuildMode.Instance.VerifyList;
			// Null means no list is cached yet, so the method requests one and returns. The reply
			// comes back through UpdateMyGuildVerifyListHandle while the apply tab is active.
			if (data == null) {
				WaitingView.Instance.OpenView();;
				GuildMode.Instance.VerifyGuildList();
				return;
			}
			int tmLength = applyItemList.Count;
			int length  = data.Count;
			for (int i = 0; i < length - tmLength; i++) {
				GameObject rowObj = GameObject.Instantiate(applyItemObj);
				GuildApplyItem applyItem = new GuildApplyItem();
				applyItem.Init(rowObj);
				
				rowObj.gameObject.name = applyItemObj.gameObject.name;
				rowObj.transform.parent = applyItemObj.transform.parent.transform;
				rowObj.transform.localPosition = Vector3.zero;
				rowObj.transform.localRotation = Quaternion.identity;
				rowObj.transform.localScale = Vector3.one;
				NGUITools.SetLayer(rowObj, LayerMask.NameToLayer("NGUI"));
				applyItemList.Add(applyItem);
			}
			for (int i = 0; i < applyItemList.Count; i++) {
				if (i < length) {
					applyItemList[i].SetMemberInfo(data[i], i);
				} else {
					applyItemList[i].guildMemberGameObejct.SetActive(false);
				}
			}
			
			applyGrid.Reposition();
			// The "none" placeholder is visible only for an empty list.
			applyNoneObj.SetActive(length == 0);
		}
		private void UpdateApplyInfo() {
			GuildBasicInfoMsg_31_6 myGuild = GuildMode.Instance.GetGuildItem(MeVo.instance.guildId);
			// The tip shows the guild's level limit, and the toggle mirrors autoAcceptStudent,
			// where 1 means on.
			labAcceptTip.text = string.Format(LanguageManager.GetWord("GuildMemberView_700"), myGuild.other.lvlLimit);
			togAutoAccept.value = myGuild.other.autoAcceptStudent == 1;
			
			if (GuildMode.Instance.CheckPermission()) {
				togAutoAccept.enabled = true;
				ButtonDelay lastRefreshDelay = null, lastClearDelay = null;
				// Cooldowns use whole seconds since the last refresh or clear, and a fresh
				// ButtonDelay replaces any existing one. Example: a refresh 2.7 s ago casts to 2,
				// so delayNum becomes 3.
				uint lastApplyRefresh = (uint)(Time.time - GuildMode.Instance.LastApplyRefreshTime);
				if (lastApplyRefresh < 5) {
					lastRefreshDelay = btnRefreshApply.gameObject.GetComponent<ButtonDelay>();
					if (lastRefreshDelay != null) {
						NGUITools.RemoveComponent<ButtonDelay>(btnRefreshApply.gameObject);
					}
					lastRefreshDelay = btnRefreshApply.gameObject.AddComponent<ButtonDelay>();
					lastRefreshDelay.delayNum = 5 - lastApplyRefresh;
				}
				uint lastApplyClear = (uint)(Time.time - GuildMode.Instance.LastApplyClearTime);
				if (lastApplyClear < 30) {
					lastClearDelay = btnClearApply.gameObject.GetComponent<ButtonDelay>();
					if (lastClearDelay != null) {
						NGUITools.RemoveComponent<ButtonDelay>(btnClearApply.gameObject);
					}
					lastClearDelay = btnClearApply.gameObject.AddComponent<ButtonDelay>();
					lastClearDelay.delayNum = 30 - lastApplyClear;
				}
			} else {
				// Without permission the toggle component is disabled.
				togAutoAccept.enabled = false;
			}
		}
		//更新日志列表
		private void UpdateMyGuildLogList() {
			// Hidden first, so load-more stays hidden while the log is being fetched.
			logAddMore.SetActive(false);
			GuildLogMsg_31_15 data = GuildMode.Instance.LogData;
			if (data == null) {
				WaitingView.Instance.OpenView();
				GuildMode.Instance.GetLogList();
				return;
			}
			int tm = logItemList.Count;
			int length = data.list.Count;
			for (int i = 0; i < length - tm; i++) {
				GameObject rowObj = GameObject.Instantiate(logItemObj);
				rowObj.gameObject.name = logItemObj.gameObject.name;
				rowObj.transform.parent = logItemObj.transform.parent.transform;
				rowObj.transform.localPosition = Vector3.zero;
				rowObj.transform.localRotation = Quaternion.identity;
				rowObj.transform.localScale = Vector3.one;
				NGUITools.SetLayer(rowObj, LayerMask.NameToLayer("NGUI"));
				logItemList.Add(rowObj);
			}
			for (int i = 0; i < logItemList.Count; i++) {
				if (i < length) {
					SetOneLogItem(logItemList[i], data.list[i], i);
				} else {
					logItemList[i].SetActive(false);
				}
			}
			// The load-more and "none" entries follow the page/sum and empty-list rules of the
			// member and apply tabs.
			logAddMore.SetActive(data.page < data.sum);
			logNoneObj.SetActive(length == 0);
			logGrid.Reposition();
			if (resetLogScrollView) {
				logScrollView.ResetPosition();
				resetLogScrollView = false;
			}
		}
		
		private void SetOneLogItem(GameObject logObj, PCustomDataType.PGuildLog data, int index) {
			logObj.SetActive(true);
			DateTime date = TimeUtil.GetTime(data.time);
			// Date and time are separated by fixed spaces inside the format string.
			NGUITools.FindInChild<UILabel>(logObj, "time").text = string.Format("{0:yyyy-MM-dd        HH:mm}", date);
			NGUITools.FindInChild<UILabel>(logObj, "content").text = GuildMode.Instance.GetLogContent(data);
			// Backgrounds alternate by index: even rows use liebiaodi1, odd rows liebiaodi2.
			NGUITools.FindInChild<UISprite>(logObj, "bg").spriteName = (index % 2 == 0) ? "liebiaodi1" : "liebiaodi2";
			// Names are zero-padded to four digits, so index 7 becomes "item_0007" and a text sort
			// matches list order.
			logObj.name = "item_" + index.ToString().PadLeft(4, '0');
		}
	}
}
