/*
 * Hosts the mall window with a first-pay tab and one or two recharge tabs, and switches between
 * the PayView and FirstPayView singletons that live inside it. OpenView stores an OpenType that
 * Init reads to decide which tabs show and which one starts selected. initPayTab maps each visible
 * recharge toggle to a pay-mode number, and onToggleChange copies the selected one into the static
 * currSelectPayMode before opening or refreshing PayView. MallMode data events refresh the
 * first-pay reminder and close the window once the first-pay reward is collected.
 */
using System.Collections.Generic;


using UnityEngine;



using com.game.vo;
using com.game.module.test;
using com.game.utils;
using com.game.module.map;
using PCustomDataType;
using com.game.module.effect;
using com.game.data;
using com.game.manager;
using com.game;
using com.game.module.login;


namespace com.game.module.Mall
{
	class MallMainView : BaseView<MallMainView>
	{
		public override string url {
			get {
				return "UI/Mall/MallView.assetbundle";
			}
		}

		public override ViewLayer layerType {
			get { 
				return ViewLayer.MiddleLayer;	
			}
		}

		public override bool IsShowMoney {
			get { 
				return true;
			}
		}

		public override bool isDestroy {
			get {
				return true;
			}
		}

		public override void Destroy ()
		{
			Singleton<PayView>.Instance.Clear ();
			Singleton<FirstPayView>.Instance.Clear ();
		}

		private Button btn_close;
		public UIToggle btn_pay;
		public UIToggle btn_firstpay;
		public UIToggle btn_otherPay;
		private UIGrid grid;
		UILabel labTitle;
		UISprite hhhd_firstpay;
		private  OpenType openType = OpenType.FirstPay;
		
		protected override void Init ()
		{
			btn_close = NGUITools.FindInChild<Button> (gameObject, "btn_close");
			grid = NGUITools.FindInChild<UIGrid> (gameObject, "function/grid");
			btn_firstpay = NGUITools.FindInChild<UIToggle> (grid.gameObject, "0btn_menu_firstpay");
			btn_pay = NGUITools.FindInChild<UIToggle> (grid.gameObject, "1btn_menu_chongzhi");
			// The second recharge tab is a relabeled clone of btn_pay under the same parent;
			// initPayTab decides whether it is shown.
			btn_otherPay = NGUITools.AddChild (btn_pay.transform.parent.gameObject, btn_pay.gameObject).GetComponent<UIToggle> ();
			btn_otherPay.FindInChild<UILabel> ("hightlight/label").text = LanguageManager.GetWord ("MallMainView_400");
			btn_otherPay.FindInChild<UILabel> ("background/label").text = LanguageManager.GetWord ("MallMainView_500");
			labTitle = this.FindInChild<UILabel> ("bg/title_bg/title");
			hhhd_firstpay = NGUITools.FindInChild<UISprite> (btn_firstpay.gameObject, "hhhd");
			NGUITools.SetActive (hhhd_firstpay, false);
			Singleton<PayView>.Instance.gameObject = FindChild ("pay");
			Singleton<FirstPayView>.Instance.gameObject = FindChild ("firstpay");
			Singleton<FirstPayView>.Instance.gameObject.SetActive (false);
			// The first-pay tab is hidden once its reward has been collected or when the window
			// was opened as onlyPay.
			btn_firstpay.SetActive (Singleton<MallMode>.Instance.firstPayStatus != MallMode.FirstPayStatus.HASGET && openType != OpenType.onlyPay);
			btn_pay.SetActive(Singleton<LoginMode>.Instance.PaymentOpened);

			initPayTab ();
			switch (openType) {
			case OpenType.FirstPay:
				if (btn_firstpay.gameObject.activeInHierarchy) {
					btn_firstpay.value = true;
				} else {
					// When the first-pay tab is hidden, the recharge tab is marked to start
					// selected instead.
					btn_pay.startsActive = true;
				}
				break;
			case OpenType.Pay:
			case OpenType.onlyPay:
				btn_pay.value = true;
				break;
			}
			grid.Reposition ();
		}

		public void SetFirstPayText(string text)
		{
			UILabel[] labs = btn_firstpay.GetComponentsInChildren<UILabel> ();
			foreach(UILabel lab in labs)
			{
				lab.text = text;
			}
		}
		
