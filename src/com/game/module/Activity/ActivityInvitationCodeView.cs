/*
 * Shows an invite-code panel with the player's own code, the bound friend's name and up to three
 * rewards. It also shows two target rows, each with progress, a condition text, rewards and a
 * claim button. All of this comes from ActivityMode's ICode and CodeTargets. Init finds the
 * widgets, chooses between the copy button and the share buttons using GameConst.IsIdPlayTw(), and
 * fills both sections. While the view is registered, dataUpdated refills them on codes 14 and 15.
 * Code entry and reward claims are handed to ActivityMode.
 */
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.display.character;
using Com.Game.Module.Waiting;
using Proto;
using UnityEngine;
namespace Com.Game.Module.Activity
{
	class ActivityInvitationCodeView : SimpleView
	{
		private GameObject unfinished;
		private GameObject complete;
		private UIInput input;
		private UILabel labName;
		private UILabel code;
		private Button btnCopy;
		private UIWidgetContainer facebook;
		private UIWidgetContainer line;
		private GameObject shareTip;
		
		protected override void Init()
		{
			unfinished = FindChild("unfinished");
			complete = FindChild("complete");
			shareTip = FindChild("labs/l4");

			code = FindInChild<UILabel>("code");
			input = FindInChild<UIInput>("input");
			labName = FindInChild<UILabel>("name");
			FindInChild<Button>("input/btnOk").onClick = OnInputOk;
			
			facebook = FindInChild<UIWidgetContainer>("facebook");
			facebook.onClick = ActivityView.fbshareOnClick;
			line = FindInChild<UIWidgetContainer>("line");
			line.onClick = ActivityView.lineShareOnClick;
			line.SetActive(false);

			btnCopy = FindInChild<Button>("btnCopy");
			btnCopy.onClick = OnCopy;
			UILabel labfx = FindInChild<UILabel>("labfx");
			// When IsIdPlayTw is false, only the copy button is shown. Otherwise the copy button
			// is hidden and facebook, line, labfx and shareTip are shown, which overrides the
			// earlier line.SetActive(false).
			if (!GameConst.IsIdPlayTw())
			{
				btnCopy.SetActive(true);
				facebook.SetActive(false);
				line.SetActive(false);
				NGUITools.SetActive(labfx, false);
				shareTip.SetActive(false);
			}
			else
			{
				btnCopy.SetActive(false);
				facebook.SetActive(true);
				line.SetActive(true);
				NGUITools.SetActive(labfx, true);
				shareTip.SetActive(true);
			}
			// Both sections are filled once here in case the data is already loaded; each method
			// returns early when its data is absent.
			initCodeData();
			initTargetsData();
		}

		void OnCopy(GameObject obj)
		{

			MessageManager.Show(LanguageManager.GetWord("ActivityInvitationCodeView_100"), MessageManager.ShowType.NORMAL);
			// ICode is read without a null check, unlike in initCodeData.
			CopyText(Singleton<ActivityMode>.Instance.ICode.myCode);
		}
		protected override void OnRegiest()
		{
			Singleton<ActivityMode>.Instance.dataUpdated += dataUpdated;
		}

