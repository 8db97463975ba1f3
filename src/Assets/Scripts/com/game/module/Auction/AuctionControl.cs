/*
 * Connects the auction screens to the game server for module 71. NetListener binds each reply
 * command to a Fun_71_n handler. Each handler reads the matching message and pushes its data into
 * the shared AuctionMode singleton. The request methods serialize their arguments through
 * Module_71 and send them with the same module and sub-id. Replies that carry a code treat 0 as
 * success and pass any other value to ErrorCodeManager. Buy, sell and relist requests check
 * AuctionMode's password flags, and may wait for the AuctionPswVerify view to call back before
 * sending. Password text always passes through encrypt first.
 */
#define LOG_NET_MESSAGE
using com.game;
using com.game.consts;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using System.IO;

namespace Assets.Scripts.com.game.module.Auction
{
	internal class AuctionControl : BaseControl<AuctionControl>
	{
		/// <summary>
		/// Holds at most one pending callback from requestPswInfo. A second call before the 71/30
		/// reply replaces the first, and Fun_71_30 clears it after invoking, so it fires once.
		/// </summary>
		private EventDelegate.Callback requestPswInfoCallBack;

		/// <summary>
		/// Each key equals 71 × 256 + n, where n is the handler's suffix and the sub-id used by the
		/// matching send. For example, 18206 = 18176 + 30 pairs with Fun_71_30 and send(..., 71,
		/// 30).
		/// </summary>
		protected override void NetListener()
		{
			AppNet.main.addCMD("18177", new NetMsgCallback(this.Fun_71_1));
			AppNet.main.addCMD("18178", new NetMsgCallback(this.Fun_71_2));
			AppNet.main.addCMD("18179", new NetMsgCallback(this.Fun_71_3));
			AppNet.main.addCMD("18180", new NetMsgCallback(this.Fun_71_4));
			AppNet.main.addCMD("18181", new NetMsgCallback(this.Fun_71_5));
			AppNet.main.addCMD("18182", new NetMsgCallback(this.Fun_71_6));
			AppNet.main.addCMD("18183", new NetMsgCallback(this.Fun_71_7));
			AppNet.main.addCMD("18184", new NetMsgCallback(this.Fun_71_8));
			AppNet.main.addCMD("18185", new NetMsgCallback(this.Fun_71_9));
			AppNet.main.addCMD("18186", new NetMsgCallback(this.Fun_71_10));
			AppNet.main.addCMD("18187", new NetMsgCallback(this.Fun_71_11));
			AppNet.main.addCMD("18188", new NetMsgCallback(this.Fun_71_12));
			AppNet.main.addCMD("18196", new NetMsgCallback(this.Fun_71_20));
			AppNet.main.addCMD("18197", new NetMsgCallback(this.Fun_71_21));
			AppNet.main.addCMD("18198", new NetMsgCallback(this.Fun_71_22));
			AppNet.main.addCMD("18206", new NetMsgCallback(this.Fun_71_30));
			AppNet.main.addCMD("18207", new NetMsgCallback(this.Fun_71_31));
			AppNet.main.addCMD("18208", new NetMsgCallback(this.Fun_71_32));
			AppNet.main.addCMD("18209", new NetMsgCallback(this.Fun_71_33));
		}

		public void requestPswInfo(EventDelegate.Callback callBack = null)
		{
			// Stored before sending so the callback is already in place when the reply arrives.
			this.requestPswInfoCallBack = callBack;
			MemoryStream memoryStream = new MemoryStream();
			Module_71.write_71_30(memoryStream);
			AppNet.gameNet.send(memoryStream, 71, 30);
		}

		private void Fun_71_30(INetData receiveData)
		{
			AuctionHousePasswdInfoMsg_71_30 auctionHousePasswdInfoMsg_71_ = new AuctionHousePasswdInfoMsg_71_30();
			auctionHousePasswdInfoMsg_71_.read(receiveData.GetMemoryStream());
			// Any nonzero isSet counts as a password being set. The flag is updated even when no
			// callback is pending.
			Singleton<AuctionMode>.Instance.isSetPsw = (auctionHousePasswdInfoMsg_71_.isSet != 0);
			if (this.requestPswInfoCallBack != null)
			{
				// Invoked before being cleared, so if the callback itself calls requestPswInfo,
				// the new callback it stores is wiped by the next line.
				this.requestPswInfoCallBack();
				this.requestPswInfoCallBack = null;
			}
		}

