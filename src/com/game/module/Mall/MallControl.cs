/*
 * Binds server reply commands for the mall, gifting and payment to handler methods, and turns each
 * reply into state on the MallMode singleton, order clean-up on PayView, or a message on screen.
 * Every handler builds its message type and reads it from the packet's memory stream before using
 * any field. Where a handler checks msg.code, zero is success and any other value goes to
 * ErrorCodeManager.ShowError instead of the success path. The class also sends the two first-pay
 * requests over AppNet.gameNet and walks the player to a shop NPC.
 */
using com.game.module.test;
using System.IO;
using Proto;
using Com.Game.Module.Waiting;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using com.game.Public.LocalVar;
using com.game.manager;
using com.game.consts;
using com.game.Public.Confirm;
using com.game;
using com.u3d.bases.display;

namespace com.game.module.Mall
{
	public class MallControl : BaseControl<MallControl>
	{
		public MallControl ()
		{
			
		}
		/// <summary>
		/// Every handler method in this class is bound here; a method left out of this list would
		/// never be called for its command.
		/// </summary>
		protected override void NetListener ()
		{
			AppNet.main.addCMD ("11521", Fun_45_1);
			AppNet.main.addCMD ("11523", Fun_45_3);
			AppNet.main.addCMD ("11525", Fun_45_5);
			AppNet.main.addCMD ("11526", Fun_45_6);
			AppNet.main.addCMD ("11527", Fun_45_7);
			AppNet.main.addCMD ("11550", Fun_45_30);
			
			
			AppNet.main.addCMD ("3841", Fun_15_1); 
			AppNet.main.addCMD ("3842", Fun_15_2); 
			
			AppNet.main.addCMD ("3843", Fun_15_3); 
			AppNet.main.addCMD ("3844", Fun_15_4); 
			AppNet.main.addCMD ("3845", Fun_15_5);
			
			AppNet.main.addCMD ("7433", Fun_29_9);
			AppNet.main.addCMD ("7434", Fun_29_10); 
			AppNet.main.addCMD ("11551", Fun_45_31); 
			AppNet.main.addCMD ("11552", Fun_45_32); 
			AppNet.main.addCMD ("11553", Fun_45_33); 
			AppNet.main.addCMD ("11554", Fun_45_34);  
			AppNet.main.addCMD ("11555", Fun_45_35);  
		}

		private void Fun_15_4 (INetData data)
		{
			MallNoticeGiveMsg_15_4 msg = new MallNoticeGiveMsg_15_4 ();
			msg.read (data.GetMemoryStream ());
			// The localized template gets the fixed string "[279800]" as argument 0 and the
			// gifting friend's name as argument 1.
			MessageManager.Show (string.Format (LanguageManager.GetWord ("MallControl_100"), "[279800]", msg.friendName), MessageManager.ShowType.NORMAL);
		}
		private void Fun_15_5 (INetData data)
		{
			MallPushGoodsMsg_15_5 msg = new MallPushGoodsMsg_15_5 ();
			msg.read (data.GetMemoryStream ());
			Singleton<MallMode>.Instance.PushGoodsID = msg.id;
			Singleton<MallMode>.Instance.PushGoodsPage = msg.page;
			// The relative countdown is stored as an absolute Time.time deadline: a countdown of
			// 30 received at Time.time 100 stores 130, so readers compare against Time.time rather
			// than counting down.
			Singleton<MallMode>.Instance.PushGoodsCountdown = msg.countdown + UnityEngine.Time.time;
		}
		/**获取某个限量商品的赠送情况*/		
		private void Fun_15_3 (INetData data)
		{
			MallGiveGoodsMsg_15_3 msg = new MallGiveGoodsMsg_15_3 ();
			msg.read (data.GetMemoryStream ());
			// On a non-zero code the error is shown and neither the success message nor the model
			// update happens.
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
				return;
			}
			MessageManager.Show (LanguageManager.GetWord ("MallControl_200"), MessageManager.ShowType.NORMAL);
			Singleton<MallMode>.Instance.updateGiftGoods (msg);
		}		
		public void Fun_15_1 (INetData data)
		{
			MallBuyGoodsMsg_15_1 msg = new MallBuyGoodsMsg_15_1 ();
			msg.read (data.GetMemoryStream ());
			if (msg.code == 0) {
				Singleton<MallMode>.Instance.updateBuyGoods (msg);
			}else{
				ErrorCodeManager.ShowError (msg.code);
			}
		}
		