		protected override void OnRemove()
		{
			// Undoes the subscription made in OnRegiest, so a removed view no longer gets
			// refreshes.
			Singleton<ActivityMode>.Instance.dataUpdated -= dataUpdated;
		}
		void dataUpdated(object sender, int code)
		{
			if (code == 14)
			{
				initCodeData();
			}
			else if (code == 15)
				initTargetsData();
	
		}
		void OnInputOk(GameObject obj)
		{
			Singleton<ActivityMode>.Instance.SetInviteCode(input.value);
		}
		//初始化邀请码信息
		void initCodeData()
		{
			if (Singleton<ActivityMode>.Instance.ICode == null) {
				return;
			}
			InviteCodeInfoMsg_89_1 ICode=	Singleton<ActivityMode>.Instance.ICode;
			// When friendId is 0, the unfinished group and the input are shown. Any other value
			// shows the complete group and the friend name label.
			unfinished.SetActive (ICode.friendId == 0);
			input.gameObject.SetActive(unfinished.activeSelf);
			complete.SetActive (!unfinished.activeSelf);

			NGUITools.SetActive(labName, !unfinished.activeSelf);
			labName.text = ICode.friendName;
			code.text = ICode.myCode;
			// There are exactly three slots, item0 to item2. With two rewards, item0 and item1 are
			// filled and item2 is hidden; rewards past the third are never shown.
			for (int i = 0; i < 3; i++) {
				ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item" + i));
				item.initContainer ();
				if (i < ICode.reward.Count) {
					item.SetActive (true);
					item.setGoods (ICode.reward [i].key,0, true);
					item.setItemCount (ICode.reward [i].val,true);
					item.updateGoodsSprite ();
				} else {
					item.SetActive (false);
				}
			}
		}
		void initTargetsData()
		{
			// At least two targets are needed, and only the first two are drawn.
			if (Singleton<ActivityMode>.Instance.CodeTargets==null||Singleton<ActivityMode>.Instance.CodeTargets.Count<2) {
				return;
			}
			for (int i = 0; i < 2; i++) {
				var target = Singleton<ActivityMode>.Instance.CodeTargets [i];
				uint tagId = target.targetId;
				var tag = BaseDataMgr.instance.GetDataById<SysInviteCodeReward>(tagId);
				// The row is chosen by the config entry's type, so type 1 uses tg1 and complete1.
				var item  = FindChild("tg"+tag.type.ToString());
				var completeItem=FindChild("complete"+tag.type.ToString());
				// State 2 shows the completed row. State 1 shows a green count and an enabled
				// claim button; any other state shows red and a disabled button.
				item.SetActive (target.state!=2);
				completeItem.SetActive (target.state==2);
				if (item.activeSelf) {
					UILabel count=	NGUITools.FindInChild<UILabel>(item,"count");
					count.text=string.Format("({0}/{1})",target.n,target.sum);
					count.color=target.state==1?ColorConst.GREEN_COLOR:ColorConst.RED_COLOR;
					UILabel conditionLabel=	NGUITools.FindInChild<UILabel>(item,"count/l2");
					if (tag.type==1) {
						// Type 1 fills its text with two condition values; every other type uses
						// only the first.
						conditionLabel.text=string.Format(LanguageManager.GetWord( "ActivityInvitationCodeView_200"),tag.condition[0],tag.condition[1]);
					}else {
						conditionLabel.text=string.Format(LanguageManager.GetWord( "ActivityInvitationCodeView_300"),tag.condition[0]);
					}
					Button btn=	NGUITools.FindInChild<Button>(item,"btnGet");
					btn.isEnabled=target.state==1;
					// tagId is a fresh local on each pass, so each button claims its own target.
					// Assigning onClick replaces the handler from any earlier refresh.
					btn.onClick=(go)=> {
						OnGet (tagId);
					};
						
					//物品与数量
					for(int j = 0; j < 2; j++)
					{
						ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item,"item" +j));
						ic.initContainer();
						
						// Each reward entry is read as goods id at [0] and count at [1], filling
						// at most two slots.
						if(j < tag.reward.Length)
						{
							
							ic.SetActive(true);
							ic.setGoods(tag.reward[j][0], 0, true);
							ic.setItemCount(tag.reward[j][1],true);
							ic.updateGoodsSprite();
						}
						else
						{
							ic.SetActive(false);
						}
					}
				}
			}
		}
		void OnGet(uint tagId)
		{
			Singleton<ActivityMode>.Instance.GetInviteCodeReward (tagId);
		}
		private void CopyText(string text)
		{
			// Uses Unity's TextEditor to put the text on the system clipboard, with focus called
			// before Copy.
			TextEditor te = new TextEditor();
			te.content = new GUIContent(text);
			te.OnFocus();
			te.Copy();
		}
	}
}
