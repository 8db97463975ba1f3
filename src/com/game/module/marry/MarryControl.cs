/*
 * Handles the client side of the marriage feature's network traffic for module 61. NetListener
 * binds each incoming message key to a Fun_61_n handler, and the request methods write a payload
 * with the Module_61 writers (or send an empty stream) as command (61, n). Reply handlers decode
 * the message, show the error through ErrorCodeManager when code is nonzero, and on success either
 * show a text notice or forward the data to the MarryMode singleton, which keeps the feature's
 * state for the views. Push handlers forward to MarryMode without checking a code. Results arrive
 * asynchronously, so callers learn the outcome only through these handlers.
 */
using System.IO;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.net.interfaces;
using Proto;
using UnityEngine;
using com.game.Public.Confirm;

namespace com.game.module.marry
{
	public class MarryControl : BaseControl<MarryControl>
	{
		
		/// <summary>
		/// Cast to byte by CallDivorce and written as the divorce type byte; only Normal is used in
		/// this file.
		/// </summary>
		public enum DivorceType
		{
			Normal 					= 1,
			Free 					= 2,
		}

		private static ClickCallback bsp;

		#region NetCallBack

		/// <summary>
		/// Keys follow 61 × 256 + n for handler Fun_61_n (15616 + 1 = 15617 for Fun_61_1, 15616 +
		/// 29 = 15645 for Fun_61_29). A new handler for command n must use key 15616 + n to sit in
		/// the same sequence.
		/// </summary>
		protected override void NetListener()
		{
			AppNet.main.addCMD( "15617", Fun_61_1 );
			AppNet.main.addCMD( "15618", Fun_61_2 );
			AppNet.main.addCMD( "15619", Fun_61_3 );
			AppNet.main.addCMD( "15620", Fun_61_4 );
			AppNet.main.addCMD( "15621", Fun_61_5 );
			AppNet.main.addCMD( "15622", Fun_61_6 );
			AppNet.main.addCMD( "15623", Fun_61_7 );
			AppNet.main.addCMD( "15624", Fun_61_8 );
			AppNet.main.addCMD( "15625", Fun_61_9 );
			AppNet.main.addCMD( "15626", Fun_61_10 );
			AppNet.main.addCMD( "15627", Fun_61_11 );
			AppNet.main.addCMD( "15628", Fun_61_12 );
			AppNet.main.addCMD( "15629", Fun_61_13 );
			AppNet.main.addCMD( "15630", Fun_61_14 );
			AppNet.main.addCMD( "15631", Fun_61_15 );
			AppNet.main.addCMD( "15632", Fun_61_16 );
			AppNet.main.addCMD( "15633", Fun_61_17 );
			AppNet.main.addCMD( "15634", Fun_61_18 );
			AppNet.main.addCMD( "15635", Fun_61_19 );
			AppNet.main.addCMD( "15636", Fun_61_20 );
			AppNet.main.addCMD( "15637", Fun_61_21 );
			AppNet.main.addCMD( "15645", Fun_61_29 );
			AppNet.main.addCMD( "15646", Fun_61_30 );
			AppNet.main.addCMD( "15647", Fun_61_31 );
			AppNet.main.addCMD( "15648", Fun_61_32 );
			AppNet.main.addCMD( "15649", Fun_61_33 );
			AppNet.main.addCMD( "15650", Fun_61_34 );
			AppNet.main.addCMD( "15651", Fun_61_35 );
			AppNet.main.addCMD( "15652", Fun_61_36 );
			AppNet.main.addCMD( "15653", Fun_61_37 );
			AppNet.main.addCMD( "15654", Fun_61_38 );
			AppNet.main.addCMD( "15655", Fun_61_39 );
		}

		
		#region Action
		/// <summary>
		/// 取消求婚
		/// </summary>
		private void Fun_61_16( INetData receiveData )
		{
			// Reply to the (61, 16) request sent by CancelRoom: only a failure is surfaced, and
			// success gives no feedback from this handler.
			MarryCancelOrderMsg_61_16 msg = new MarryCancelOrderMsg_61_16();
			msg.read( receiveData.GetMemoryStream() );
			if( msg.code != 0 )
			{
				Public.Message.ErrorCodeManager.ShowError( msg.code );
				return;
			}
		}
		public void Fun_61_1( INetData data )
		{
			MarryProposeMsg_61_1 msg = new MarryProposeMsg_61_1();
			msg.read( data.GetMemoryStream() );
			if( msg.code != 0 )
			{
				Public.Message.ErrorCodeManager.ShowError( msg.code );
				return;
			}
			// On success the proposal is only acknowledged with a notice; the partner's answer
			// arrives later through the 61.5 push.
			Public.Message.MessageManager.Show( LanguageManager.GetWord( "MarryProposeView_300" ), Public.Message.MessageManager.ShowType.NORMAL );
		}