		/**获取某个限量商品购买情况*/
		public void Fun_15_2 (INetData data)
		{
			MallLimitInfoMsg_15_2 msg = new MallLimitInfoMsg_15_2 ();
			msg.read (data.GetMemoryStream ());
			// No code is checked here: the model is updated and the waiting indicator closed
			// whenever this reply arrives.
			Singleton<MallMode>.Instance.updateLimitInfo (msg);
			Singleton<WaitingView>.Instance.CloseView ();
		}
		
		/**充值物品信息*/
		public void Fun_45_3 (INetData data)
		{
			PayPayGoodsInfoMsg_45_3 msg = new PayPayGoodsInfoMsg_45_3 ();
			msg.read (data.GetMemoryStream ());
			Singleton<MallMode>.Instance.updatePayInfo (msg);
		}
		
		/**充值回执*/
		public void Fun_45_1 (INetData data)
		{
			PayIosVerifyMsg_45_1 msg = new PayIosVerifyMsg_45_1 ();
			msg.read (data.GetMemoryStream ());
			// The stored flag is cleared only when GameConst.IsYingYongBao() is true; otherwise
			// this handler changes nothing.
			if(GameConst.IsYingYongBao())
			{
				LocalVarManager.SetBool("Tencent_Pay_Need_Confirm", false);
			}
	
		}
		
		
		private void Fun_45_33 (INetData data)
		{
			PayOnePayMsg_45_33 msg = new PayOnePayMsg_45_33 ();
			msg.read (data.GetMemoryStream ());
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
			} else {
				Singleton<PayView>.Instance.ClearOneOrder (msg.orderId);
			}
		}
		
		private void Fun_45_34 (INetData data)
		{
			PayAibeiCreateOrderMsg_45_34 msg = new PayAibeiCreateOrderMsg_45_34 ();
			msg.read (data.GetMemoryStream ());
			// The waiting indicator is closed before the code check, so it goes away on errors as
			// well as on success.
			Singleton<WaitingView>.Instance.CloseView ();
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
			} else {
				Singleton<MallMode>.Instance.GetIPayOrderInfo (msg);
			}
		}
		
		
		private void Fun_45_35 (INetData data)
		{
			PayHxsnCreateOrderMsg_45_35 msg = new PayHxsnCreateOrderMsg_45_35 ();
			msg.read (data.GetMemoryStream ());
			Singleton<WaitingView>.Instance.CloseView ();
			
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
			} else {
				// Only the order id and the extend string are passed on, not the whole message as
				// in Fun_45_34.
				Singleton<MallMode>.Instance.GetU8SDKInfo (msg.orderId, msg.extend);
			}
		}
		
		
		public void Fun_45_6 (INetData data)
		{ 
			PayGioneePayOrderMsg_45_6 msg = new PayGioneePayOrderMsg_45_6 ();
			msg.read (data.GetMemoryStream ());
			// This reply has no code check; MallMode receives the message whatever it holds.
			Singleton<MallMode>.Instance.GetPayOrderInfo (msg);
				
		}
		
		
		public void Fun_45_7 (INetData data)
		{ 
			PayTwPayOrderMsg_45_7 msg = new PayTwPayOrderMsg_45_7 ();
			msg.read (data.GetMemoryStream ());
			UnityEngine.Debug.Log ("45_7:" + msg.order);
			// Null or empty orders are skipped, so PlatformInterface.payFeedback is only called
			// with a non-empty order string.
			if (!string.IsNullOrEmpty (msg.order)) { 
				PlatformInterface.payFeedback (msg.order); 
			}
				
		}
		
		public void Fun_45_30 (INetData data)
		{
			PayTencentPay2Msg_45_30 msg = new PayTencentPay2Msg_45_30 ();
			msg.read (data.GetMemoryStream ());
			
			if (msg.code == 0) {
				Singleton<PayView>.Instance.ClearTencentOrder (msg.orderId);
			} else {
				ErrorCodeManager.ShowError (msg.code);
			}
		}
		
		public void Fun_45_31 (INetData data)
		{
			PayGpPayMsg_45_31 msg = new PayGpPayMsg_45_31 ();
			msg.read (data.GetMemoryStream ());
			if (msg.code != 0) {
				ErrorCodeManager.ShowError (msg.code);
				return;
			}
			Singleton<PayView>.Instance.ClearGoolgeOrder (msg.orderId);
		}
		
		
		public void Fun_45_32 (INetData data)
		{
			PayPayResultMsg_45_32 msg = new PayPayResultMsg_45_32 ();
			msg.read (data.GetMemoryStream ());
			// The diam value fills the localized template, and the alert gets no callback, so OK
			// only dismisses it.
			string message = string.Format (LanguageManager.GetWord ("MallControl_300"), msg.diam);
			ConfirmMgr.Instance.ShowOkAlert (message, "OK", null, string.Empty);
		}
		
		/**购买和使用的商家条码*/
		public void Fun_45_5 (INetData data)
		{
			PayPayCodeMsg_45_5 msg = new PayPayCodeMsg_45_5 ();
			msg.read (data.GetMemoryStream ());
			Singleton<MallMode>.Instance.updateGoodsCode (msg.info1, msg.info2);
		}
		
		
		/**龙币赠送和首购赠送*/
		public void Fun_29_9 (INetData data)
		{
			GiftVipPayInfoMsg_29_9 msg = new GiftVipPayInfoMsg_29_9 ();
			msg.read (data.GetMemoryStream ());
			Singleton<MallMode>.Instance.updateFirstPayInfo (msg.firstPayState, msg.rewardId);
		}
		
		/**领取首购奖励*/
		public void Fun_29_10 (INetData data)
		{
			GiftGetVipPayRewardMsg_29_10 msg = new GiftGetVipPayRewardMsg_29_10 ();
			msg.read (data.GetMemoryStream ());
			Singleton<WaitingView>.Instance.CloseView ();
			if (msg.code == 0) {
				Singleton<MallMode>.Instance.FirstPayRewardSucc ();
			} else {
				ErrorCodeManager.ShowError (msg.code);
			}
		}
		
		/**打开充值界面 */
		public void OpenView ()
		{	
			
			Singleton<MallMainView>.Instance.OpenView ();
		}

		public  void RequestFirstPayInfo() {
			
			MemoryStream args = new MemoryStream();
			
			// The request body is written by Module_29 and sent as module 29, command 9; this
			// method does not wait for or read any reply.
			Module_29.write_29_9(args);
			
			AppNet.gameNet.send(args,29,9);
		}
		
		public void GetFirstPayReward(byte  type) {
			
			MemoryStream args = new MemoryStream();
			
			// The caller's type byte is the only value passed to write_29_10 before the body is
			// sent as module 29, command 10.
			Module_29.write_29_10(args, type);
			
			AppNet.gameNet.send(args,29,10);
		}
		
		/**
		 * 打开npc商店界面 
		 */
		public void AutoRunOpenNpcShop ()
		{
			// On map 10000 the NPC "100006" is looked up on the current map and walked to
			// directly, and nothing happens if it is not found; on any other map a RunPathVo
			// naming map 10000 and that NPC is handed to AutoRoad instead.
			if (com.game.vo.MeVo.instance.mapId == 10000) {
				BaseDisplay npc = AppMap.Instance.GetNpc ("100006");
				if (npc != null) {
					autoroad.AutoRoad.intance.moveTo (npc);
				}
			} else {
				autoroad.AutoRoad.intance.moveTo (new autoroad.RunPathVo ((uint)10000, 0, 0, "100006", "n", 1), null, false, false);
			}
			return;
		}
	}
}
