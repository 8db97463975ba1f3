/*
 * Registers handlers for server messages about gift rewards, login and online rewards, activity
 * notices, Facebook invites and invite codes. Each handler reads its message from the received
 * data's memory stream and passes the result to the ActivityMode singleton, or in one case to
 * QQInviteFriendView. Most claim replies close the WaitingView first, then either apply the reply
 * or show its code through ErrorCodeManager. The only state kept in this class is isLoadIng, which
 * lets only the first activity notice of type 2 be stored. No handler runs until NetListener has
 * added it to AppNet.main.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.main;
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using Com.Game.Module.Waiting;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.data;
using UnityEngine;
namespace Com.Game.Module.Activity
{
    public class ActivityControl : BaseControl<ActivityControl>
	{
		/// <summary>
		/// Set by Fun_29_40 once an activity notice of type 2 has been stored, and never cleared in
		/// this class, so every later type-2 notice is dropped for the life of this control.
		/// </summary>
		private bool isLoadIng = false;
		/// <summary>
		/// Binds each command string to its handler on AppNet.main; a command missing from this
		/// list reaches no method of this class.
		/// </summary>
		protected override void NetListener ()
		{
			AppNet.main.addCMD ("7424", Fun_29_0);
			AppNet.main.addCMD ("7425", Fun_29_1);
			AppNet.main.addCMD ("7429", Fun_29_5);
			AppNet.main.addCMD ("7430", Fun_29_6);
			AppNet.main.addCMD ("7431", Fun_29_7);
			AppNet.main.addCMD ("7432", Fun_29_8);
			AppNet.main.addCMD ("7444", Fun_29_20);
			AppNet.main.addCMD ("7441", Fun_29_17);
			AppNet.main.addCMD ("7463", Fun_29_39);
			AppNet.main.addCMD ("7464", Fun_29_40);
			AppNet.main.addCMD ("7465", Fun_29_41);
			AppNet.main.addCMD ("7466", Fun_29_42);
			AppNet.main.addCMD ("7467", Fun_29_43);
			AppNet.main.addCMD ("7468", Fun_29_44);
			AppNet.main.addCMD ("7470", Fun_29_46);
			AppNet.main.addCMD ("7472", Fun_29_48);
			AppNet.main.addCMD ("7473", Fun_29_49);
			AppNet.main.addCMD ("7474", Fun_29_50);
			AppNet.main.addCMD ("7476", Fun_29_52);
			AppNet.main.addCMD ("7477", Fun_29_53);
			AppNet.main.addCMD ("7478", Fun_29_54);
			AppNet.main.addCMD ("7479", Fun_29_55);
			AppNet.main.addCMD ("7480", Fun_29_56);
			AppNet.main.addCMD ("7481", Fun_29_57);
			AppNet.main.addCMD ("7482", Fun_29_58);
			AppNet.main.addCMD ("7483", Fun_29_59);
			AppNet.main.addCMD ("7484", Fun_29_60);
			AppNet.main.addCMD ("7485", Fun_29_61);
			//邀请码相关
			AppNet.main.addCMD ("22785", Fun_89_1);
			AppNet.main.addCMD ("22786", Fun_89_2);
			AppNet.main.addCMD ("22787", Fun_89_3);
			AppNet.main.addCMD ("22788", Fun_89_4);
		}
        private void Fun_29_61(INetData receiveData)
        {
            GiftReturnLandingActivityUpdateMsg_29_61 msg = new GiftReturnLandingActivityUpdateMsg_29_61();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateReturnLangingUpdate(msg);
        }
        private void Fun_29_60(INetData receiveData)
        {
            GiftGetReturnLandingActivityRewardMsg_29_60 msg = new GiftGetReturnLandingActivityRewardMsg_29_60();
            msg.read(receiveData.GetMemoryStream());
            // The waiting view is closed before the code is checked, so it is dismissed on both
            // success and failure.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                // Only the first entry of ReturnLandingList is searched, and an empty list throws
                // here. Find returns null when no reward has the replied day, and the status write
                // below would then throw.
                var landingInfo = Singleton<ActivityMode>.Instance.ReturnLandingList[0];
                var data = landingInfo.list.Find((PCustomDataType.PReturnLandingActivityReward a) => { return a.day == msg.day; });
                // Type 1 sets landStatus of the matching day to 2; any other type sets payStatus
                // to 2 instead.
                if (msg.type == 1)
                    data.landStatus = 2;
                else
                    data.payStatus = 2;

                // After the local status change, the reply goes to the same ActivityMode method
                // that Fun_29_42 uses for its own reply.
                Singleton<ActivityMode>.Instance.UpdateGetZhanliGift(msg);
            }
            else
                ErrorCodeManager.ShowError(msg.code);
        }
        private void Fun_29_59(INetData receiveData)
        {
            GiftReturnLandingActivityMsg_29_59 msg = new GiftReturnLandingActivityMsg_29_59();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateReturnLangingInfo(msg);
        }
        private void Fun_29_56(INetData receiveData)
        {
            GiftCostReturnGiftMsg_29_56 msg = new GiftCostReturnGiftMsg_29_56();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateGiftReturn(msg.list);
        }
        private void Fun_29_57(INetData receiveData)
        {
            GiftGetCostReturnGiftMsg_29_57 msg = new GiftGetCostReturnGiftMsg_29_57();
            msg.read(receiveData.GetMemoryStream());
            // On success nothing is changed here; only a nonzero code leads to any action.
            if (msg.code != 0)
                ErrorCodeManager.ShowError(msg.code);
        }
        private void Fun_29_58(INetData receiveData)
        {
            GiftCostReturnGiftUpdateMsg_29_58 msg = new GiftCostReturnGiftUpdateMsg_29_58();
            msg.read(receiveData.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateGiftReturnData(msg.list);
        }
        private void Fun_29_55(INetData receiveData)
        {
            GiftGetSumDaysRewardMsg_29_55 msg = new GiftGetSumDaysRewardMsg_29_55();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<ActivityMode>.Instance.UpdateLoginRewardId(msg.lastRewardId);
            }
            else
                ErrorCodeManager.ShowError(msg.code);
        }

        private void Fun_29_54(INetData receiveData)
        {
            GiftLoginSumDaysInfoMsg_29_54 msg = new GiftLoginSumDaysInfoMsg_29_54();
            msg.read(receiveData.GetMemoryStream());
            // Both the login day total and the last reward id come from this one message and are
            // set in this order.
            Singleton<ActivityMode>.Instance.UpdateLoginDay(msg.sum);
            Singleton<ActivityMode>.Instance.UpdateLoginRewardId(msg.lastRewardId);
        }
        //5星好评
        private void Fun_29_52(INetData receiveData)
        {
            GiftFiveStarInfoMsg_29_52 msg = new GiftFiveStarInfoMsg_29_52();
            msg.read(receiveData.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
			// State, url and reward list are written straight into ActivityMode fields, and only
			// then does DataUpdate(17) notify listeners, so they see all three values.
			Singleton<ActivityMode>.Instance.hpflState = msg.state;
            Singleton<ActivityMode>.Instance.hpflUrl = msg.url;
			Singleton<ActivityMode>.Instance.list_hpflReward = msg.reward;
            Singleton<ActivityMode>.Instance.DataUpdate (17);
        }

        private void Fun_29_53(INetData receiveData)
        {
            GiftFiveStarClickMsg_29_53 msg = new GiftFiveStarClickMsg_29_53();
            msg.read(receiveData.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
			// Only the state changes here; the url and reward list set by Fun_29_52 stay as they
			// were.
			Singleton<ActivityMode>.Instance.hpflState = msg.state;
			Singleton<ActivityMode>.Instance.DataUpdate (17);
        }

		private void Fun_89_4 (INetData data)
		{
			InviteCodeAckFriendMsg_89_4 msg = new InviteCodeAckFriendMsg_89_4 ();
			msg.read (data.GetMemoryStream ());
			// Only a failure is acted on; on success the handler changes nothing.
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
				return;
			}
		}

		//SDK绑定奖励
		private void Fun_29_46(INetData receiveData)
		{
			GiftSdkBindRewardMsg_29_46 msg = new GiftSdkBindRewardMsg_29_46();
			msg.read(receiveData.GetMemoryStream());
			if (msg.code == 0) 
			{
                // On success only the reward state from the reply is stored.
                Singleton<ActivityMode>.Instance.UpdateSDKBindRewardState(msg.rewardState);
			}
			else
				ErrorCodeManager.ShowError(msg.code);
		}


		private void Fun_89_3 (INetData data)
		{
			InviteCodeGetRewardMsg_89_3 msg = new InviteCodeGetRewardMsg_89_3 ();
			msg.read (data.GetMemoryStream ());
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
				return;
			}
            // Runs only when code is 0, because the branch above returns on any error.
            Singleton<ActivityMode>.Instance.UpdateInviteCodeGetReward(msg.targetId);
		}
		//获取目标信息
		private void Fun_89_2 (INetData data)
		{
            InviteCodeTargetMsg_89_2 msg = new InviteCodeTargetMsg_89_2();
            msg.read(data.GetMemoryStream());
			// The whole target list from the message is handed to ActivityMode.
			Singleton<ActivityMode>.Instance.UpdateInviteCodeTarget(msg.list);
		}
		//邀请码信息
		private void Fun_89_1 (INetData data)
		{
			InviteCodeInfoMsg_89_1 msg = new InviteCodeInfoMsg_89_1 ();
			msg.read (data.GetMemoryStream ());
            Singleton<ActivityMode>.Instance.UpdateInvitationCode(msg);
		}
		//QQ邀请列表
		private void Fun_29_39 (INetData data)
		{
			GiftQqInviteFriendMsg_29_39 msg = new GiftQqInviteFriendMsg_29_39 ();
			msg.read (data.GetMemoryStream ());
            // This reply skips ActivityMode and goes straight to the QQInviteFriendView singleton.
            Singleton<QQInviteFriendView>.Instance.ShowInfo(msg);
		}
		//微信礼包
		private void Fun_29_17 (INetData data)
		{
			GiftWeixinGiftMsg_29_17 msg=new GiftWeixinGiftMsg_29_17();
			msg.read (data.GetMemoryStream ());
            Singleton<ActivityMode>.Instance.UpdateWeixin(msg);
		}

		private void Fun_29_0 (INetData data)
		{
			GiftLoginGiftStatusMsg_29_0 msg = new GiftLoginGiftStatusMsg_29_0 ();
			msg.read (data.GetMemoryStream ());
			Singleton<ActivityMode>.Instance.UpdateDayInfo (msg);
		}

		private void Fun_29_1 (INetData data)
		{
			GiftGetLoginGiftMsg_29_1 msg = new GiftGetLoginGiftMsg_29_1 ();
			msg.read (data.GetMemoryStream ());
			// Same pattern as the other claim replies: close the waiting view, then apply the
			// reply on code 0 or show the error.
			Singleton<WaitingView>.Instance.CloseView ();
			if (msg.code == 0) 
			{
				Singleton<ActivityMode> .Instance.UpdateAward (msg);
			} 
			else
				ErrorCodeManager.ShowError (msg.code);
		}

		private void Fun_29_5 (INetData data)
		{
			GiftOnlineGiftMsg_29_5 msg = new GiftOnlineGiftMsg_29_5 ();
			msg.read (data.GetMemoryStream ());
			Singleton<ActivityMode>.Instance.UpdateOnlineGift (msg);
		}

		private void Fun_29_6 (INetData data)
		{
			GiftGetOnlineGiftMsg_29_6 msg = new GiftGetOnlineGiftMsg_29_6 ();
			msg.read (data.GetMemoryStream ());
			Singleton<WaitingView>.Instance.CloseView ();
			if (msg.code == 0) 
			{
				Singleton<ActivityMode> .Instance.UpdateGetOnlineGift (msg);
			} 
			else
				ErrorCodeManager.ShowError (msg.code);
		}

		private void Fun_29_7 (INetData data)
		{
			GiftLevelGiftMsg_29_7 msg = new GiftLevelGiftMsg_29_7 ();
			msg.read (data.GetMemoryStream ());
			Singleton<ActivityMode>.Instance.UpdateLevelGiftInfo (msg);
		}

		private void Fun_29_8 (INetData data)
		{
			GiftGetLevelGiftMsg_29_8 msg = new GiftGetLevelGiftMsg_29_8 ();
			msg.read (data.GetMemoryStream ());
			Singleton<WaitingView>.Instance.CloseView ();
			if (msg.code == 0) 
			{
				Singleton<ActivityMode> .Instance.UpdateGetLevelGift (msg);
			} 
			else
				ErrorCodeManager.ShowError (msg.code);
		}

		//战力活动
		private void Fun_29_41 (INetData data)
		{
			GiftFightpointGiftMsg_29_41 msg = new GiftFightpointGiftMsg_29_41 ();
			msg.read (data.GetMemoryStream ());
			Singleton<ActivityMode> .Instance.UpdateZhanliGiftInfo (msg);
		}

		private void Fun_29_42 (INetData data)
		{
			GiftGetFightpointGiftMsg_29_42 msg = new GiftGetFightpointGiftMsg_29_42 ();
			msg.read (data.GetMemoryStream ());
			Singleton<WaitingView>.Instance.CloseView ();
			if (msg.code == 0) 
			{
				Singleton<ActivityMode> .Instance.UpdateGetZhanliGift (msg);
			} 
			else
				ErrorCodeManager.ShowError (msg.code);
		}

		private void Fun_29_20 (INetData data)
		{
			GiftIsTestModeMsg_29_20 msg = new GiftIsTestModeMsg_29_20 ();
			msg.read (data.GetMemoryStream ());
			// The status value is stored as it is in isTestMode.
			Singleton<ActivityMode> .Instance.isTestMode = msg.status; 
		}

		//检测公告或活动
		void Fun_29_40 (INetData data) 
		{
			GiftActivityNoticeMsg_29_40 msg = new GiftActivityNoticeMsg_29_40 (); 
			msg.read (data.GetMemoryStream ()); 
			//1为公告 2为活动
			if(msg.type==1)
			{
                // The message is kept even when info is empty. isGongGao is only ever set to true
                // here and never cleared, so an earlier non-empty notice keeps it true.
                // DataUpdate(7) is raised for every type-1 message.
                Singleton<ActivityMode>.Instance.gongGaoMsg=msg;
				if(msg.info.Count >= 1)
				{
					Singleton<ActivityMode>.Instance.isGongGao = true;
				}
				Singleton<ActivityMode>.Instance.DataUpdate(7); 
			}
			else if(!isLoadIng && msg.type==2)
			{ 
				// Only the first type-2 message is stored, because isLoadIng is set right after;
				// no DataUpdate is raised for it.
				Singleton<ActivityMode>.Instance.activityNoticeMode = msg; 
				if(msg.info.Count >= 1)
				{
					Singleton<ActivityMode>.Instance.ShowGongGaoTips = true; 
				}
				isLoadIng=true;
			}
		}

		//限时登录活动信息
		void Fun_29_43(INetData data)
		{
			GiftLoginActivityMsg_29_43 msg = new GiftLoginActivityMsg_29_43 ();
			msg.read (data.GetMemoryStream ());
			// The dictionary is created on the first message. Entries are keyed by id, so a
			// repeated id replaces its entry, and ids missing from the message stay in the
			// dictionary.
			if(Singleton<ActivityMode>.Instance.loginActivityList==null)
			{
				Singleton<ActivityMode>.Instance.loginActivityList=new Dictionary<uint,PCustomDataType.PLoginActivity> ();
			}
			foreach(var loginActivity in msg.info)
			{
				if(loginActivity.type == 2)
				{
					// For type 2, restTime becomes an end point on Unity's Time.time clock. For
					// example, 600 received at Time.time 125.7 gives 600 + 126 = 726, since
					// Convert.ToUInt32 rounds to the nearest whole number.
					loginActivity.restTime+=Convert.ToUInt32 (UnityEngine.Time.time);
				}
				Singleton<ActivityMode>.Instance.loginActivityList[loginActivity.id]=loginActivity;	
			}	
			// Listeners are notified once, after every entry has been merged.
			Singleton<ActivityMode>.Instance.DataUpdate(100);
		}
		//活动领取
		void Fun_29_44(INetData data)
		{
			GiftGetLoginActivityMsg_29_44 msg = new GiftGetLoginActivityMsg_29_44();
			msg.read (data.GetMemoryStream ());
			Singleton<WaitingView>.Instance.CloseView ();
			if (msg.code != 0) 
			{
				ErrorCodeManager.ShowError (msg.code);
				return;
			}
			// An id not found in the dictionary is silently ignored; the waiting view is already
			// closed.
			if (Singleton<ActivityMode>.Instance.loginActivityList.ContainsKey (msg.id)) 
			{
				var loginActivity = Singleton<ActivityMode>.Instance.loginActivityList [msg.id];

				// The day's reward is shown through CommonNewItemsAlertView. Its state is then set
				// to 2 and the same object is stored as loginLimitTimeReward. If no status matches
				// the day, sta is null and this throws.
				var sta = loginActivity.status.Find ((PCustomDataType.PLoginActivityState a) => { return a.day == msg.day; });
				Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList (sta.reward);
				Singleton<CommonNewItemsAlertView>.Instance.addComplete (0);
				sta.state = 2;
				Singleton<ActivityMode>.Instance.loginLimitTimeReward = sta;
				// Unlike Fun_29_43, restTime is rebased for every type here. For example, a reply
				// restTime of 300 at Time.time 50 gives 350.
				loginActivity.restTime = Convert.ToUInt32 (UnityEngine.Time.time) + msg.restTime;

				Singleton<ActivityMode>.Instance.DataUpdate (200);
			}
		}
		//fb邀请
		private void Fun_29_48 (INetData data)
		{
			GiftFbInviteFriendMsg_29_48 msg = new GiftFbInviteFriendMsg_29_48 ();
			msg.read (data.GetMemoryStream());
			if (msg.code != 0) 
			{
				// Code 2940 clears the stored invite users, and every other nonzero code returns
				// without showing anything. On success, only the uids in fbUidList are removed.
				if (msg.code == 2940 )
				{
					Singleton<ActivityMode> .Instance.ClearInviteUsers ();
				}
				return;
			}
			Singleton<ActivityMode>.Instance.RemoveInviteUsers(msg.fbUidList);
		}
		//fb邀请信息
		private void Fun_29_49 (INetData data)
		{
			GiftFbInviteGoodsInfoMsg_29_49 msg = new GiftFbInviteGoodsInfoMsg_29_49 ();
			msg.read (data.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateFbInviteInfo(msg);
		}
		//获取fb礼包
		private void Fun_29_50 (INetData data)
		{
			GiftGetFbInviteRewardMsg_29_50 msg = new GiftGetFbInviteRewardMsg_29_50 ();
			msg.read (data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView ();
			if (msg.code != 0) 
			{
				ErrorCodeManager.ShowError(msg.code);
				return;
			}
			// A localized success message is shown before the claimed id is passed on.
			MessageManager.Show(LanguageManager.GetWord("ActivityControl_100"),MessageManager.ShowType.NORMAL);
			Singleton<ActivityMode>.Instance.UpdateGetFbInviteReward(msg.id);
		}
	}
}