		public void requestModifyPsw(string old, string newPsw)
		{
			old = this.encrypt(old);
			newPsw = this.encrypt(newPsw);
			MemoryStream memoryStream = new MemoryStream();
			// Both passwords are encoded first, and the encoded new password fills both of the
			// last two fields.
			Module_71.write_71_33(memoryStream, old, newPsw, newPsw);
			AppNet.gameNet.send(memoryStream, 71, 33);
		}

		private void Fun_71_33(INetData receiveData)
		{
			AuctionHousePasswdModifyMsg_71_33 auctionHousePasswdModifyMsg_71_ = new AuctionHousePasswdModifyMsg_71_33();
			auctionHousePasswdModifyMsg_71_.read(receiveData.GetMemoryStream());
			if (auctionHousePasswdModifyMsg_71_.code == 0)
			{
				MessageManager.ShowError(LanguageManager.GetWord("AuctionControl_900"));
				// Clearing both skip-prompt flags while marking a password as set makes the next
				// Buy, Sell or OnAgain open AuctionPswVerify. Their direct-send branch needs
				// noMoreTipAuctionPsw true or isSetPsw false.
				Singleton<AuctionMode>.Instance.noMoreTipAuctionPswTmp = false;
				Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw = false;
				Singleton<AuctionMode>.Instance.isSetPsw = true;
			}
			else
			{
				ErrorCodeManager.ShowError(auctionHousePasswdModifyMsg_71_.code);
			}
		}

		public void requestCancelPsw(string psw)
		{
			psw = this.encrypt(psw);
			MemoryStream memoryStream = new MemoryStream();
			Module_71.write_71_32(memoryStream, psw);
			AppNet.gameNet.send(memoryStream, 71, 32);
		}

		private void Fun_71_32(INetData receiveData)
		{
			AuctionHousePasswdDelMsg_71_32 auctionHousePasswdDelMsg_71_ = new AuctionHousePasswdDelMsg_71_32();
			auctionHousePasswdDelMsg_71_.read(receiveData.GetMemoryStream());
			if (auctionHousePasswdDelMsg_71_.code == 0)
			{
				// With isSetPsw false, Buy, Sell and OnAgain send directly without the verify
				// prompt.
				Singleton<AuctionMode>.Instance.isSetPsw = false;
				MessageManager.ShowError(LanguageManager.GetWord("AuctionControl_800"));
			}
			else
			{
				ErrorCodeManager.ShowError(auctionHousePasswdDelMsg_71_.code);
			}
		}

		public void requestSetPsw(string psw)
		{
			psw = this.encrypt(psw);
			MemoryStream memoryStream = new MemoryStream();
			// The same encoded value is written twice, mirroring the new-password pair in
			// requestModifyPsw.
			Module_71.write_71_31(memoryStream, psw, psw);
			AppNet.gameNet.send(memoryStream, 71, 31);
		}

		/// <summary>
		/// Encodes each character as its code plus an offset, written as a decimal number followed
		/// by an underscore. The offset is -5·i at an even index i and +5·i at an odd index. Null
		/// or empty input returns an empty string. For "ab": 'a' is 97 with offset 0, giving "97_",
		/// and 'b' is 98 with offset 5, giving "103_", so the result is "97_103_".
		/// </summary>
		private string encrypt(string value)
		{
			if (value != null && !(value == string.Empty))
			{
				string encoded = string.Empty;
				char[] chars = value.ToCharArray();
				int length = chars.Length;
				for (int i = 0; i < length; i++)
				{
					int offset = 0;
					if (i % 2 == 0)
					{
						offset = -5 * i;
					}
					else
					{
						offset = 5 * i;
					}
					// chars[i] + offset is int addition, so a number rather than a character is
					// appended. Results can be negative at larger even indices: 'a' at index 22
					// gives 97 − 110 = -13, written as "-13_".
					encoded = encoded + (chars[i] + offset) + "_";
				}
				return encoded;
			}
			return string.Empty;
		}