		public void Fun_61_2( INetData data )
		{
			MarryDivorceMsg_61_2 msg = new MarryDivorceMsg_61_2();
			msg.read( data.GetMemoryStream() );
			if( msg.code != 0 )
			{
				// Code 6120 is not shown as an error: it becomes a paid-confirmation dialog
				// instead, and every other nonzero code falls through to ErrorCodeManager.
				if( msg.code == 6120 )
				{
					// The cost shown is gold[0] of price row 4508, wrapped in [FED600]…[-] colour
					// markup with the currency word appended; for example, gold[0] = 500 gives the
					// amount text "500" plus the MarryControl_500 word.
					SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>( 4508 );
					uint[] arr = priceVo.gold;
					Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert( string.Format( LanguageManager.GetWord( "MarryControl_100" ), string.Format( "[FED600]{0}[-]", arr[0] + LanguageManager.GetWord( "MarryControl_500" ) ) ), "OK_CANCEL", delegate()
					{
						// The confirm callback sends the divorce again with isForce set to true,
						// so the repeat request cannot land in this 6120 branch unless the server
						// returns 6120 for forced requests too.
						Singleton<MarryControl>.Instance.CallDivorce( true, DivorceType.Normal );
					} );
				}
				else
				{
					Public.Message.ErrorCodeManager.ShowError( msg.code );
					return;
				}
			}
		}
		
		public void Fun_61_3( INetData data )
		{
			MarryAnwserRequestMsg_61_3 msg = new MarryAnwserRequestMsg_61_3();
			msg.read( data.GetMemoryStream() );
			if( msg.code != 0 )
			{
				Public.Message.ErrorCodeManager.ShowError( msg.code );
				return;
			}
		}
		
		public void Fun_61_4( INetData data )
		{
			MarryPushRequestMsg_61_4 msg = new MarryPushRequestMsg_61_4();
			msg.read( data.GetMemoryStream() );
			// Server push: there is no result code to check, so the request is passed straight to
			// MarryMode.
			Singleton<MarryMode>.Instance.OnPushRequest( msg.type, msg.name, msg.roleId );
		}
		
		public void Fun_61_5( INetData data )
		{
			MarryPushAnwserMsg_61_5 msg = new MarryPushAnwserMsg_61_5();
			msg.read( data.GetMemoryStream() );
			Singleton<MarryMode>.Instance.MarryPushAnwser( msg.type, msg.role, msg.isAgree, msg.isActor );
		}
		
		public void Fun_61_6( INetData data )
		{
			MarryRoomInfoMsg_61_6 msg = new MarryRoomInfoMsg_61_6();
			msg.read( data.GetMemoryStream() );
			// Closes the waiting view that GetRoomInfo opened before sending, so it must run even
			// if the list is empty.
			Singleton<WaitingView>.Instance.CloseView();
			
			Singleton<MarryMode>.Instance.UpdateMarryRoomList( msg.list );
		}

		
		public void Fun_61_7( INetData data )
		{
			MarryOrderRoomMsg_61_7 msg = new MarryOrderRoomMsg_61_7();
			msg.read( data.GetMemoryStream() );
			if( msg.code != 0 )
			{
				Public.Message.ErrorCodeManager.ShowError( msg.code );
				return;
			}
		}
		
		public void Fun_61_8( INetData data )
		{
			MarryMyBookRoomMsg_61_8 msg = new MarryMyBookRoomMsg_61_8();
			msg.read( data.GetMemoryStream() );
			// Unlike the 61.7 reply, this carries the booking itself, so MarryMode's booked-room
			// state is driven by this message rather than by OrderRoom's result.
			Singleton<MarryMode>.Instance.UpdateMyRoom( msg.roomId, msg.countdown, msg.isOrder );
		}
		
		public void Fun_61_9( INetData data )
		{
			MarryPrayInfoMsg_61_9 msg = new MarryPrayInfoMsg_61_9();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.UpdatePrayInfo( msg.isPray, msg.list );
		}
		
