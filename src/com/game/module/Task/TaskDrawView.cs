/*
 * Runs a three-card draw screen for a task reward. Opening the view stores the reward message.
 * After half a second it fills the card faces in shuffled order and slides the cards in. The
 * turn-over button then flips the cards face down and shuffles them, which sets hadShuffle and
 * unlocks card clicks. Each card click reveals the next entry of the reward list in order of
 * opening, not by card position, and sends a draw request with the running count. Once the free
 * flips are used, the remaining cards show a diamond price.
 */
using System.Collections.Generic;
using Proto;
using UnityEngine;
using com.game.Public.Message;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.sound;
using com.game.vo;
using com.game.module.test;

namespace com.game.module.Task 
{
	internal class TaskDrawView : BaseView<TaskDrawView> 
	{
		private GameObject cardsObj;
		public Button btn_ok;
		private Button btn_turnover;

		/// <summary>
		/// Zero-based indexes of the cards already opened, in the order they were opened. Its Count
		/// is also the index of the next reward entry to reveal.
		/// </summary>
		private List<int> openCardList;
		private bool hadDraw = false;
		private bool hadShuffle = false;

		//卡片数量
		private const byte cardsCount = 3;
		//目前最多可以翻开的卡数
		private int canDrawCount = 1;

		private bool isTest = false;
		public List<Button> cardButtons = new List<Button>();
        private List<Transform> cards = new List<Transform>();
		private TaskDrawRewardMsg_6_20 awards;