		private void Fun_71_31(INetData receiveData)
		{
			AuctionHousePasswdSetMsg_71_31 auctionHousePasswdSetMsg_71_ = new AuctionHousePasswdSetMsg_71_31();
			auctionHousePasswdSetMsg_71_.read(receiveData.GetMemoryStream());
			if (auctionHousePasswdSetMsg_71_.code == 0)
			{
				MessageManager.ShowError(LanguageManager.GetWord("AuctionControl_700"));
				// Same state reset as a successful modify: the password is now set and the
				// skip-prompt flags are cleared, so the next trade prompts for verification.
				Singleton<AuctionMode>.Instance.noMoreTipAuctionPswTmp = false;
				Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw = false;
				Singleton<AuctionMode>.Instance.isSetPsw = true;
			}
			else
			{
				ErrorCodeManager.ShowError(auctionHousePasswdSetMsg_71_.code);
			}
		}

		private void Fun_71_22(INetData receiveData)
		{
			AuctionHouseAmountMsg_71_22 auctionHouseAmountMsg_71_ = new AuctionHouseAmountMsg_71_22();
			auctionHouseAmountMsg_71_.read(receiveData.GetMemoryStream());
			// Answers the empty request sent by GetBuyLimit.
			Singleton<AuctionMode>.Instance.UpdateBuyLimit(auctionHouseAmountMsg_71_.num);
		}

		private void Fun_71_1(INetData receiveData)
		{
			AuctionHouseInfoMsg_71_1 auctionHouseInfoMsg_71_ = new AuctionHouseInfoMsg_71_1();
			auctionHouseInfoMsg_71_.read(receiveData.GetMemoryStream());
			// Carries one listing page as requested by GetAuctionInfo: the page index, the page
			// count and that page's items.
			Singleton<AuctionMode>.Instance.UpdateInfo(auctionHouseInfoMsg_71_.page, auctionHouseInfoMsg_71_.pageSum, auctionHouseInfoMsg_71_.items);
		}

		private void Fun_71_2(INetData receiveData)
		{
			AuctionHouseBoothMsg_71_2 auctionHouseBoothMsg_71_ = new AuctionHouseBoothMsg_71_2();
			auctionHouseBoothMsg_71_.read(receiveData.GetMemoryStream());
			Singleton<AuctionMode>.Instance.UpdateMyStallInfo(auctionHouseBoothMsg_71_.items);
		}

		private void Fun_71_3(INetData receiveData)
		{
			AuctionHouseSaleInfoMsg_71_3 auctionHouseSaleInfoMsg_71_ = new AuctionHouseSaleInfoMsg_71_3();
			auctionHouseSaleInfoMsg_71_.read(receiveData.GetMemoryStream());
			Singleton<AuctionMode>.Instance.UpdateSellInfo(auctionHouseSaleInfoMsg_71_.num, auctionHouseSaleInfoMsg_71_.minPrice, auctionHouseSaleInfoMsg_71_.maxPrice, auctionHouseSaleInfoMsg_71_.avePrice);
		}

		private void Fun_71_4(INetData receiveData)
		{
			AuctionHouseSaleMsg_71_4 auctionHouseSaleMsg_71_ = new AuctionHouseSaleMsg_71_4();
			auctionHouseSaleMsg_71_.read(receiveData.GetMemoryStream());
			if (auctionHouseSaleMsg_71_.code == 0)
			{
				MessageManager.Show(LanguageManager.GetWord("AuctionControl_100"), MessageManager.ShowType.NORMAL);
				// Reached only when code is 0; a failure leaves AuctionMode untouched and only
				// shows the error.
				Singleton<AuctionMode>.Instance.SellSuccess();
			}
			else
			{
				ErrorCodeManager.ShowError(auctionHouseSaleMsg_71_.code);
			}
		}