		public void Fun_61_10( INetData data )
		{
			MarryPrayMsg_61_10 msg = new MarryPrayMsg_61_10();
			msg.read( data.GetMemoryStream() );
			if( msg.code != 0 )
			{
				Public.Message.ErrorCodeManager.ShowError( msg.code );
				return;
			}
			// Each key/val pair from the reply is queued as one item in the new-items alert, so a
			// list of three pairs queues three entries.
			for( int i = 0; i < msg.list.Count; i++ )
				Singleton<CommonNewItemsAlertView>.Instance.addOneGoods( msg.list[i].key, msg.list[i].val );
			
			// Runs only after every pair is queued, including when the list is empty.
			Singleton<CommonNewItemsAlertView>.Instance.addComplete( 0 );
		}
		
		public void Fun_61_11( INetData data )
		{
			MarryShowLogAndCurrentWeddingsMsg_61_11 msg = new MarryShowLogAndCurrentWeddingsMsg_61_11();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.OnMarryShowLogAndCurrentWeddingsMsg( msg );
		}
		
		public void Fun_61_12( INetData data )
		{
			MarryUpdateLoveInfoMsg_61_12 msg = new MarryUpdateLoveInfoMsg_61_12();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.UpdateLoveInfo( msg );
		}
		
		public void Fun_61_13( INetData data )
		{
			MarryInviteLimitInfoMsg_61_13 msg = new MarryInviteLimitInfoMsg_61_13();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.UpdateInviteLimit( msg.inviteNum, msg.inviteLimit );
		}

		
		public void Fun_61_14( INetData data )
		{
			MarryIncInviteLimitMsg_61_14 msg = new MarryIncInviteLimitMsg_61_14();
			msg.read( data.GetMemoryStream() );
			if( msg.code != 0 )
			{
				Public.Message.ErrorCodeManager.ShowError( msg.code );
				return;
			}
			
			// Uses the one-argument UpdateInviteLimit, so only the limit changes and the invite
			// count from the 61.13 message is kept.
			Singleton<MarryMode>.Instance.UpdateInviteLimit( msg.inviteLimit );
		}
		
		public void Fun_61_15( INetData data )
		{
			MarryInvitePlayerMsg_61_15 msg = new MarryInvitePlayerMsg_61_15();
			msg.read( data.GetMemoryStream() );
			if( msg.code != 0 )
			{
				Public.Message.ErrorCodeManager.ShowError( msg.code );
				return;
			}
		}
		
		public void Fun_61_17( INetData data )
		{
			MarryGuestListMsg_61_17 msg = new MarryGuestListMsg_61_17();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.OnMarryInviteData( msg.list );
			// Fun_61_17 replaces the full guest list, while Fun_61_20 applies only the changed
			// entries; both then refresh the same four counters.
			Singleton<MarryMode>.Instance.OnInviteNum( msg.inviteNum, msg.enterNum, msg.loveInviteNum, msg.loveEnterNum );
		}
		
		public void Fun_61_18( INetData data )
		{
			MarryApplyListMsg_61_18 msg = new MarryApplyListMsg_61_18();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.OnApplyList( msg.list );
		}
		
		public void Fun_61_19( INetData data )
		{
			MarryNewApplyMsg_61_19 msg = new MarryNewApplyMsg_61_19();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.UpdateApplyList( msg.newList );
		}
		
		public void Fun_61_20( INetData data )
		{
			MarryUpdateGuestMsg_61_20 msg = new MarryUpdateGuestMsg_61_20();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.UpdateInviteData( msg.updateList );
			Singleton<MarryMode>.Instance.OnInviteNum( msg.inviteNum, msg.enterNum, msg.loveInviteNum, msg.loveEnterNum );
		}
		
		public void Fun_61_21( INetData data )
		{
			MarryOnlineStatusMsg_61_21 msg = new MarryOnlineStatusMsg_61_21();
			msg.read( data.GetMemoryStream() );
			
			// The partner fields on MeVo are overwritten before DataUpdate(21) runs, so listeners
			// reading MeVo see the new values; only status 1 counts as online.
			MeVo.instance.loveState = ( LoveState ) msg.loveState;
			MeVo.instance.loveId = msg.loveId;
			MeVo.instance.loveName = msg.loveName;
			MeVo.instance.loveOnline = msg.status == 1;
			
			Singleton<MarryMode>.Instance.DataUpdate( 21 );
		}
		