		public override string url {
			get{ 
				return "UI/Task/TaskDrawView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy
		{
			get{
				return true;
			}
		}

		public override bool IsShowMoney{
			get 
			{
				return true;
			}
		}
		
		/// <summary>
		/// Card children must be named "1" to "3". openOneCards turns the name back into an index
		/// by parsing it and subtracting one.
		/// </summary>
		protected override void Init()
		{
			openCardList = new List<int>();
			cards = new List<Transform>();
			hadShuffle = false;

			btn_ok = this.FindInChild<Button>("win/bottom/btn_close");
			btn_ok.onClick = CloseOnClick;

			btn_turnover = this.FindInChild<Button>("win/bottom/btn_turnover");
			btn_turnover.onClick = TurnOverOnClick;

			cardsObj = FindChild("cards");

			for (int i = 1; i <= cardsCount; i++) {
				cards.Add(this.FindInChild<Transform>("cards/" + i));
				GameObject card_back = NGUITools.FindChild(cards[i - 1].gameObject, "Beimian");
				Button btn = card_back.GetComponent<Button>();
				// Clicks land on the card back ("Beimian"), so CardsOnClick reaches the card root
				// through the clicked object's parent.
				btn.onClick = CardsOnClick;
				cardButtons.Add(btn);
			}
		}

		public void OpenView(TaskDrawRewardMsg_6_20 msg,bool _isTest = false)
		{
			// Other views are closed before the reward message is stored, so this view opens
			// alone.
			ViewManager.CloseAllView();
			this.awards = msg;
			this.isTest = _isTest;

			// 终止移动
			if (MeVo.instance.Controller != null)
			{
				MeVo.instance.Controller.StopWalk(true);
			}
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			btn_ok.SetActive(false);
			// The close button stays hidden until the free flips are spent, when showCardsPrice
			// shows it.
			vp_Timer.In(0.5f, playCardsAnim);
		}

		private void CardsOnClick(GameObject go)
		{
			// Clicks are ignored until the shuffle timers have set hadShuffle.
			if(!hadShuffle || hadDraw)
			{
				return;
			}

			//超过可以翻的卡的数量就判钱
			if(openCardList.Count >= canDrawCount)
			{
				uint price = GetPrice();
				if(MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < price)
				{
					MessageManager.Show(LanguageManager.GetWord("TaskDrawView_100"), MessageManager.ShowType.NORMAL);
					return;
				}
			}

			Transform card = go.transform.parent;
				openOneCards(card.gameObject, true);
				// 如果达到收费次数并且没有翻完所有卡片
				if(openCardList.Count >= canDrawCount && openCardList.Count < cardsCount)
				{
					showCardsPrice();
				}
		}

		private void showCardsPrice()
		{
			uint price = GetPrice();
			for (int i = 0; i < cards.Count; i++) {
				if (openCardList.IndexOf(i) == -1) {
					NGUITools.FindChild(cards[i].gameObject, "price").SetActive(true);
					NGUITools.FindInChild<UILabel>(cards[i].gameObject, "price/txt").text = price.ToString();
				}
			}
			btn_ok.SetActive(true);
		}

		private uint GetPrice(){
			SysPriceVo price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4801);
			// The tier is the open count minus one, floored at 0 and capped at the last diam
			// entry. For example, with two diam entries, one open card gives tier 0, two give tier
			// 1, and three stay at tier 1.
			int index = Mathf.Max(0, openCardList.Count - 1);
			index = Mathf.Min(index, price.diam.Length - 1);
			return price.diam[index];
		}

		private void openOneCards(GameObject card,bool playEffect = false)
		{
			int index = int.Parse(card.name) - 1;
			// A card already opened is skipped, so a repeated click changes nothing.
			if(openCardList.IndexOf(index) != -1)
			{
				return;
			}
			// The card is lifted 20 units on open.
			card.transform.localPosition = new Vector3(card.transform.localPosition.x, card.transform.localPosition.y + 20);
			
			// The face is overwritten with reward entry number openCardList.Count, replacing the
			// shuffled preview from showDrawItem. The Nth card opened always shows the Nth reward.
			uint itemId = awards.list[openCardList.Count].goodsId;
			uint itemCount = awards.list[openCardList.Count].num;

			FindChild("cards/" + card.name + "/price").SetActive(false);

			GameObject itemObj = FindChild("cards/" + card.name + "/kapai/item");
			ItemContainer ctr = itemObj.GetComponent<ItemContainer>();
			ctr.setGoods(itemId);
			ctr.setItemCount(itemCount);
			ctr.updateGoodsSprite();

			UILabel lab = this.FindInChild<UILabel>("cards/" + card.name + "/kapai/itemName");
			string name_content;
			Color color;
			GoodsConst.GetNameColor(itemId, out name_content,out color);
			lab.text = name_content;
			lab.color = color;

			openCardList.Add(index);
			playCardOpenOrCloseAnim(cards[index].gameObject, true, playEffect);
			SoundMgr.Instance.PlayUIAudio("3014");
			// Must run after the Add so the request carries the new count, which is 1 for the
			// first card.
			Singleton<TaskModel>.Instance.RequestGetDrawAward(awards.type, (byte)openCardList.Count);
		}

		private void playCardsAnim()
		{
			showDrawItem();

			btn_turnover.SetActive(false);

			// The turn-over button comes back only when the slide-in tween finishes. The delegate
			// is added one-shot.
			EventDelegate.Callback finished = () => {
				btn_turnover.SetActive(true);
			};

			for (int i = 0; i < cardsCount; i++)
			{
				NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30044").SetActive(false);
				NGUITools.FindChild(cardsObj, (i + 1) + "/effect/30043").SetActive(true);
			}

			cardsObj.SetActive(true);
			TweenPosition tw = cardsObj.GetComponent<TweenPosition>();
			tw.AddOnFinished(new EventDelegate(finished), true);
			tw.PlayForward();
		}

		//play card shuffle animation
		private void playShuffleCard()
		{
			for(int i = 0; i < cardsCount; i++)
			{
				TweenPosition twPosition = cards[i].GetComponent<TweenPosition>();
				// Each card tweens out, waits its duration plus 0.2 seconds, then tweens back.
				// After one more duration it sets hadShuffle, so clicks open only once the cards
				// return.
				vp_Timer.In(twPosition.duration + 0.2f, () => {
					twPosition.PlayReverse();
					vp_Timer.In(twPosition.duration, () => {
						hadShuffle = true;
					});
				});
				// The face-down flip starts together with the outward move.
				playCardOpenOrCloseAnim( cards[i].gameObject, false);
				twPosition.PlayForward();
			}
            SoundMgr.Instance.PlayUIAudio("3014");
        }

		private void playCardOpenOrCloseAnim(GameObject card, bool isOpen, bool playEffect = false)
		{
			GameObject card_back = NGUITools.FindChild(card, "Beimian");
			GameObject card_face = NGUITools.FindChild(card, "kapai");
			TweenScale ts1 = card_back.GetComponent<TweenScale>();
			TweenScale ts2 = card_face.GetComponent<TweenScale>();
			TweenScale ts3 = NGUITools.FindInChild<TweenScale>(card, "effect");

			// A zero X scale collapses a side to a vertical line, which gives the flip effect.
			Vector3 tmpVec = new Vector3(0f, 1f, 1f);

			ts1.ResetToBeginning();
			ts2.ResetToBeginning();
			ts3.ResetToBeginning();

			if(isOpen)
			{
				card_back.transform.localScale = ts1.from = Vector3.one;
				ts1.to = tmpVec;
				card_face.transform.localScale = ts2.from = tmpVec;
				ts2.to = Vector3.one;

				// Opening shrinks the back first, and its one-shot finish handler grows the face.
				// Closing does the reverse from the face.
				EventDelegate.Add(ts1.onFinished, () => {
					ts2.PlayForward();
					ts3.PlayReverse();
					if (playEffect)
					{
					NGUITools.FindChild(card, "effect/30043").SetActive(false);
					}
					NGUITools.FindChild(card, "effect/30044").SetActive(true);
				}, true);
				ts1.PlayForward();
				ts3.PlayForward();
			}else{
				card_back.transform.localScale = ts1.from = tmpVec;
				ts1.to = Vector3.one;
				card_face.transform.localScale = ts2.from = Vector3.one;
				ts2.to = tmpVec;

				EventDelegate.Add(ts2.onFinished, () => {
					ts1.PlayForward();
					ts3.PlayReverse();
				}, true);
				ts2.PlayForward();
				ts3.PlayForward();
			}
		}

		private void showDrawItem()
		{
			GameObject itemObj;
			uint itemId, itemCount;

			// The card at position i previews reward _arr[i]. This assumes the list holds at most
			// three entries, matching the three-element index array.
			int[] _arr = getRandomArr();

			for (int i = 0; i < awards.list.Count; i++)
			{
				itemId = awards.list[_arr[i]].goodsId;
				itemCount = awards.list[_arr[i]].num;

				itemObj = FindChild("cards/" + (i + 1) + "/kapai/item");
				FindChild("cards/" + (i + 1) + "/price").SetActive(false);
				ItemContainer ctr = NGUITools.AddMissingComponent<ItemContainer>(itemObj).initContainer();
				ctr.setGoods(itemId);
				ctr.setItemCount(itemCount);
				ctr.updateGoodsSprite();

				UILabel lab = this.FindInChild<UILabel>("cards/" + (i + 1) + "/kapai/itemName");
				if(GoodsConst.IsBaseGoods(itemId))
				{
					SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
					lab.text = itemVo.name;
				}
				else
				{
					SysEquipVo itemVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(itemId);
					lab.text = itemVo.name;
				}
				string name_content;
				Color color;
				// The name and colour from GetNameColor replace the label text set from the item
				// or equip record just above.
				GoodsConst.GetNameColor(itemId, out name_content,out color);
				lab.text = name_content;
				lab.color = color;
			}
		}

		/// <summary>
		/// Walks positions 2 and 1, swapping each with a random position from 0 to 2, since Unity's
		/// integer Random.Range excludes the upper bound.
		/// </summary>
		public int[] getRandomArr()
		{
			int[] arr = new int[]{0,1,2};
			for(int i = arr.Length - 1;i > 0;i--)
			{
				int random = Random.Range(0,arr.Length);
				int temp = arr[i];
				arr[i] = arr[random];
				arr[random] = temp;
			}
			return arr;
		}

		#region Close Function
		private void CloseOnClick(GameObject go)
		{
			CloseView();
		}
		#endregion

		#region TurnOver Function
		/// <summary>
		/// The button is hidden so the shuffle cannot be started twice.
		/// </summary>
		private void TurnOverOnClick(GameObject go)
		{
			btn_turnover.SetActive(false);
			playShuffleCard();
		}

		#endregion

	}
}    
