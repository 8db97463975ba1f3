/*
 * Drives one row of the activity exchange list: up to five cost items joined by plus signs, an
 * equals sign, the reward item, a countdown, a limit label and a quantity input. SetExchangeInfo
 * binds a PExchange record and lays out the row. ShowNumInfo then compares the player's bag, power
 * and money holdings with the cost of the typed quantity, caps that quantity in maxNum, and
 * enables or greys the exchange button. The owning view must call Update every frame to tick the
 * countdown and to repeat the step buttons while they are held. A confirmed exchange goes to
 * ExchangeMode.DoExchange while a waiting view is shown.
 */
using System;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using UnityEngine;


namespace Com.Game.Module.Exchange
{
	public class ActExchangeItem
	{
		/// <summary>
		/// Number of cost slots in the row prefab; the children source0..source4 and num0..num4 are
		/// looked up by this count.
		/// </summary>
		private const byte sourceNums = 5;
		/// <summary>
		/// Plus-sign objects sit between consecutive cost slots, so there is one fewer of them than
		/// sourceNums.
		/// </summary>
		private const int SUM_JIAHAO = 4;
		/// <summary>
		/// Seconds between repeated steps while a step button is held down.
		/// </summary>
		private const float ADD_TIME = 0.3f;
		private const float MIN_CONTAINER_SCALE = 0.7f;
		public  GameObject obj;
		public  PCustomDataType.PExchange exchangeInfo;

		private UILabel labName;
		private UILabel labTime;
		private UILabel labelTimesLimit;
		private UIInput inpNum;
		private Button btnExchange;
		private Button btnNext;
		private Button btnPre;

		private GameObject[] jiahaoObjs;
		private ItemContainer[] sourceItems;
		private UILabel[] labNums;

		private ItemContainer destItem;
		private UILabel labDestNum;

		private GameObject dengyuObj;
		private bool pressNext;
		private bool pressPre;

		private UISprite spOver;

		/// <summary>
		/// ShowNumInfo sets this when the cost item with id 900030 needs more than the
		/// Diam_Bind_First balance; ExchangeOnClick then shows a second alert before it sends the
		/// request.
		/// </summary>
		private bool isDiambind_Mgr = false;

		public void Init(GameObject obj)
		{
			this.obj = obj;
			obj.SetActive(false);
			initView();
		}

		/// <summary>
		/// ActExchangeView.Update calls this every frame; it does nothing while the row is hidden.
		/// </summary>
		public void Update()
		{
			if (!obj.activeSelf)
			{
				return;
			}
			// Ticks the countdown at most once per second, and lastTime is reset on each tick, so
			// a long frame still removes only one second.
			if (remainSecond > 0 && Time.time - lastTime >= 1)
			{
				remainSecond--;
				lastTime = Time.time;
				SetTime();
			}
			// While a step button is held, steps the quantity every ADD_TIME seconds; Next wins if
			// both flags are set.
			if (pressNext || pressPre)
			{
				if (Time.time - lastAddTime > ADD_TIME)
				{
					lastAddTime = Time.time;
					int add = pressNext ? 1 : -1;
					addInpNum(add);
				}
			}
		}

		/// <summary>
		/// Steps the typed quantity by add and ignores any result outside 1..maxNum, e.g. with
		/// maxNum 3 and the input at 3, Next leaves it at 3. int.Parse relies on OnInpNumChange
		/// keeping the input numeric.
		/// </summary>
		private void addInpNum(int add)
		{
			int exchangeCount = int.Parse(inpNum.value);
			exchangeCount += add;
			if (exchangeCount > 0 && exchangeCount <= maxNum)
			{
				inpNum.value = exchangeCount.ToString();
				ShowNumInfo(false);
			}
		}

		/// <summary>
		/// Largest quantity the player can exchange right now; each ShowNumInfo call recomputes it
		/// and leaves it at 1 or more.
		/// </summary>
		private int maxNum;
		/// <summary>
		/// Seconds left on the activity; SetExchangeInfo loads it from countdown and Update ticks
		/// it down.
		/// </summary>
		private uint remainSecond;
		private float lastAddTime;
		private float lastTime;

		private void SetTime()
		{
			if (remainSecond > 0)
			{
				labTime.text = com.game.utils.TimeUtil.GetTimeDdHhmmss((int)remainSecond);
			}
			else
			{
				labTime.text = LanguageManager.GetWord("ActExchangeItem_100");
			}
		}

