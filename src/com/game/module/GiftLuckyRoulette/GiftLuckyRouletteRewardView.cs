/*
 * Shows the ten-draw result as ten item icons placed on a circle, and offers another ten-draw. The
 * control calls OpenView(reward). If the view is already open, the icons refresh at once. If not,
 * Init builds the layout and then fills them. Filling runs from index 9 down to 0 and sets
 * canClose at the end, and both buttons do nothing until then. When the view closes, each reward
 * is added to the mode's local log under the player's name, and the roulette view's log is
 * refreshed.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.module.effect;
using com.game.module.test;
using com.game.module.TurnPlate;
using com.game.sound;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.GiftLuckyRoulette
{
	public class GiftLuckyRouletteRewardView : BaseView<GiftLuckyRouletteRewardView>
	{
		private const int ItemCount = 10;

		private GameObject items;
		private TweenRotation pic2tr;

		public override string url
		{
			get
			{
				return "UI/GiftLuckyRoulette/GiftLuckyRouletteRewardView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopLayer;
			}
		}

		public override bool isDestroy { get { return true; } }

		public override bool IsFullUI { get { return true; } }

		protected override void Init()
		{
			// Reads the current roulette from the mode, so currRouletteVO must be set before the
			// view opens.
			pvo = Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO;
			items = FindChild("icon");
			pic2tr = FindInChild<TweenRotation>("pic2"); ;
			GameObject objIcon = FindChild("icon");
			rouletteNum = FindInChild<UILabel>("price");
			updateTimes();

			linshiNum = FindInChild<UILabel>("linshi");
			NGUITools.SetActive(linshiNum, false);
			if (pvo.type == GiftLuckyRouletteMode.Linshi_LUNPAN)
			{
				NGUITools.SetActive(linshiNum, true);
				// Type 4 roulettes show the price of a ten-draw, which is the unit price times 10.
				linshiNum.text = LanguageManager.GetWord("GiftLuckyRouletteRewardView_100") + (pvo.price * 10);
			}

			for (int i = 0; i < ItemCount; i++)
			{
				// Places icon 9-i at angle 2πi/10 on a circle of radius 165. Icon 9 is at the top
				// (0,165), and the following icons step 36° toward positive x.
				int n = ItemCount - i - 1;
				GameObject icon = FindChild("icon/" + n);
				icon.transform.localScale = new Vector3(0.7f, 0.7f);
				float angle = 2 * Mathf.PI * i / ItemCount;
				icon.transform.localPosition = new Vector3(165 * Mathf.Sin(angle), 165 * Mathf.Cos(angle));
			}

			FindInChild<Button>("btn_ok").onClick = (GameObject obj) =>
			{
				if (canClose)
					CloseView();
			};

			btn_again = FindInChild<Button>("btn_again");
			// Another draw is allowed when limit is 0, or when at least 10 draws are left.
			btn_again.isEnabled = pvo.limit == 0 || !(pvo.count < 10);

			btn_again.onClick = (GameObject obj) =>
			{
				if (canClose)
				{
					if (GoodsConst.isDiamEnough(pvo.price * GiftLuckyRouletteRewardView.ItemCount, delegate
					{
						CloseView();
						Singleton<GiftLuckyRouletteView>.Instance.CloseView();
					}, StoreShopConst.MoneyType.Diamond))
					{
						// Lowers the local count by 10 before the server replies, then updates the
						// button and the label to match.
						pvo.count -= 10;
						btn_again.isEnabled = pvo.limit == 0 || !(pvo.count < 10);
						Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
						updateTimes();
					}
				}
			};
			// The effect arrives through a callback. If the view has closed by then, the effect is
			// cleared at once and not kept.
			EffectMgr.Instance.CreateUIEffect("30038", gameObject.transform.position, handle: delegate (GameObject obj)
			{
				_effectBgControler = obj.GetComponent<EffectControler>();
				if (!IsOpened)
				{
					_effectBgControler.Clear();
					_effectBgControler = null;
				}
			});

			list_items.Clear();
			// list_items[i] is the child "icon/i", hidden until startPlaying fills it.
			for (int i = 0; i < ItemCount; i++)
			{
				GameObject icon = FindChild("icon/" + i);

				GameObject item = icon;
				item.SetActive(false);

				list_items.Add(item);
			}

			// reward is already set when this view was opened through OpenView(reward).
			if (reward != null)
				InitItem(reward);
		}

		UILabel rouletteNum;
		UILabel linshiNum;
		PLuckyRoulette pvo;
		Button btn_again;
		EffectControler _effectBgControler;

		List<GameObject> list_items = new List<GameObject>();

		private void updateTimes()
		{
			// A limit of 0 shows fixed text. Otherwise count and sum are formatted into the label.
			if (pvo.limit == 0)
			{
				rouletteNum.text = LanguageManager.GetWord("GiftLuckyRouletteRewardView_200");
			}
			else
			{
				rouletteNum.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_300"), pvo.count, pvo.sum);
			}
		}

		private delegate void CallBack();

		private void CheckItem(int index, System.Action callback)
		{
			if (callback != null)
			{
				SoundMgr.Instance.PlayUIAudio("3005", 0f);
				callback();
			}
		}

		List<PKeyValue> reward;
		private void InitItem(List<PKeyValue> reward)
		{
			// Blocks both buttons until startPlaying has filled every icon.
			canClose = false;
			pic2tr.duration = 0.5f;

			items.SetActive(true);

			//先Reset
			if (list_items.Count > 0)
			{
				foreach (GameObject item in list_items)
				{
					item.SetActive(false);
				}
			}

			startPlaying();
		}

		bool canClose;
		private void SetTrumpStar(GameObject pet, uint starnum)
		{
			List<GameObject> stars = new List<GameObject>();
			// Finds and hides the seven children "stars/1" to "stars/7".
			for (int i = 0; i < 7; i++)
			{
				stars.Add(NGUITools.FindChild(pet, "stars/" + (i + 1)));
				stars[i].SetActive(false);
			}
		}

		public void OpenView(List<PKeyValue> reward)
		{
			this.reward = reward;

			// An open view skips Init and refreshes the icons directly. Otherwise OpenView runs
			// Init, which calls InitItem.
			if (IsOpened)
			{
				InitItem(reward);
			}
			else
			{
				OpenView();
			}
		}

		#region Close
		protected override void HandleBeforeCloseView()
		{
			if (_effectBgControler != null)
			{
				_effectBgControler.Clear();
				_effectBgControler = null;
			}
			vp_Timer.CancelAll("DelayInitItem");

            // Adds the rewards from index 9 down to 0. AddLog keeps 6 entries, so reward[5] to
            // reward[0] remain, with reward[0] the newest.
            for (int i = reward.Count - 1; i >= 0; i--)
            {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, reward[i].key, reward[i].val);
            }
            
			Singleton<GiftLuckyRouletteView>.Instance.UpdateRewardLog();
		}

		public override void OnReConnect()
		{
			CloseView();
		}
		#endregion

		private void startPlaying()
		{
			if (IsOpened)
			{
				// Reads reward[0..9] and list_items[0..9], so both lists need at least 10 entries.
				for (int i = 9; i >= 0; i--)
				{
					GameObject item = list_items[i];
					ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
					itemContainer.spriteIcon.depth = 1003;

					uint goodsID = reward[i].key;
					uint goodsNum = reward[i].val;
					bool isTrump = GoodsConst.IsTrump(goodsID);

					itemContainer.setTipsActive(!isTrump);
					itemContainer.setGoods(goodsID);
					// Trump goods hide the count and tips and register trump tips instead. Other
					// goods show their amount.
					itemContainer.setItemCount(isTrump ? 0 : goodsNum);
					itemContainer.updateGoodsSprite();

					if (isTrump)
					{
						SetTrumpStar(itemContainer.gameObject, goodsNum);
						Singleton<Com.Game.Module.Tips.TipsManager>.Instance.regisetTipsByTrump(goodsID, itemContainer, Com.Game.Module.Tips.PopupRule.A_AutoRule);
					}
					else
					{
						SetTrumpStar(itemContainer.gameObject, 0);
					}

					item.SetActive(true);
					// Index 0 is filled last, so closing is only allowed once all ten icons are
					// shown.
					if (i == 0)
						canClose = true;
				}
			}
		}
	}
}
