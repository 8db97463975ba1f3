/*
 * Shows the recharge screen: a grid of purchasable diamond packs for the pay mode currently
 * selected in MallMainView, plus a VIP header with level, progress and bonus tips. Clicking a pack
 * turns its SysPay row into an SDKPayData request, which goes either to a MallMode server-order
 * call or straight to MySDKManager.SDKPay. A successful SDK result returns through PayComplete.
 * PayComplete appends the order to '#'-separated lists in LocalVarManager and calls a matching
 * Check*ConfirmOrder method, which sends every queued entry to the server as a module 45 message.
 * Entries leave the queues only through the Clear* methods. Init must run before updateView,
 * because the refresh methods use the widgets that Init looks up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Assets.Scripts.com.game.module.VIP;
using Assets.Plugins.SDKManager;
using com.game.Public.LocalVar;
using com.game.utils;
using com.game.module.login;
using com.game.manager;
using com.game.data;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.start;
using Com.Game.Module.Manager;
using LitJson;
using UnityEngine;
using com.game.Public.Message;
using com.game.vo;
using com.game.consts;
using Proto;
using MySDKManager = com.game.Main.MySDKManager;
using static com.game.AppNet;

namespace com.game.module.Mall
{
	class PayView : BaseView<PayView>
	{
		public UIScrollView scrollView;
		public UIGrid grid;
		public GameObject baseGridItem;
		UILabel lblRechargeTips;
		UILabel lblExpProgressValue;
		UISlider vipExpSplider;
		Button btnVip;
		UILabel DoubleReturnTitle;
		UIPanel payPanel;
		Button btnPay;
		GameObject payBg;
		UILabel vipTips;
		/// <summary>
		/// SysPay config rows keyed by id, loaded once in Init; GetPayList filters their values on
		/// every grid refresh.
		/// </summary>
		Dictionary<uint, System.Object> dic;
		/// <summary>
		/// Id of the last clicked pack, written by onItemClick and read back by confirmCallBack.
		/// </summary>
		uint idTemp;
		/// <summary>
		/// Pool of instantiated rows. resetGrid only ever adds to it, and hides rows beyond the
		/// current pack count.
		/// </summary>
		List<GameObject> itemList = new List<GameObject>();
		/// <summary>
		/// Separator for the persisted order lists; the Join calls rebuild those lists with the
		/// same '#'.
		/// </summary>
		private char[] spl = new char[]{'#'};
		
		public PayView()
		{
		}
		
		/// <summary>
		/// Empty by default; GoToPay1 copies it into SDKPayData.channel unchanged.
		/// </summary>
		public string PayChannel = string.Empty;
		
		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}
		
		protected override void Init()
		{
			dic = BaseDataMgr.instance.GetDicByType<SysPay>();
			DoubleReturnTitle = NGUITools.FindInChild<UILabel>(gameObject, "title");
			// The title wording depends on the region build; under TW_CHECK the Xinma builds fall
			// back to the default text.
			if (GameConst.IsFantiVer())
			{
				DoubleReturnTitle.text = LanguageManager.GetWord("PayView_3200");
			}
			else if (GameConst.IsXinmaZh() || GameConst.IsXinmaEn())
			{
				if (GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK)
				{
					DoubleReturnTitle.text = LanguageManager.GetWord("PayView_3300");
				}
				else
				{
					DoubleReturnTitle.text = LanguageManager.GetWord("PayView_200");
				}
			}
			else
			{
				DoubleReturnTitle.text = LanguageManager.GetWord("PayView_200");
			}
			payPanel = NGUITools.FindInChild<UIPanel>(gameObject, "scrollView");
			scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "scrollView");
			grid = NGUITools.FindInChild<UIGrid>(gameObject, "scrollView/grid");
			baseGridItem = NGUITools.FindChild(gameObject, "scrollView/1");
			itemList.Clear();
			lblRechargeTips = FindInChild<UILabel>("vip/recharge_tips");
			lblExpProgressValue = FindInChild<UILabel>("vip/exp_progress_bar/progress_value");
			vipExpSplider = FindInChild<UISlider>("vip/exp_progress_bar");
			btnVip = FindInChild<Button>("vip/btn_vip");
			vipTips = FindInChild<UILabel>("vip/vipTips");
			btnVip.onClick = onBtnVipClick;
			// Every grid.Reposition also resets the scroll view, so a refilled list starts from
			// its origin.
			grid.onReposition = new UIGrid.OnReposition(scrollView.ResetPosition);
			if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
				FindChild("vip").SetActive(false);
			btnPay = FindInChild<Button>("bg/btn_pay");
			payBg = FindChild("bg");
			// The background holding the single pay button stays hidden; resetGrid shows it only
			// for IsBeimeiEn.
			payBg.SetActive(false);
			btnPay.onClick = onBtnPayClick;
			UpdateTitleVisible();
		}

		/// <summary>
		/// Before the first-pay state is cleared, the title is hidden and the list gets a 375-high
		/// clip placed 12 units higher. Once it is cleared, the title shows and the clip shrinks to
		/// 344 to make room.
		/// </summary>
		void UpdateTitleVisible()
		{
			if(!Singleton<MallMode>.Instance.IsFirstPay)
			{
				NGUITools.SetActive(DoubleReturnTitle, true);
				payPanel.baseClipRegion = new Vector4(0, 0, 740, 344);
				payPanel.transform.localPosition = new Vector3(36, -34, 0);
			}
			else
			{
				NGUITools.SetActive(DoubleReturnTitle, false);
				payPanel.baseClipRegion = new Vector4(0, 0, 740, 375);
				payPanel.transform.localPosition = new Vector3(36, -22, 0);
			}
		}
		
		protected override void HandleAfterOpenView ()
		{
			updateView();
		}
		public override void RegisterUpdateHandler ()
		{
			Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
			Singleton<VIPModel>.Instance.dataUpdated += DataUpdated; // vip update
			Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
		}
		
		public override void CancelUpdateHandler ()
		{
			Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<VIPModel>.Instance.dataUpdated -= DataUpdated; // vip update
			Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
		}
		
		protected override void HandleBeforeCloseView()
		{
			
		}
		
		/// <summary>
		/// Each sender and code pair is checked on its own: UPDATE_PAY_INFO rebuilds everything, a
		/// VIP update refreshes only the header, and UPDATE_FIRST_PAY_INFO rebuilds only the grid.
		/// </summary>
		public override void DataUpdated (object sender, int code)
		{
			if (sender == Singleton<MallMode>.Instance)
			{
				if (code == ((MallMode)sender).UPDATE_PAY_INFO)
				{
					updateView();
				}
			}
			if (sender == Singleton<VIPModel>.Instance)
			{
				if (code == VIPModel.UPDATE_VIP_INFO)
				{
					updateVipInfo();
				}
			}
			
			if ( sender == Singleton<MallMode>.Instance ) 
			{
				if ( code == ((MallMode)sender).UPDATE_FIRST_PAY_INFO) 
				{
					resetGrid ();
				}
			}
		}
		
		public void updateView()
		{
			resetGrid();
			updateVipInfo();
		}

		private void updateVipInfo()
		{
			// Assumes VIP levels run from 0 to n, so with 16 SysVipInfoVo entries the maximum is
			// 15.
			int MAX_VIP_LEVEL = BaseDataMgr.instance.GetDicByType<SysVipInfoVo>().Values.Count - 1;
			uint vipLev = Singleton<VIPModel>.Instance.vipLevel;
			uint exp = Singleton<VIPModel>.Instance.exp;
			btnVip.label.text = vipLev.ToString();
			NGUITools.SetActive(vipTips,!GameConfig.IS_BANSHU);
			// The tip format takes a VIP level and a diamond multiplier.
			string tips = "[279800]" + LanguageManager.GetWord("PayView_500");
			// The max-level check reads MeVo.instance.vip, while the other branch works from
			// VIPModel.vipLevel.
			if (MeVo.instance.vip == MAX_VIP_LEVEL)
			{
				lblRechargeTips.text = LanguageManager.GetWord("PayView_2500");
				vipExpSplider.value = 1;
				lblExpProgressValue.text = null;
				SysVipInfoVo vipInfo = BaseDataMgr.instance.GetVIPInfoVo(MeVo.instance.vip);
				if(vipInfo.diam_bonus == 0)
				{
					vipTips.text = null;
				}
				else
				{
					// diam_bonus is in ten-thousandths: a bonus of 500 gives (10000 + 500) *
					// 0.0001 = 1.05.
					vipTips.text = string.Format(tips,MeVo.instance.vip, (10000 + vipInfo.diam_bonus) * 0.0001f);
				}
			}
			else
			{
				// Progress is measured against the next level's exp requirement.
				SysVipInfoVo infoVo = BaseDataMgr.instance.GetVIPInfoVo(vipLev + 1);
				//似乎无用
				uint last_exp = (uint)infoVo.exp - exp;
				uint dollar = last_exp * 20;
				uint diamond = last_exp;
				// For example, exp 150 against a requirement of 600 gives a slider value of 0.25
				// and the label "150/600".
				float value = exp / (float)infoVo.exp != 0 ? exp / (float)infoVo.exp : 0;
				// The shown amount is the remaining exp, so in the example above the label asks
				// for 450 diamonds.
				lblRechargeTips.text = LanguageManager.GetWord("PayView_300") + ColorConst.Color1Text(diamond.ToString()) + LanguageManager.GetWord("PayView_400") + (vipLev + 1);
				vipExpSplider.value = value;
				lblExpProgressValue.text = string.Format("{0}/{1}", exp, infoVo.exp);
				// Below level 10 the tip always advertises level 10's bonus; from level 10 up it
				// shows the next level's bonus.
				if(vipLev >= 10)
				{
					if(infoVo.diam_bonus == 0)
					{
						vipTips.text = null;
					}
					else
					{
						vipTips.text = string.Format(tips,vipLev + 1, (10000 + infoVo.diam_bonus) * 0.0001f);
					}
				}
				else
				{
					SysVipInfoVo ten = BaseDataMgr.instance.GetVIPInfoVo(10);
					if(ten.diam_bonus == 0)
					{
						vipTips.text = null;
					}
					else
					{
						vipTips.text = string.Format(tips, 10, (10000 + ten.diam_bonus) * 0.0001f);
					}
				}
			}
		}

		void resetGrid()
		{
			// This build shows only the single pay button and leaves any existing rows untouched.
			if (GameConst.IsBeimeiEn())
			{
				payBg.SetActive(true);
				return;
			}
			payBg.SetActive(false);
			List<SysPay> payInfos = GetPayList();
			// Surplus pooled rows are hidden before the active ones are refilled.
			for(int i = 0; i < itemList.Count; i++)
			{
				itemList[i].SetActive(i < payInfos.Count);
			}
			for (int i = 0; i < payInfos.Count; i++)
			{
				SysPay info = payInfos[i];
				GameObject item;
				if (i < itemList.Count)
				{
					item = itemList[i];
				}
				else
				{
					// New rows are clones of the template, activated explicitly and kept in the
					// pool for later refreshes.
					item = UnityEngine.Object.Instantiate(baseGridItem) as GameObject;
					item.SetActive(true);
					itemList.Add(item);
				}
				// The row name joins pay mode and price, e.g. mode 1 at 30 gives "1_30".
				item.name = info.pay_mode + "_" + info.money;
				item.transform.parent = grid.transform;
				item.transform.localPosition = Vector3.zero;
				item.transform.localScale = Vector3.one;
				initGridItem(item, info);
			}

			// Repositioning also fires onReposition, which resets the scroll view.
			grid.Reposition();
		}

		/// <summary>
		/// Keeps only packs of the selected pay mode. A type 2 pack is held back while month-card
		/// days remain and appended last, so it moves to the bottom of the list. The rest follow
		/// dictionary enumeration order.
		/// </summary>
		List<SysPay> GetPayList()
		{
			List<SysPay> result = new List<SysPay>();
			SysPay nullPay = null;
			foreach (SysPay pay in dic.Values)
			{
				int mode = MallMainView.currSelectPayMode;
				if (pay.pay_mode != mode)
					continue;
				if (pay.type == 2 && Singleton<MallMode>.Instance.mouthCardLeftDay > 0)
				{
					nullPay = pay;
					continue;
				}

				result.Add(pay);
			}
			if (nullPay != null)
				result.Add(nullPay);
			return result;
		}

		void initGridItem(GameObject item, SysPay info)
		{
			// The "tj" marker shows only when hot is nonzero.
			NGUITools.FindChild(item, "tj").SetActive(info.hot == 0 ? false : true);
			ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item")).initContainer();
			// The icon's collider is turned off, leaving the row's Button as the click target.
			container.GetComponent<BoxCollider>().enabled = false;
			UISprite icon = NGUITools.FindInChild<UISprite>(container.gameObject, ItemContainer.IC_ICON);
			icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			icon.spriteName = info.icon.ToString();

			UISprite bg = NGUITools.FindInChild<UISprite>(container.gameObject, ItemContainer.IC_COLOR_BORDER);
			bg.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
			bg.spriteName = "frame_item_O";

			UILabel textName = NGUITools.FindInChild<UILabel>(item, "name");
			UILabel textPrice = NGUITools.FindInChild<UILabel>(item, "price");
			UIGrid grid = NGUITools.FindInChild<UIGrid>(item, "grid");
			UILabel desc = NGUITools.FindInChild<UILabel>(item, "grid/desc");
			UILabel count = NGUITools.FindInChild<UILabel>(item, "grid/count");
			UISprite doubleFlag = NGUITools.FindInChild<UISprite>(item, "doubleFlag");
			// Default name; the type 2 branch overwrites it.
			textName.text = string.Format("[4e321e]{0}[-]", info.diamond + LanguageManager.GetWord("PayView_600"));
			textPrice.text = StringUtils.showRMB(info.money);
			desc.color = Color.white;
			NGUITools.SetActive(desc, true);
			count.text = string.Empty;
			NGUITools.SetActive(count, false);
			NGUITools.SetActive(doubleFlag, false);
			// Type 2 rows get their own name and description, a double flag once the first-pay
			// state is cleared, and no diamond count line.
			if(info.type == 2)
			{
				textName.text = string.Format("[4e321e]{0}[-]", string.Format(LanguageManager.GetWord("PayView_800"), info.diamond));
				desc.text = string.Format("[279800]{0}[-]", LanguageManager.GetWord("PayView_1000"));
				if(!Singleton<MallMode>.Instance.IsFirstPay)
				{
					NGUITools.SetActive(doubleFlag, true);
				}
			}
			else
			{
				// True when this price is in MallMode.moneyList. The price goes through ToString
				// and uint.Parse, which throws for a negative money value.
				bool hasBuyed = Singleton<MallMode>.Instance.moneyList != null && Singleton<MallMode>.Instance.moneyList.Contains(uint.Parse(info.money.ToString()));
				int diamond = info.diamond;
				desc.text = string.Empty;
				if(!GameConfig.IS_BANSHU)
				{
					SysVipInfoVo vipInfo = BaseDataMgr.instance.GetVIPInfoVo(MeVo.instance.vip);
					// The VIP bonus is proportional: diam_bonus 500 on 600 diamonds gives
					// Convert.ToInt32(30.0) = 30 extra.
					int dollarBonus = Convert.ToInt32(vipInfo.diam_bonus * info.diamond * 0.0001f);
					diamond = diamond + dollarBonus;
					if(vipInfo.diam_bonus > 0)
					{
						desc.text = string.Format("[279800]" + LanguageManager.GetWord("PayView_2600"),MeVo.instance.vip, dollarBonus);
					}
				}
				// Only one extra applies, in this order: a doubled base while the first-pay state
				// is cleared, then doublebonus for a price not bought yet, then the plain bonus.
				if(!Singleton<MallMode>.Instance.IsFirstPay)
				{
					diamond += info.diamond;
					NGUITools.SetActive(doubleFlag, true);
				}
				else if(!hasBuyed && info.doublebonus > 0)
				{
					//首充第一次充值额度翻倍
					diamond += info.doublebonus;

					desc.text += "[279800]" + LanguageManager.GetWord("PayView_1100") + info.doublebonus + LanguageManager.GetWord("PayView_1200");
				}
				else if (info.bonus > 0)
				{
					//赠送钻石
					diamond += info.bonus;
					desc.text += ColorConst.Color2Text(LanguageManager.GetWord("PayView_1300") + info.bonus + LanguageManager.GetWord("PayView_1400"));
				}

				// The total adds base, VIP bonus and the chosen extra, e.g. 600 + 30 + 600 = 1230.
				count.text = LanguageManager.GetWord("PayView_2700") + diamond;
				NGUITools.SetActive(count, true);
			}

			grid.Reposition();

			// The closure captures this row's SysPay, and reassigning onClick replaces the handler
			// of a reused row.
			item.GetComponent<Button>().onClick = delegate(GameObject obj) { onItemClick(info.unikey); };
		}

		void onBtnVipClick(GameObject go)
		{
			MallMainView.Instance.CloseView();
			VIPView.Instance.OpenView();
		}
		
		/// <summary>
		/// Used by the single-button layout; it is gated on PaymentOpened and sends fixed values.
		/// </summary>
		void onBtnPayClick(GameObject go)
		{
			if(!LoginMode.Instance.PaymentOpened)
			{
				MessageManager.ShowError(LanguageManager.GetWord("PayView_2800"));
				return;
			}
			
			GoToPay(10, 10, "100", LanguageManager.GetWord("PayView_3100"));
		}
		
		/// <summary>
		/// Month-card purchases are refused while more than 3 days remain; otherwise the id is
		/// stored and the payment starts.
		/// </summary>
		void onItemClick(uint id)
		{
			if(!LoginMode.Instance.PaymentOpened)
			{
				MessageManager.ShowError(LanguageManager.GetWord("PayView_3000"));
				return;
			}
			
			SysPay info = BaseDataMgr.instance.GetDataById<SysPay>(id);

			if (info.type == 2 && Singleton<MallMode>.Instance.mouthCardLeftDay > 3)
			{
				MessageManager.Show(LanguageManager.GetWord("PayView_1500"), MessageManager.ShowType.NORMAL);
				return;
			}

			int amount = info.money;
			int money = info.diamond;
			string productName = string.Empty;
			if(info.type == 2)
			{
				productName = string.Format(LanguageManager.GetWord("PayView_1601"), amount);
			}
			else
			{
				productName = string.Format(LanguageManager.GetWord("PayView_1600"), amount, money);
			}
			idTemp = id;
			confirmCallBack();
		}

		/// <summary>
		/// Android-only purchase request with amount 0 and productNum "10", refused in debug
		/// builds.
		/// </summary>
		public void TestPay()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				if(AppStart.IsDebug())
				{
					MessageManager.ShowError(LanguageManager.GetWord("PayView_1700"));
					return;
				}
				SDKPayData data = new SDKPayData();
				data.amount = 0;
				data.serverId = MeVo.instance.serverId.ToString();
				data.serverName = LoginMode.Instance.serverName;
				data.zoneId = MeVo.instance.qqZoneId.ToString();
				data.roleId = MeVo.instance.Id.ToString();
				data.extInfo = LoginMode.Instance.PayExtentInfo;
				data.extInfo2 = MeVo.instance.accountName;
				if (GameConst.IsIdPlayTw())
				{
					data.extInfo3 = (MeVo.instance.Level >= 30) ? "1" : "0";
					data.extInfo2 = "false";
				}
				data.productNum = "10";
				data.roleLevel = MeVo.instance.Level.ToString();
				data.productName = LanguageManager.GetWord("PayView_1800");
				data.roleName = MeVo.instance.Name;
				if (GameConst.IsEngMob())
				{
					data.extInfo = "USD";
				}
				data.sandboxMode = GameConfig.SandboxPayMode;
				// The callback is set before dispatch so the SDK result reaches PayComplete.
				MySDKManager.payCallback = PayComplete;

				// These two SDK types request an order from the server through MallMode; all
				// others call the SDK directly.
				if (MySDKManager.SDKType == "000033" || MySDKManager.SDKType == "000021")
				{
					MallMode.Instance.ApplyPayOrderInfo(data);
				}
				else
				{
					MySDKManager.SDKPay(data);
				}
			}
		}

		/// <summary>
		/// Re-reads the stored row. The id travels in the amount slot, the price in money, and the
		/// diamond count as productNum.
		/// </summary>
		void confirmCallBack()
		{
			SysPay info = BaseDataMgr.instance.GetDataById<SysPay>(idTemp);
			GoToPay((int)idTemp, info.money, info.diamond.ToString(), info.name);
		}

		/// <summary>
		/// Only retCode "0" is handled. Each success is queued in persistent storage before the
		/// confirmation is sent, and every Check call resends the whole queue.
		/// </summary>
		public void PayComplete(JsonData data)
		{
			string code = data["retCode"].ToString();
			string price = data["saveNum"].ToString();
			if (code == "0")
			{
				if(GameConst.IsYingYongBao())
				{
					// The local order id combines the role id with server time formatted down to
					// seconds.
					string orderId = string.Format("pay-{0}-{1:yyyyMMddHHmmss}",MeVo.instance.Id,TimeUtil.GetTime(ServerTime.Instance.Timestamp));
					string orderList = LocalVarManager.GetString("Tencent_Pay_Order_List", string.Empty);
					// Appends with a separator only when the list is non-empty: "" becomes "a",
					// and "a" becomes "a#b". Order and money lists grow in step, so index i pairs
					// them.
					orderList = orderList + (orderList == string.Empty ? string.Empty : "#") + orderId;
					LocalVarManager.SetString("Tencent_Pay_Order_List", orderList);
					
					string moneyList = LocalVarManager.GetString("Tencent_Pay_Money_List", string.Empty);
					moneyList = moneyList + (moneyList == string.Empty ? string.Empty : "#") + price;
					LocalVarManager.SetString("Tencent_Pay_Money_List", moneyList);
					CheckTencentConfirmOrder();
				}
				// For these three SDK types, the result's channel field picks the queue.
				if (MySDKManager.SDKType == "004002" || MySDKManager.SDKType == "004001" || MySDKManager.SDKType == "004003")
				{
					string channel = data["channel"].ToString();
					if (channel == "google")
					{
						string orderId = data["orderid"].ToString();
						string extdata = data["extdata"].ToString();
						string token = data["token"].ToString();
						string sku = data["productid"].ToString();
						string orderList = LocalVarManager.GetString("Google_Pay_Order_List", string.Empty);
						// The queue holds extdata; the order id, token and sku are stored under
						// keys suffixed with that extdata.
						orderList = orderList + (orderList == string.Empty ? string.Empty : "#") + extdata;
						LocalVarManager.SetString("Google_Pay_Order_List", orderList);
						LocalVarManager.SetString("Google_Extdata_" + extdata, orderId);
						LocalVarManager.SetString("Google_Token_" + extdata, token);
						LocalVarManager.SetString("Google_Sku_" + extdata, sku);
						Debug.LogWarning("paycomplete google:" + orderList);
						CheckGoogleConfirmOrder();
					}
					else if (channel == "one")
					{
						string orderId = data["orderid"].ToString();
						string orderList = LocalVarManager.GetString("One_Pay_Order_List", string.Empty);
						orderList = orderList + (orderList == string.Empty ? string.Empty : "#") + orderId;
						LocalVarManager.SetString("One_Pay_Order_List", orderList);
						Debug.LogWarning("paycomplete one:" + orderList);
						CheckOneConfirmOrder();
					}
				}
			}
		}

		/// <summary>
		/// Each queued order expects a receipt file "one_" plus the order id in persistentDataPath;
		/// File.ReadAllText throws if it is absent. The receipt is sent as message 45/33.
		/// </summary>
		public void CheckOneConfirmOrder()
		{
			string orderList = LocalVarManager.GetString("One_Pay_Order_List", string.Empty);
			string[] orderArray = orderList.Split(spl, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0;i < orderArray.Length; i ++)
			{
				MemoryStream ms = new MemoryStream();
				Debug.LogWarning("CheckOneConfirmOrder:" + orderArray[i]);
				string receipt = File.ReadAllText(Application.persistentDataPath + "/one_" + orderArray[i]);
				Module_45.write_45_33(ms, orderArray[i], receipt);
				gameNet.send(ms, 45, 33);
			}
		}

		/// <summary>
		/// Sends extdata, sku, token and the SDK order id, in that order, as message 45/31. The
		/// local named orderId is read from the Google_Extdata_ key, which PayComplete filled with
		/// the SDK order id.
		/// </summary>
		public void CheckGoogleConfirmOrder()
		{
			string orderList = LocalVarManager.GetString("Google_Pay_Order_List", string.Empty);
			string[] orderArray = orderList.Split(spl, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < orderArray.Length; i ++)
			{
				Debug.LogWarning("CheckGoogleConfirmOrder:" + orderArray[i]);
				List<string> plist = new List<string>();
				string orderId = LocalVarManager.GetString("Google_Extdata_" + orderArray[i], string.Empty);
				string sku = LocalVarManager.GetString("Google_Sku_" + orderArray[i], string.Empty);
				string token = LocalVarManager.GetString("Google_Token_" + orderArray[i], string.Empty);
				plist.Add(orderArray[i]);
				plist.Add(sku);
				plist.Add(token);
				plist.Add(orderId);
				MemoryStream ms = new MemoryStream();
				Module_45.write_45_31(ms, plist);
				gameNet.send(ms, 45, 31);
			}
		}

		/// <summary>
		/// Walks backwards so RemoveAt never skips an element; every matching entry is removed,
		/// then its three per-order keys are cleared.
		/// </summary>
		public void ClearGoolgeOrder(string orderId)
		{
			string orderList = LocalVarManager.GetString("Google_Pay_Order_List", string.Empty);
			string[] orderArray = orderList.Split(spl, StringSplitOptions.RemoveEmptyEntries);
			List<string> temp = new List<string>(orderArray);
			for (int i = temp.Count - 1;i >= 0; i --)
			{
				if (temp[i] == orderId)
				{
					temp.RemoveAt(i);
				}
			}
			orderArray = temp.ToArray();
			string order = string.Join("#", orderArray);
			LocalVarManager.SetString("Google_Pay_Order_List", order);
			LocalVarManager.Clear("Google_Extdata_" + orderId);
			LocalVarManager.Clear("Google_Sku_" + orderId);
			LocalVarManager.Clear("Google_Token_" + orderId);
		}

		
		/// <summary>
		/// Removes the order from the queue and deletes its receipt file.
		/// </summary>
		public void ClearOneOrder(string orderId)
		{
			string orderList = LocalVarManager.GetString("One_Pay_Order_List", string.Empty);
			string[] orderArray = orderList.Split(spl, StringSplitOptions.RemoveEmptyEntries);
			List<string> temp = new List<string>(orderArray);
			for (int i = temp.Count - 1;i >= 0; i --)
			{
				if (temp[i] == orderId)
				{
					temp.RemoveAt(i);
				}
			}
			orderArray = temp.ToArray();
			string order = string.Join("#", orderArray);
			LocalVarManager.SetString("One_Pay_Order_List", order);
			File.Delete(Application.persistentDataPath + "/one_" + orderId);
		}

		/// <summary>
		/// Order and money lists are read pairwise by index, and each money entry is parsed as uint
		/// for message 45/30.
		/// </summary>
		public void CheckTencentConfirmOrder()
		{
			if(!GameConst.IsYingYongBao())
				return;
			string orderList = LocalVarManager.GetString("Tencent_Pay_Order_List", string.Empty);
			string moneyList = LocalVarManager.GetString("Tencent_Pay_Money_List", string.Empty);
			string[] orderArray = orderList.Split(spl, StringSplitOptions.RemoveEmptyEntries);
			string[] moneyArray = moneyList.Split(spl, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0;i < orderArray.Length; i ++)
			{
				MemoryStream ms = new MemoryStream();
				Debug.LogWarning("CheckTencentConfirmOrder:" + orderArray[i] + "," + moneyArray[i]);
				Module_45.write_45_30(ms, orderArray[i], uint.Parse(moneyArray[i]));
				gameNet.send(ms, 45, 30);
			}
		}

		/// <summary>
		/// OpenWrite does not truncate and starts at position 0, so moving Position to Length makes
		/// each call append. Failures are printed, and finally closes the stream in both cases.
		/// </summary>
		void SaveLogFile(string msg)
		{   
			FileStream fs = null;
			string fileName = AssetManager.persistentDataPath + "/log.txt";
			Encoding encoding = System.Text.Encoding.UTF8; 
			byte[] bytes = encoding.GetBytes(msg);
			try
			{                
				fs = File.OpenWrite(fileName);
				fs.Position = fs.Length;
				fs.Write(bytes, 0, bytes.Length);
				return;
			}
			catch (Exception e)
			{               
				Console.WriteLine(LanguageManager.GetWord("PayView_2400"), e.ToString());
				return;
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
		}

		/// <summary>
		/// Removes only the first match, from both lists at the same index, so the order/money
		/// pairing is kept.
		/// </summary>
		public void ClearTencentOrder(string orderId)
		{
			string orderList = LocalVarManager.GetString("Tencent_Pay_Order_List", string.Empty);
			string moneyList = LocalVarManager.GetString("Tencent_Pay_Money_List", string.Empty);
			string[] orderArray = orderList.Split(spl, StringSplitOptions.RemoveEmptyEntries);
			string[] moneyArray = moneyList.Split(spl, StringSplitOptions.RemoveEmptyEntries);
			List<string> temp = new List<string>(orderArray);
			List<string> temp1 = new List<string>(moneyArray);
			for (int i = 0; i < temp.Count; i ++)
			{
				if (temp[i] == orderId)
				{
					temp.RemoveAt(i);
					temp1.RemoveAt(i);
					break;
				}
			}
			orderArray = temp.ToArray();
			moneyArray = temp1.ToArray();
			string order = string.Join("#", orderArray);
			string money = string.Join("#", moneyArray);
			LocalVarManager.SetString("Tencent_Pay_Order_List", order);
			LocalVarManager.SetString("Tencent_Pay_Money_List", money);
		}

		/// <summary>
		/// For these SDK types, inventory results come back through PayComplete, so pending
		/// purchases follow the normal confirmation path.
		/// </summary>
		public void GetOrderList()
		{
			if (SDKType.GetValue() == "001003" || SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH2 || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH3 || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH4 || MySDKManager.SDKType == GameConst.SDK_OFFICIAL_ENGLISH5)
			{
				EngAndroidSDKManager.GetInstance().payCallback = PayComplete;
				EngAndroidSDKManager.GetInstance().QueryInventory();
			}
		}

		/// <summary>
		/// The listed English SDK types return without requesting anything; all others go on to
		/// GoToPay1.
		/// </summary>
		public void GoToPay(int amount, int money, string productNum, string productName, bool IsTouzi = false)
		{
			if (SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH || SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH2 || SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH3 ||
			    SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH4 || SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH5 || SDKType.GetValue() == GameConst.SDK_TCL_ENG || SDKType.GetValue() == GameConst.SDK_APUS_ENG)
			{
				return;
			}
			else
			{
				GoToPay1(amount, money, productNum, productName, IsTouzi);
			}
		}
		
		/// <summary>
		/// Refuses debug builds and every platform other than iPhone and Android. It fills
		/// SDKPayData from the player and login state, then routes it by SDK type.
		/// </summary>
		public void GoToPay1(int amount, int money, string productNum, string productName, bool IsTouzi)
		{
			if(AppStart.IsDebug())
			{
				MessageManager.ShowError(LanguageManager.GetWord("PayView_1900"));
				return;
			}
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				SDKPayData data = new SDKPayData();
				data.amount = money;
				data.serverId = MeVo.instance.serverId.ToString();
				data.serverName = LoginMode.Instance.serverName;
				// The product id is looked up from the price through MallMode.GetGoodsCode.
				data.productId = MallMode.Instance.GetGoodsCode(money);
				data.zoneId = MeVo.instance.qqZoneId.ToString();
				data.roleId = MeVo.instance.Id.ToString();
				data.roleLevel = MeVo.instance.Level.ToString();
				data.roleName = MeVo.instance.Name;
				data.productNum = productNum;
				data.productName = productName;
				data.extInfo = LoginMode.Instance.PayExtentInfo;
				data.extInfo2 = MeVo.instance.accountName;
				if (GameConst.IsIdPlayTw())
				{
					// Level 30 or higher sends "1"; IsTouzi is sent as "True" or "False".
					data.extInfo3 = (MeVo.instance.Level >= 30) ? "1" : "0";
					data.extInfo2 = IsTouzi.ToString();
				}
				if (GameConst.IsQuickAndroid())
				{
					// "1" when the price exceeds GameConfig.IpayMoney.
					data.extInfo3 = money > GameConfig.IpayMoney ? "1" : "0";
				}
				data.payMode = MallMainView.currSelectPayMode;
				data.sandboxMode = GameConfig.SandboxPayMode;
				data.channel = PayChannel;
				if (GameConst.IsEngMob())
				{
					data.extInfo = "USD";
				}
				MySDKManager.payCallback = PayComplete;
				// Routing is checked in this order: two SDK types, then IsIappPay, then U8, and
				// finally the direct SDK call.
				if (MySDKManager.SDKType == "000033" || MySDKManager.SDKType == "000021")
				{
					MallMode.Instance.ApplyPayOrderInfo(data);
				}
				else if(GameConst.IsIappPay())
				{
					MallMode.Instance.ApplyIPayOrderInfo(data);
				}
				else if (MySDKManager.SDKType == GameConst.SDK_U8_HUASHENG)
				{
					MallMode.Instance.ApplyU8SDKInfo(data);
				}
				else
				{
					MySDKManager.SDKPay(data);
				}
			}
			else
			{
				MessageManager.ShowError(LanguageManager.GetWord("PayView_2200"));
				return;
			}
		}
	}
}