		private Vector3 dengyuPos;
		private Vector3 destPos;

		/// <summary>
		/// Must run before SetExchangeInfo: it finds every child widget by name, scales the item
		/// containers and wires the buttons. dengyuPos and destPos keep the prefab positions so
		/// SetExchangeInfo can restore them before moving them for a shorter cost list.
		/// </summary>
		private void initView()
		{
			btnExchange = NGUITools.FindInChild<Button>(obj, "btn_exchange");
			btnNext = NGUITools.FindInChild<Button>(obj, "btn_next");
			btnPre = NGUITools.FindInChild<Button>(obj, "btn_prev");
			labName = NGUITools.FindInChild<UILabel>(obj, "name");
			labTime = NGUITools.FindInChild<UILabel>(obj, "time");
			labelTimesLimit = NGUITools.FindInChild<UILabel>(obj, "timesLimit");
			inpNum = NGUITools.FindInChild<UIInput>(obj, "inp_exchnum");
			inpNum.value = "1";
			spOver = NGUITools.FindInChild<UISprite>(obj, "over");
			NGUITools.SetActive(spOver, false);

			labDestNum = NGUITools.FindInChild<UILabel>(obj, "numdest");
			labDestNum.color = ColorConst.WHITE_COLOR;
			jiahaoObjs = new GameObject[SUM_JIAHAO];
			for (int i = 0; i < jiahaoObjs.Length; i++)
			{
				jiahaoObjs[i] = NGUITools.FindChild(obj, "jaihao" + i);
			}

			sourceItems = new ItemContainer[sourceNums];
			labNums = new UILabel[sourceNums];

			GameObject objTmp;
			for (int i = 0; i < sourceItems.Length; i++)
			{
				objTmp = NGUITools.FindChild(obj, "source" + i);
				ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(objTmp);
				item.initContainer();
				item.gameObject.transform.localScale = new Vector3(MIN_CONTAINER_SCALE, MIN_CONTAINER_SCALE,
				                                                   MIN_CONTAINER_SCALE);
				sourceItems[i] = item;
				labNums[i] = NGUITools.FindInChild<UILabel>(obj, "num" + i);
			}
			objTmp = NGUITools.FindChild(obj, "dest");
			destPos = objTmp.transform.localPosition;
			destItem = NGUITools.AddMissingComponent<ItemContainer>(objTmp);
			destItem.initContainer();
			destItem.gameObject.transform.localScale = new Vector3(MIN_CONTAINER_SCALE, MIN_CONTAINER_SCALE,
			                                                       MIN_CONTAINER_SCALE);

			dengyuObj = NGUITools.FindChild(obj, "dengyu");
			dengyuPos = dengyuObj.transform.localPosition;

			btnExchange.onClick = ExchangeOnClick;
			btnNext.onClick = NextOnClick;
			btnPre.onClick = PreOnClick;
			// A press records the press time, so the first repeat comes ADD_TIME seconds after the
			// press; the click itself gives the first step.
			btnNext.onPress = delegate(GameObject go, bool state)
			{
				pressNext = state;
				lastAddTime = state ? Time.time : 0;
			};
			btnPre.onPress = delegate(GameObject go, bool state)
				{
					pressPre = state;
					lastAddTime = 0;
					lastAddTime = state ? Time.time : 0;
				};
			inpNum.onChange.Add(new EventDelegate(OnInpNumChange));
			SetTime();
		}

		/// <summary>
		/// Keeps the typed text a number in 1..maxNum: text that is not an int becomes "1", a value
		/// below 1 becomes "1", and a value above maxNum becomes maxNum.
		/// </summary>
		private void OnInpNumChange()
		{
			int exchangeCount;
			if (!int.TryParse(inpNum.value, out exchangeCount))
			{
				inpNum.value = "1";
				return;
			}
			if (exchangeCount < 1)
			{
				inpNum.value = "1";
			}
			else if (exchangeCount > maxNum)
			{
				inpNum.value = maxNum.ToString();
			}
		}