		/// <summary>
		/// Filled by initPayTab; its values are the pay-mode numbers that onToggleChange copies
		/// into currSelectPayMode.
		/// </summary>
		Dictionary<UIToggle,int> modeDic = new Dictionary<UIToggle, int>();
		public static int currSelectPayMode;

		private void initPayTab ()
		{
			btn_pay.SetActive (false);
			btn_otherPay.SetActive (false);
			// With mode 1000, G_PAY_MODE picks the tabs: Contain_Other shows both, mapped to 1000
			// and 1200; NORMAL shows btn_pay as 1000; ONLY_OTHER shows btn_pay as 1200; any other
			// value leaves both hidden. Any other mode shows only btn_pay, mapped to that mode.
			if (GameConfig.Money_Pay_MODE == 1000) {
				switch (GameConfig.G_PAY_MODE) {
				case GOOGLE_PAY_MODE.Contain_Other:
					btn_pay.SetActive (true);
					btn_otherPay.SetActive (true);
					modeDic.Add (btn_pay, GameConfig.Money_Pay_MODE);
					modeDic.Add (btn_otherPay, 1200);
					break;
				case GOOGLE_PAY_MODE.NORMAL:
					btn_pay.SetActive (true);
					modeDic.Add (btn_pay, 1000);
					break;
				case GOOGLE_PAY_MODE.ONLY_OTHER:
					btn_pay.SetActive (true);
					modeDic.Add (btn_pay, 1200);
					break;
				}
			} else {
				btn_pay.SetActive (true);
				modeDic.Add (btn_pay, GameConfig.Money_Pay_MODE);
			}
		}

		public void ShowTips ()
		{
			// The reminder sprite is visible only while the reward status is CANGET.
			NGUITools.SetActive (hhhd_firstpay, Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET);
		}

		protected override void HandleAfterOpenView ()
		{
			btn_close.onClick = onCloseClick;

			btn_pay.onStateChange = onToggleChange;
			btn_firstpay.onStateChange = onToggleChange;
			btn_otherPay.onStateChange = onToggleChange;

			ShowTips ();
		}

		public override void CloseView ()
		{
			Singleton<PayView>.Instance.CloseView ();
			Singleton<FirstPayView>.Instance.CloseView ();
			base.CloseView ();
		}

		public override void RegisterUpdateHandler ()
		{
			Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler ()
		{
			Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
		}

		public override void DataUpdated (object sender, int code)
		{
			if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD || code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO) {
				ShowTips ();
			}
			// Collecting the first-pay reward closes the whole window, after the reminder has been
			// refreshed.
			if (code == Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD) {
				CloseView ();
			}
		}

		private void onCloseClick (GameObject go)
		{
			CloseView ();
		}

		private void onToggleChange (bool state)
		{
			// Only the toggle that turned on is handled, and UIToggle.current tells which tab
			// fired.
			if (state) {
				
				if (UIToggle.current == btn_pay || UIToggle.current == btn_otherPay) {
					labTitle.text = LanguageManager.GetWord ("MallMainView_100");
					currSelectPayMode = modeDic [UIToggle.current];	           
					// PayView is opened on the first selection and only refreshed after that, so
					// switching between the two recharge tabs calls updateView after
					// currSelectPayMode has changed.
					if (!Singleton<PayView>.Instance.IsOpened) {
						Singleton<PayView>.Instance.OpenView ();
					} else {
						Singleton<PayView>.Instance.updateView ();
					}
					Singleton<FirstPayView>.Instance.CloseView ();
				} else if (UIToggle.current == btn_firstpay) {
					labTitle.text = LanguageManager.GetWord ("MallMainView_200");
					Singleton<PayView>.Instance.CloseView ();
					Singleton<FirstPayView>.Instance.OpenView ();
				}
			}
		}
		
		public void OpenView (OpenType openType)
		{
			// openType has to be set before base.OpenView because Init reads it to choose the
			// tabs.
			this.openType = openType;
			base.OpenView ();
		}
		
		public void PaySelectViewOpenPay ()
		{
			openType = OpenType.Pay;
			base.OpenView ();
		}
		
		
		public enum OpenType
		{
			Pay,
			FirstPay,
			onlyPay
		}
	}
}