		private void Fun_71_5(INetData receiveData)
		{
			// Closed before parsing, so the waiting view is dismissed on both success and error.
			Singleton<WaitingView>.Instance.CloseView();
			AuctionHouseBuyMsg_71_5 auctionHouseBuyMsg_71_ = new AuctionHouseBuyMsg_71_5();
			auctionHouseBuyMsg_71_.read(receiveData.GetMemoryStream());
			if (auctionHouseBuyMsg_71_.code == 0)
			{
				string quality;
				string quality2;
				// The colour lookup uses the goods id stored in AuctionMode, not anything in the
				// reply. Only the first out value is formatted into the message.
				GoodsConst.GetNameColor(Singleton<AuctionMode>.Instance.buyGoodsId, out quality, out quality2);
				MessageManager.Show(string.Format(LanguageManager.GetWord("AuctionControl_200"), quality), MessageManager.ShowType.NORMAL);
				Singleton<AuctionMode>.Instance.BuySuccess();
			}
			else
			{
				ErrorCodeManager.ShowError(auctionHouseBuyMsg_71_.code);
			}
		}

		private void Fun_71_6(INetData receiveData)
		{
			Singleton<WaitingView>.Instance.CloseView();
			AuctionHouseAttentionMsg_71_6 auctionHouseAttentionMsg_71_ = new AuctionHouseAttentionMsg_71_6();
			auctionHouseAttentionMsg_71_.read(receiveData.GetMemoryStream());
			if (auctionHouseAttentionMsg_71_.code == 0)
			{
				// Type 1 and every other type value select different messages, and the same type
				// is passed on to UpdateAttentionInfo.
				if (auctionHouseAttentionMsg_71_.type == 1)
				{
					MessageManager.Show(LanguageManager.GetWord("AuctionControl_300"), MessageManager.ShowType.NORMAL);
				}
				else
				{
					MessageManager.Show(LanguageManager.GetWord("AuctionControl_400"), MessageManager.ShowType.NORMAL);
				}
				Singleton<AuctionMode>.Instance.UpdateAttentionInfo(auctionHouseAttentionMsg_71_.itemId, auctionHouseAttentionMsg_71_.type);
			}
			else
			{
				ErrorCodeManager.ShowError(auctionHouseAttentionMsg_71_.code);
			}
		}

		private void Fun_71_7(INetData receiveData)
		{
			AuctionHouseAttentionInfoMsg_71_7 auctionHouseAttentionInfoMsg_71_ = new AuctionHouseAttentionInfoMsg_71_7();
			auctionHouseAttentionInfoMsg_71_.read(receiveData.GetMemoryStream());
			Singleton<AuctionMode>.Instance.UpdateAttentionInfo(auctionHouseAttentionInfoMsg_71_.items);
		}

		private void Fun_71_8(INetData receiveData)
		{
			AuctionHouseTradeLogMsg_71_8 auctionHouseTradeLogMsg_71_ = new AuctionHouseTradeLogMsg_71_8();
			auctionHouseTradeLogMsg_71_.read(receiveData.GetMemoryStream());
			Singleton<AuctionMode>.Instance.UpdateRecordInfo(auctionHouseTradeLogMsg_71_.saleLog, auctionHouseTradeLogMsg_71_.buyLog);
		}

		private void Fun_71_9(INetData receiveData)
		{
			// The reply body is never read; any 71/9 reply clears the local record.
			Singleton<AuctionMode>.Instance.ClearRecord();
		}

		private void Fun_71_10(INetData receiveData)
		{
			AuctionHouseSaleOffMsg_71_10 auctionHouseSaleOffMsg_71_ = new AuctionHouseSaleOffMsg_71_10();
			auctionHouseSaleOffMsg_71_.read(receiveData.GetMemoryStream());
			if (auctionHouseSaleOffMsg_71_.code == 0)
			{
				MessageManager.Show(LanguageManager.GetWord("AuctionControl_500"), MessageManager.ShowType.NORMAL);
				Singleton<AuctionMode>.Instance.OffStallSuccess();
			}
			else
			{
				ErrorCodeManager.ShowError(auctionHouseSaleOffMsg_71_.code);
			}
		}