		/// <summary>
		/// Binds a record to the row, or hides the row when given null, so the view can keep spare
		/// rows in its pool.
		/// </summary>
		public void SetExchangeInfo(PCustomDataType.PExchange info)
		{
			exchangeInfo = info;
			if (info == null)
			{
				obj.SetActive(false);
				return;
			}
			obj.SetActive(true);

			remainSecond = exchangeInfo.countdown;
			lastTime = Time.time;
			SetTime();
			labName.text = exchangeInfo.name;
			ExchangeMode.LimitType type = (ExchangeMode.LimitType)exchangeInfo.type;
			// The limit label is hidden for LimitType.No; Day uses one word prefix and any other
			// limit type uses the other, each followed by sum.
			labelTimesLimit.gameObject.SetActive(type != ExchangeMode.LimitType.No);
			labelTimesLimit.text = type == ExchangeMode.LimitType.Day
				? LanguageManager.GetWord("ActExchangeItem_200") + exchangeInfo.sum
				: LanguageManager.GetWord("ActExchangeItem_300") + exchangeInfo.sum;

			destItem.setGoods(exchangeInfo.goodsId, 0u, true);
			destItem.updateGoodsSprite();
			destItem.transform.localPosition = destPos;
			dengyuObj.transform.localPosition = dengyuPos;
			// Each shown cost slot from the second on gets a plus sign before it. At the first
			// empty slot, the equals sign, the reward item and its count label move into that
			// slot's place: with two costs, the reward takes source2's position and the equals
			// sign takes jiahao1's, which closes the gap.
			bool needSetPos = true;
			for (int i = 0; i < sourceItems.Length; i++)
			{
				if (i < exchangeInfo.costList.Count)
				{
					sourceItems[i].SetActive(true);
					NGUITools.SetActive(labNums[i], true);
					sourceItems[i].setGoods(exchangeInfo.costList[i].key, 0u, true);
					sourceItems[i].updateGoodsSprite();
					if (i > 0)
					{
						jiahaoObjs[i - 1].SetActive(true);
					}
				}
				else
				{
					sourceItems[i].SetActive(false);
					NGUITools.SetActive(labNums[i], false);
					if (i > 0)
					{
						jiahaoObjs[i - 1].SetActive(false);
					}
					if (needSetPos)
					{
						needSetPos = false;
						destItem.transform.localPosition = sourceItems[i].transform.localPosition;
						labDestNum.transform.localPosition = labNums[i].transform.localPosition;
						dengyuObj.transform.localPosition = jiahaoObjs[i - 1].transform.localPosition;
					}
				}
			}

			// Passing true lets ShowNumInfo clamp the current quantity to the new maxNum.
			ShowNumInfo(true);
		}

