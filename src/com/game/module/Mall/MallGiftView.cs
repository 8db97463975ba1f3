/*
 * Runs the panel for gifting a limited goods item to a friend: OpenView loads the item and resets
 * the count, the number buttons change the count through the BuyNum property, a friend is picked
 * from a list built from FriendMode, and the buy button sends the gift request through MallMode.
 * BuyNum's setter is the one place that clamps the count and refreshes the count and total-cost
 * labels, so every change goes through it. The chosen friend is kept in curFriend and looked up
 * through the shownFriends snapshot.
 */
using UnityEngine;
using System;
using com.game.vo;
using com.game.module.test;
using com.game.module.map;
using PCustomDataType;
using com.game.utils;
using com.game;
using Com.Game.Module.Friend;
using com.game.Public.Message;
using com.game.consts;
using Com.Game.Module.Waiting;

namespace com.game.module.Mall
{
	class MallGiftView
	{
		private GameObject gameObject;
		
		
		
		private UILabel labPrice;
		private UILabel labNeed;
		private UILabel labInput;
		private UILabel friendName;
		
		private UISprite spPrice;
		private UISprite spNeed;
		
		private Button btnBuy;
		private Button btnClose;
		
		private UIWidgetContainer btnfriend;
		private GameObject friendListObj;
		
		private UIGrid grid;
		
		private PLimitGoods plGoods;
		
		
		/// <summary>
		/// Passed unchanged to MallMode.ApplyGiftGoods; OpenView overwrites it each time the panel
		/// opens.
		/// </summary>
		private byte openType = 1;
		
		public MallGiftView (GameObject viewObj)
		{
			gameObject = viewObj;
			gameObject.SetActive (false);
			labPrice = NGUITools.FindInChild<UILabel> (gameObject, "price/value");
			labNeed = NGUITools.FindInChild<UILabel> (gameObject, "need/value");
			spPrice = NGUITools.FindInChild<UISprite> (gameObject, "price/icon");
			spNeed = NGUITools.FindInChild<UISprite> (gameObject, "need/icon");
			
			labInput = NGUITools.FindInChild<UILabel> (gameObject, "num/input");
			friendName = NGUITools.FindInChild<UILabel> (gameObject, "friend/label");
			btnfriend = NGUITools.FindInChild<UIWidgetContainer> (gameObject, "friend");
			
			btnBuy = NGUITools.FindInChild<Button> (gameObject, "btn_buy");
			btnClose = NGUITools.FindInChild<Button> (gameObject, "btn_close");
			btnBuy.onClick = onBuyClick;
			btnClose.onClick = onCloseClick;
			btnfriend.onClick = onOpenFriendClick;
			
			
			NGUITools.FindInChild<Button> (gameObject, "num/btn_a").onClick = ReductionNum;
			NGUITools.FindInChild<Button> (gameObject, "num/btn_d").onClick = AddNum;
			NGUITools.FindInChild<Button> (gameObject, "num/btn_m").onClick = RideNum;
			
			
			friendListObj = NGUITools.FindChild (gameObject, "friendList");
			friendListObj.SetActive (false);
			grid = NGUITools.FindInChild<UIGrid> (gameObject, "friendList/list/grid");
			// The friend list is filled here and filled again each time it is opened.
			InitFriendList ();
		}
		
		public void OpenView (PLimitGoods plGoods, byte openType)
		{
			this.openType = openType;
			this.plGoods = plGoods;
			// BuyNum is set only after plGoods is assigned because its setter reads plGoods for
			// the limit and the price.
			BuyNum = 1;
			byte moneyType = plGoods.moneyType;
			
			// Money types 10 and 11 raise a notice and are drawn with the icon for money type 1;
			// plGoods itself keeps its original money type.
			if (moneyType == 10 || moneyType == 11)
			{
				MessageManager.Show (LanguageManager.GetWord ("MallGiftView_100"), MessageManager.ShowType.NORMAL);
				moneyType = 1;
			}
			
			spNeed.spriteName = spPrice.spriteName = StoreShopConst.getMoneyIconByMoneyType ((StoreShopConst.MoneyType)moneyType);
			
			labPrice.text = plGoods.price.ToString ();
			gameObject.SetActive (true);
		}
		