		public void Fun_61_29( INetData data )
		{
			MarryWeddingStateMsg_61_29 msg = new MarryWeddingStateMsg_61_29();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.MarryWeddingState( msg );
			
		}
		
		public void Fun_61_30( INetData data )
		{
			MarryPushRitualReadyMsg_61_30 msg = new MarryPushRitualReadyMsg_61_30();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.RitualReady();
		}
		
		public void Fun_61_31( INetData data )
		{
			MarryStartWeddingRitualMsg_61_31 msg = new MarryStartWeddingRitualMsg_61_31();
			msg.read( data.GetMemoryStream() );
			if( msg.code != 0 )
			{
				Public.Message.ErrorCodeManager.ShowError( msg.code );
				return;
			}
		}
		
		public void Fun_61_32( INetData data )
		{
			MarryUseFireworksMsg_61_32 msg = new MarryUseFireworksMsg_61_32();
			msg.read( data.GetMemoryStream() );
			if( msg.code != 0 )
			{
				Public.Message.ErrorCodeManager.ShowError( msg.code );
				return;
			}
		}
		
		public void Fun_61_33( INetData data )
		{
			MarryFireworksEffectMsg_61_33 msg = new MarryFireworksEffectMsg_61_33();
			msg.read( data.GetMemoryStream() );
			
			// The 61.33 message is read only to consume it; none of its fields reach MarryMode.
			Singleton<MarryMode>.Instance.UseFireworks();
		}
		
		public void Fun_61_34( INetData data )
		{
			MarryWeddingStartNotifyMsg_61_34 msg = new MarryWeddingStartNotifyMsg_61_34();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.MarryStart();
		}
		
		public void Fun_61_35( INetData data )
		{
			MarryCandyPriceInfoMsg_61_35 msg = new MarryCandyPriceInfoMsg_61_35();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.UpdateMarryCandyPriceInfo( msg );
		}
		
		public void Fun_61_36( INetData data )
		{
			MarrySprinkleCandyMsg_61_36 msg = new MarrySprinkleCandyMsg_61_36();
			msg.read( data.GetMemoryStream() );
			if( msg.code != 0 )
			{
				// Unlike the other replies this does not return on error, so UpdateSprinkleTime
				// runs whether or not the code is zero.
				Public.Message.ErrorCodeManager.ShowError( msg.code );
			}
			Singleton<MarryMode>.Instance.UpdateSprinkleTime();
		}
		
		public void Fun_61_37( INetData data )
		{
			MarryFireworksInfoMsg_61_37 msg = new MarryFireworksInfoMsg_61_37();
			msg.read( data.GetMemoryStream() );
			
			Singleton<MarryMode>.Instance.UpdateFireworksInfo( msg );
		}
		
		public void Fun_61_38( INetData data )
		{
			MarryInviteTipsMsg_61_38 msg = new MarryInviteTipsMsg_61_38();
			msg.read( data.GetMemoryStream() );
			// Both names are wrapped in [1094e9]…[-] colour markup and fill the first and second
			// placeholders of MarryControl_300.
			Public.Message.MessageManager.Show( string.Format( LanguageManager.GetWord( "MarryControl_300" ), string.Format( "[1094e9]{0}[-]", msg.aName ), string.Format( "[1094e9]{0}[-]", msg.bName ) ), Public.Message.MessageManager.ShowType.NORMAL );			
		}
		
		
		public void Fun_61_39( INetData data )
		{
			MarryAddGoldMsg_61_39 msg = new MarryAddGoldMsg_61_39();
			msg.read( data.GetMemoryStream() );
			
			// The gold notice is suppressed while IsOnMarryStroy is true.
			if( !Singleton<MarryMode>.Instance.IsOnMarryStroy )
			{
				Public.Message.MessageManager.Show( string.Format( LanguageManager.GetWord( "MarryControl_400" ), string.Format( "[FED600]{0}[-]", msg.gold +LanguageManager.GetWord( "MarryControl_500") ) ), Public.Message.MessageManager.ShowType.NORMAL );			
			}
		}
		#endregion
		#endregion


		#region SendMessage
		/// <summary>
		/// 求婚
		/// </summary>
		public void CallPropose( ulong id )
		{
			// Each request builds a new MemoryStream that the Module_61 writer fills before it is
			// handed to gameNet.send.
			MemoryStream stream = new MemoryStream();
			Module_61.write_61_1( stream, id );
			AppNet.gameNet.send( stream, 61, 1 );
		}