		/// <summary>
		/// Recomputes the per-cost labels, maxNum and the button state for the quantity in the
		/// input. It starts with the button on and maxNum at a large sentinel, and each cost can
		/// only lower them. With bSetNum it clamps the input to maxNum and runs once more with
		/// false, so the colours and the button match the clamped quantity.
		/// </summary>
		public void ShowNumInfo(bool bSetNum)
		{
			isDiambind_Mgr = false;
			int exchangeCount = int.Parse(inpNum.value);
			btnExchange.label.color = Color.white;
			NGUITools.SetButtonEnabled(btnExchange, true);
			maxNum = 999999999;
			// The over sprite marks a limited exchange that has no uses left.
			NGUITools.SetActive(spOver, exchangeInfo.type != (byte)ExchangeMode.LimitType.No && exchangeInfo.count == 0);
			for (int i = 0; i < sourceNums; i++)
			{
				if (i < exchangeInfo.costList.Count)
				{
					ulong bagGoodsNum = (ulong)Singleton<GoodsMode>.Instance.getGoodsCountInBag(exchangeInfo.costList[i].key);
					// A power item is counted from the power bag, not the goods bag, and only
					// entries at level 0 with no exp and a matching id count.
					if (GoodsConst.IsPowerGoods(exchangeInfo.costList[i].key)) //威能
					{
						bagGoodsNum =
							(uint)
								Singleton<Assets.Scripts.com.game.module.Power.PowerMode>.Instance.bagList.FindAll(
									delegate(PCustomDataType.PPower it)
									{
										return it.level == 0 && it.exp == 0 && it.powerId == exchangeInfo.costList[i].key;
									}).Count;
					}

					// Per-unit cost times the typed quantity; e.g. val 3 and quantity 4 need 12.
					ulong totalNeed = (exchangeInfo.costList[i].val) * (ulong)exchangeCount;
					// These ids are paid from MeVo balances instead of the bag, and their label
					// shows only the per-unit cost. Other items show held/per-unit, e.g. "7/3".
					if (exchangeInfo.costList[i].key == 900001u)
					{
						bagGoodsNum = com.game.vo.MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
						labNums[i].text = exchangeInfo.costList[i].val.ToString();
					}
					else if (exchangeInfo.costList[i].key == 900030u)
					{
						bagGoodsNum = com.game.vo.MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
						labNums[i].text = exchangeInfo.costList[i].val.ToString();
						isDiambind_Mgr = totalNeed > bagGoodsNum
							? true
							: false;
					}
					else if (exchangeInfo.costList[i].key == 900002u)
					{
						bagGoodsNum = com.game.vo.MeVo.instance.gold;
						labNums[i].text = exchangeInfo.costList[i].val.ToString();
					}
					else
					{
						labNums[i].text = bagGoodsNum + "/" + exchangeInfo.costList[i].val;
					}
					// How many exchanges this cost alone allows; e.g. 7 held at 3 per unit gives
					// 2. A result of 0 is raised to 1 so the input never drops to 0, and the
					// remaining count also caps it.
					int tMax = (int)(bagGoodsNum / exchangeInfo.costList[i].val);
					tMax = tMax > 0 ? tMax : 1;
					maxNum = Mathf.Min(maxNum, tMax);
					maxNum = Mathf.Min(maxNum, (int)exchangeInfo.count);

					labNums[i].color = bagGoodsNum >= totalNeed ? Color.white : Color.red;
					// A shortfall or a used-up limit disables the button, except while checking
					// the cost with id 900030; any other cost in the same list can still disable
					// it.
					if ((bagGoodsNum < totalNeed) ||
						(exchangeInfo.type != (byte)ExchangeMode.LimitType.No && exchangeInfo.count == 0))
					{
						if (exchangeInfo.costList[i].key != 900030u)
						{
							btnExchange.label.color = Color.gray;
							NGUITools.SetButtonEnabled(btnExchange, false);
						}
					}
				}
			}
			labDestNum.text = exchangeInfo.num.ToString();
			// The sentinel is still present only when there were no costs, and 0 comes from a
			// count of 0. Both cases leave maxNum at 1 so the input range stays valid.
			if (maxNum == 999999999 || maxNum == 0)
			{
				maxNum = 1;
			}
			if (bSetNum)
			{
				inpNum.value = Mathf.Min(exchangeCount, maxNum).ToString();
				ShowNumInfo(false);
			}
		}

		/// <summary>
		/// Asks for confirmation showing the reward name in its colour, its per-exchange count when
		/// that is not 1, and the typed quantity. On OK it opens the waiting view, which
		/// ExchangeControl closes when the server replies, and sends DoExchange with the quantity
		/// parsed as a ushort.
		/// </summary>
		private void ExchangeOnClick(GameObject go)
		{
			string name, color;
			GoodsConst.GetNameColor(exchangeInfo.goodsId, out name, out color);
			ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ActExchangeItem_400"
			                                                              ) + color
				+ name + (exchangeInfo.num == 1 ? string.Empty : " × " + exchangeInfo.num)
				+ "[-] ×" + inpNum.value +
				"？", "OK_CANCEL", delegate
				{
					if (isDiambind_Mgr)
					{
						ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ActExchangeItem_500")
							, "ActExchange_Item", delegate
							{
								Singleton<WaitingView>.Instance.DelayOpenView(btnExchange);
								ushort exchangeCount = ushort.Parse(inpNum.value);
								Singleton<ExchangeMode>.Instance.DoExchange(exchangeInfo.id, exchangeCount);
							}, LanguageManager.GetWord("ConfirmView.Ok"), null,
						                                     LanguageManager.GetWord("ConfirmView.Cancel"), null);
					}
					else
					{
						Singleton<WaitingView>.Instance.DelayOpenView(btnExchange);
						ushort exchangeCount = ushort.Parse(inpNum.value);
						Singleton<ExchangeMode>.Instance.DoExchange(exchangeInfo.id, exchangeCount);
					}
				});
		}

		private void NextOnClick(GameObject go)
		{
			addInpNum(1);
		}

		private void PreOnClick(GameObject go)
		{
			addInpNum(-1);
		}
	}
}