		private void Fun_71_11(INetData receiveData)
		{
			AuctionHouseSearchMsg_71_11 auctionHouseSearchMsg_71_ = new AuctionHouseSearchMsg_71_11();
			auctionHouseSearchMsg_71_.read(receiveData.GetMemoryStream());
			Singleton<AuctionMode>.Instance.UpdateSearchInfos(auctionHouseSearchMsg_71_.tag, auctionHouseSearchMsg_71_.type, auctionHouseSearchMsg_71_.subtype, auctionHouseSearchMsg_71_.filter, auctionHouseSearchMsg_71_.items);
		}

		private void Fun_71_12(INetData receiveData)
		{
			AuctionHouseSaleAgainMsg_71_12 auctionHouseSaleAgainMsg_71_ = new AuctionHouseSaleAgainMsg_71_12();
			auctionHouseSaleAgainMsg_71_.read(receiveData.GetMemoryStream());
			if (auctionHouseSaleAgainMsg_71_.code == 0)
			{
				MessageManager.Show(LanguageManager.GetWord("AuctionControl_600"), MessageManager.ShowType.NORMAL);
				// A successful relist reuses the same SellSuccess update as a first-time sale.
				Singleton<AuctionMode>.Instance.SellSuccess();
			}
			else
			{
				ErrorCodeManager.ShowError(auctionHouseSaleAgainMsg_71_.code);
			}
		}

		private void Fun_71_20(INetData receiveData)
		{
			AuctionHouseFilterInfoMsg_71_20 auctionHouseFilterInfoMsg_71_ = new AuctionHouseFilterInfoMsg_71_20();
			auctionHouseFilterInfoMsg_71_.read(receiveData.GetMemoryStream());
			Singleton<AuctionMode>.Instance.UpdateScreeningInfo(auctionHouseFilterInfoMsg_71_.typeInfo, auctionHouseFilterInfoMsg_71_.filter);
		}

		private void Fun_71_21(INetData receiveData)
		{
			AuctionHouseGoodsIdsMsg_71_21 auctionHouseGoodsIdsMsg_71_ = new AuctionHouseGoodsIdsMsg_71_21();
			auctionHouseGoodsIdsMsg_71_.read(receiveData.GetMemoryStream());
			Singleton<AuctionMode>.Instance.UpdateSellIds(auctionHouseGoodsIdsMsg_71_.list);
		}

		public void GetAuctionInfo(byte tag, byte type, byte subType, byte screening, byte order, byte page)
		{
			MemoryStream memoryStream = new MemoryStream();
			// Six byte fields are written in parameter order, so page can only request values 0 to
			// 255.
			Module_71.write_71_1(memoryStream, tag, type, subType, screening, order, page);
			AppNet.gameNet.send(memoryStream, 71, 1);
		}

		internal void GetScreening()
		{
			MemoryStream memoryStream = new MemoryStream();
			// Sends no body, since the sub-id alone identifies the request; the reply arrives at
			// Fun_71_20.
			AppNet.gameNet.send(memoryStream, 71, 20);
		}

		internal void GetAttentionInfo()
		{
			MemoryStream memoryStream = new MemoryStream();
			AppNet.gameNet.send(memoryStream, 71, 7);
		}

		internal void Buy(uint itemId)
		{
			// Sends directly when prompting is switched off or no password is set. Otherwise the
			// same message is built inside the AuctionPswVerify callback.
			if (Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw || !Singleton<AuctionMode>.Instance.isSetPsw)
			{
				MemoryStream memoryStream = new MemoryStream();
				Module_71.write_71_5(memoryStream, itemId, this.encrypt(Singleton<AuctionMode>.Instance.psw));
				AppNet.gameNet.send(memoryStream, 71, 5);
			}
			else
			{
				Singleton<AuctionPswVerify>.Instance.OpenView(new EventDelegate.Callback(delegate
				{
					MemoryStream memoryStream2 = new MemoryStream();
					Module_71.write_71_5(memoryStream2, itemId, this.encrypt(Singleton<AuctionMode>.Instance.psw));
					AppNet.gameNet.send(memoryStream2, 71, 5);
				}));
			}
		}