		/// <summary>
		/// 离婚
		/// </summary>
		public void CallDivorce( bool isForce, DivorceType type = DivorceType.Normal )
		{
			// Forwards to the byte overload, so DivorceType.Normal is sent as 1 and Free as 2.
			CallDivorce( isForce, ( byte )type );
		}

		public void CallDivorce( bool isForce, byte type )
		{
			MemoryStream stream = new MemoryStream();
			// The writer takes type before isForce, the reverse of this method's parameter order.
			Module_61.write_61_2( stream, type, isForce );
			AppNet.gameNet.send( stream, 61, 2 );
		}

		/// <summary>
		/// 是否同意求婚、离婚、补办
		/// </summary>
		public void AnwserRequest( byte type, ulong roleId, bool isAgree )
		{
			MemoryStream stream = new MemoryStream();
			Module_61.write_61_3( stream, type, roleId, isAgree );
			AppNet.gameNet.send( stream, 61, 3 );
		}

		/// <summary>
		/// 获取房间列表
		/// </summary>
		public void GetRoomInfo()
		{
			// Clears the old room list and opens the waiting view before sending, so stale rooms
			// are not shown; Fun_61_6 closes the view when the list arrives.
			Singleton<MarryMode>.Instance.ClearRoom();
			Singleton<WaitingView>.Instance.OpenView();
			AppNet.gameNet.send( new MemoryStream(), 61, 6 );
		}

		/// <summary>
		/// 预约房间
		/// </summary>
		public void OrderRoom( ushort id )
		{
			MemoryStream stream = new MemoryStream();
			Module_61.write_61_7( stream, id );
			AppNet.gameNet.send( stream, 61, 7 );
		}

		/// <summary>
		/// 获得婚礼祝福
		/// </summary>
		public void GetPrayInfo()
		{
			// Requests with no payload send an empty stream, and the answer comes back through the
			// handler with the same n (here Fun_61_9).
			AppNet.gameNet.send( new MemoryStream(), 61, 9 );
		}

		/// <summary>
		/// 发送祝福
		/// </summary>
		public void Pray( byte type )
		{
			MemoryStream stream = new MemoryStream();
			Module_61.write_61_10( stream, type );
			AppNet.gameNet.send( stream, 61, 10 );
		}

		/// <summary>
		/// 获得记录和当前的婚礼
		/// </summary>
		public void ShowLogAndCurrentWeddings()
		{
			AppNet.gameNet.send( new MemoryStream(), 61, 11 );
		}

		/// <summary>
		/// 获得邀请限制信息
		/// </summary>
		public void GetInviteLimitInfo()
		{
			AppNet.gameNet.send( new MemoryStream(), 61, 13 );
		}

		/// <summary>
		/// 增加邀请限制
		/// </summary>
		public void IncInviteLimit()
		{
			AppNet.gameNet.send( new MemoryStream(), 61, 14 );
		}

		/// <summary>
		/// 邀请玩家进入婚礼
		/// </summary>
		public void InvitePlayer( ulong id )
		{
			MemoryStream stream = new MemoryStream();
			Module_61.write_61_15( stream, id );
			AppNet.gameNet.send( stream, 61, 15 );
		}
		
		/// <summary>
		/// 获取来宾列表信息
		/// </summary>
		public void GetGuestList()
		{
			AppNet.gameNet.send( new MemoryStream(), 61, 17 );
		}
		
		/// <summary>
		/// 获取申请列表
		/// </summary>
		public void GetApplyList()
		{
			AppNet.gameNet.send( new MemoryStream(), 61, 18 );
		}
		
		
		/// <summary>
		/// 开始仪式
		/// </summary>
		public void StartWeddingRitual()
		{
			AppNet.gameNet.send( new MemoryStream(), 61, 31 );
		}

		/// <summary>
		/// 使用烟花
		/// </summary>
		public void UseFireworks()
		{
			AppNet.gameNet.send( new MemoryStream(), 61, 32 );
		}

		/// <summary>
		/// 撒喜糖
		/// </summary>
		public void SprinkleCandy()
		{
			AppNet.gameNet.send( new MemoryStream(), 61, 36 );
		}
		#endregion

		/// <summary>
		/// 取消预约
		/// </summary>
		public void CancelRoom()
		{
			// The result arrives through Fun_61_16, which only reports failures.
			AppNet.gameNet.send( new MemoryStream(), 61, 16 );
		}


    }
}