		private void AddNum (GameObject obj)
		{
			BuyNum--;
		}
		
		private void ReductionNum (GameObject obj)
		{
			BuyNum++;
		}
		
		private void RideNum (GameObject obj)
		{
			// Rounds up to the next multiple of ten when the last digit is 1 to 3, otherwise adds
			// ten: 3 becomes 10, 7 becomes 17, 10 becomes 20, and the setter may then clamp the
			// result to giveMax.
			int ex = BuyNum % 10;
			if (ex > 0 && ex < 4) {
				BuyNum += (10 - ex);
			} else {
				BuyNum += 10;
			}
		}
		private int _buyNum;
		private int BuyNum {
			get{
				return _buyNum;
			}
			
			set {
				_buyNum = value;
				if (_buyNum <= 0) {
					_buyNum = 1;
				}
				// A sum of zero or a giveMax of uint.MaxValue is treated as having no gift limit,
				// so the count is shown alone; otherwise the count is clamped to giveMax and shown
				// as, for example, 3/5.
				if (plGoods.sum == 0 || plGoods.giveMax == uint.MaxValue) {
					labInput.text = _buyNum.ToString ();
				} else {
					if (_buyNum > plGoods.giveMax) {
						_buyNum = (int)plGoods.giveMax;
					}
					labInput.text = _buyNum + "/" + plGoods.giveMax;
				}
				// Total cost is count times unit price, so a count of 3 at price 20 shows 60.
				labNeed.text = (_buyNum * plGoods.price).ToString ();
			}
			
		}
		
		private void InitFriendList ()
		{
			int len = grid.transform.childCount;
			shownFriends.Clear ();
			GameObject btn = null;
			// Runs to the larger of the existing row count and the friend count: existing rows
			// named by index are reused, extra rows are cloned from the previous row, and rows
			// past the friend count are hidden.
			for (int i = 0; i < len || i < Singleton<FriendMode>.Instance.friendsList.Count; i++) {
				if (i < len) {
					btn = grid.transform.Find (i.ToString ()).gameObject;
				}  else {
					btn = NGUITools.AddChild (grid.gameObject, btn);
					btn.name = i.ToString ();
				}
				btn.GetComponent<UIWidgetContainer> ().onClick = onFriendClick;
				if (i < Singleton<FriendMode>.Instance.friendsList.Count) {
					PRelationInfo info = Singleton<FriendMode>.Instance.friendsList [i];
					shownFriends.Add (info);
					btn.SetActive (true);
					UILabel name = NGUITools.FindInChild<UILabel> (btn, "title");
					name.text = info.name;
					if (info.isOnline == 1) {
						name.color = ColorConst.Color1_color;
					} else {
						name.color = ColorConst.GRAY_COLOR;
					}
				} else {
					btn.SetActive (false);
				}
			}
		}
		
		private void onFriendClick (GameObject obj)
		{
			// A row's name is its index into the friends shown when the rows were built.
			curFriend = shownFriends [int.Parse (obj.name)];
			friendName.text = curFriend.name;
			friendListObj.SetActive (false);
		}
		private PRelationInfo curFriend;
		private System.Collections.Generic.List<PRelationInfo> shownFriends = new System.Collections.Generic.List<PRelationInfo> ();
		
		private void onOpenFriendClick (GameObject obj)
		{
			InitFriendList ();
			friendListObj.SetActive (true);
			grid.Reposition ();
		}
		private void onBuyClick (GameObject obj)
		{
			if (curFriend == null) {
				MessageManager.ShowError	 (LanguageManager.GetWord ("MallGiftView_200"));
				return;
			}
			
			// OpenView does not reset curFriend, so a friend chosen earlier stays selected when
			// the panel is opened for another item.
			Singleton<MallMode>.Instance.ApplyGiftGoods (curFriend.roleId, openType, plGoods.id, (uint)BuyNum);
			CloseView ();
		}
		
		private void onCloseClick (GameObject go)
		{
			CloseView ();
		}
		
		public void CloseView ()
		{
			gameObject.SetActive (false);
		}
	}
}