		internal void Attention(uint itemId, byte type)
		{
			// Opened here and closed by Fun_71_6 when the reply arrives.
			Singleton<WaitingView>.Instance.OpenView();
			MemoryStream memoryStream = new MemoryStream();
			Module_71.write_71_6(memoryStream, itemId, type);
			AppNet.gameNet.send(memoryStream, 71, 6);
		}

		internal void GetStallInfo()
		{
			MemoryStream memoryStream = new MemoryStream();
			AppNet.gameNet.send(memoryStream, 71, 2);
		}

		internal void ClearRecord()
		{
			MemoryStream memoryStream = new MemoryStream();
			// The reply is handled by Fun_71_9, which clears the local record without reading a
			// body.
			AppNet.gameNet.send(memoryStream, 71, 9);
		}

		internal void GetSellItemInfo(uint goodsId)
		{
			MemoryStream memoryStream = new MemoryStream();
			Module_71.write_71_3(memoryStream, goodsId);
			AppNet.gameNet.send(memoryStream, 71, 3);
		}

		internal void Sell(uint id, uint price)
		{
			// Same prompt rule as Buy; the reply goes to Fun_71_4.
			if (Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw || !Singleton<AuctionMode>.Instance.isSetPsw)
			{
				MemoryStream memoryStream = new MemoryStream();
				Module_71.write_71_4(memoryStream, id, price, this.encrypt(Singleton<AuctionMode>.Instance.psw));
				AppNet.gameNet.send(memoryStream, 71, 4);
			}
			else
			{
				Singleton<AuctionPswVerify>.Instance.OpenView(new EventDelegate.Callback(delegate
				{
					MemoryStream memoryStream2 = new MemoryStream();
					Module_71.write_71_4(memoryStream2, id, price, this.encrypt(Singleton<AuctionMode>.Instance.psw));
					AppNet.gameNet.send(memoryStream2, 71, 4);
				}));
			}
		}

		internal void GetSellIds()
		{
			MemoryStream memoryStream = new MemoryStream();
			AppNet.gameNet.send(memoryStream, 71, 21);
		}

		internal void GetAuctionRecord()
		{
			MemoryStream memoryStream = new MemoryStream();
			AppNet.gameNet.send(memoryStream, 71, 8);
		}

		public void GetBuyLimit()
		{
			MemoryStream memoryStream = new MemoryStream();
			AppNet.gameNet.send(memoryStream, 71, 22);
		}

		internal void Search(byte tag, uint goodsId)
		{
			MemoryStream memoryStream = new MemoryStream();
			Module_71.write_71_11(memoryStream, tag, goodsId);
			AppNet.gameNet.send(memoryStream, 71, 11);
		}

		internal void OffStall(uint id)
		{
			MemoryStream memoryStream = new MemoryStream();
			Module_71.write_71_10(memoryStream, id);
			AppNet.gameNet.send(memoryStream, 71, 10);
		}

		internal void OnAgain(uint id, uint price)
		{
			// Same prompt rule as Buy and Sell; the reply goes to Fun_71_12.
			if (Singleton<AuctionMode>.Instance.noMoreTipAuctionPsw || !Singleton<AuctionMode>.Instance.isSetPsw)
			{
				MemoryStream memoryStream = new MemoryStream();
				Module_71.write_71_12(memoryStream, id, price, this.encrypt(Singleton<AuctionMode>.Instance.psw));
				AppNet.gameNet.send(memoryStream, 71, 12);
			}
			else
			{
				Singleton<AuctionPswVerify>.Instance.OpenView(new EventDelegate.Callback(delegate
				{
					MemoryStream memoryStream2 = new MemoryStream();
					Module_71.write_71_12(memoryStream2, id, price, this.encrypt(Singleton<AuctionMode>.Instance.psw));
					AppNet.gameNet.send(memoryStream2, 71, 12);
				}));
			}
		}
	}
}
