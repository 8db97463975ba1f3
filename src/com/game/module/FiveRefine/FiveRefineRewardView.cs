/*
 * Shows a reward result panel with up to three reward items, a free claim button, a paid double
 * claim button and a damage info button. Callers pass either a trial reward message or their own
 * list, texts, price and callbacks. From the message, the labels, the double price and the server
 * claim callbacks are built. Both paths store fields and then call the base OpenView, whose
 * HandleAfterOpenView fills the widgets from those fields. Closing clears the callbacks, leaves
 * the copy unless the current map type is 1, and may open a guide panel.
 */
using com.game;
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.FiveRefine;
using com.game.manager;
using com.game.consts;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Copy;
using com.game.module.DamageInfo;
using com.game.sound;
using com.game.module.test;
using System;
using com.game.module.battle;
using Com.Game.Module.Manager;
using UnityEngine;

namespace Com.Game.Module.FiveRefine
{
	public class FiveRefineRewardView : BaseView<FiveRefineRewardView>
	{
		private List<ItemContainer> items;

		private Button btnFree;

		private Button btnDouble;

		private UIWidgetContainer btnClose;

		private GameObject none;

		private Button btn_damage;

		private GameObject headGO;

		/// <summary>
		/// Both flags are set only by the general OpenView overload; the message overload leaves
		/// them as they are, and closing resets only isCloseViewWhenDoubleClick.
		/// </summary>
		private bool isShowBtnDamage = true;

		private bool isCloseViewWhenDoubleClick = true;

		private GameObject winHeadGo;

		private GameObject star1;

		private GameObject star2;

		private GameObject star3;

		private TweenPlay tweenStar1;

		private TweenPlay tweenStar2;

		private TweenPlay tweenStar3;

		private TweenScale tweenScaleTop;

		private UIGrid grid;

		private UILabel txt1;

		private UILabel txt2;

		private string txt1Str;

		private string txt2Str;

		private List<PCustomDataType.PKeyValue> rewardList;

		/// <summary>
		/// Diamond price of the double claim; it is compared with the player's diamonds before the
		/// double callback runs.
		/// </summary>
		private int doubleDiam;

		/// <summary>
		/// Guide id opened on close when positive; only the message overload sets it, to 53.
		/// </summary>
		private int panelId;

		private Action btnFreeCallBack;

		private Action btnDoubleCallback;


        public override string url
		{
			get
			{
				return "UI/FiveRefine/FiveRefineRewardView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override ViewType viewType
		{
			get
			{
				return ViewType.NormalView;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		protected override void Init()
		{
			txt1 = FindInChild<UILabel>("top/txt1");
			txt2 = FindInChild<UILabel>("top/txt2");
			grid = FindInChild<UIGrid>("top/rank_up/body");
			items = new List<ItemContainer>();
			// The prefab has three fixed slots, item1 to item3, so at most three rewards are
			// displayed.
			for (int i = 1; i <= 3; i++)
			{
				ItemContainer itemContainer = FindChild("top/rank_up/body/item" + i).AddMissingComponent<ItemContainer>().initContainer();
				items.Add(itemContainer);
			}
			btnClose = FindInChild<UIWidgetContainer>("mask");
			btn_damage = FindInChild<Button>("top/rank_up/btn_damage");
			btn_damage.onClick = delegate
			{
				Singleton<DamageInfoView>.Instance.OpenView();
			};
			btnFree = FindInChild<Button>("top/rank_up/btn_danbei");
			btnDouble = FindInChild<Button>("top/rank_up/btn_duobei");
			headGO = FindChild("head");
			winHeadGo = FindChild("winHead");
			tweenScaleTop = FindInChild<TweenScale>("winHead");
			star1 = FindChild("winHead/stars/1");
			star2 = FindChild("winHead/stars/2");
			star3 = FindChild("winHead/stars/3");
			tweenStar1 = star1.GetComponent<TweenPlay>();
			tweenStar2 = star2.GetComponent<TweenPlay>();
			tweenStar3 = star3.GetComponent<TweenPlay>();
			headGO.SetActive(true);
			winHeadGo.SetActive(false);
			none = FindChild("top/none");
			none.SetActive(false);
			btnFree.onClick = FreeOnClick;
			btnDouble.onClick = DoubleOnClick;
			btnClose.onClick = CloseOnClick;
		}

		private void FreeOnClick(GameObject go)
		{
			if (btnFreeCallBack != null)
			{
				btnFreeCallBack();
			}
			// Free claim runs its callback, if any, and always closes.
			CloseView();
		}

		private void DoubleOnClick(GameObject go)
		{
			// With too few diamonds a message shows and the panel stays open without running the
			// callback.
			if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < (ulong)doubleDiam)
			{
				MessageManager.Show(LanguageManager.GetWord("FiveRefineRewardView_700"));
			}
			else
			{
				if (btnDoubleCallback != null)
				{
					btnDoubleCallback();
					// With a callback set and the flag false, the panel stays open; with no
					// callback it closes whatever the flag says.
					if (!isCloseViewWhenDoubleClick)
					{
						return;
					}
				}

				CloseView();
			}
		}
		
		/// <summary>
		/// Tapping the mask counts as taking the free reward, so the free callback also runs.
		/// </summary>
		void CloseOnClick(GameObject go)
		{
			if (btnFreeCallBack != null)
			{
				btnFreeCallBack();
			}
			CloseView();
		}

		protected override void HandleBeforeCloseView()
		{
            isCloseViewWhenDoubleClick = true;
            DamageInfoView.ClearCacheDamage();

            // The callbacks are dropped here so a later OpenView that passes none cannot fire
            // earlier ones.
            btnFreeCallBack = null;
            btnDoubleCallback = null;
			// Every close outside map type 1 asks to quit the current copy, whichever button
			// closed the panel.
			if (MapParser.Instance.MapVo.type != 1)
			{
				Singleton<CopyMode>.Instance.ApplyQuitCopy();
			}
			if (panelId > 0)
			{
				UIGuideConst.openByUIGuideID(panelId);
			}
		}

		protected override void HandleAfterOpenView()
		{
			// A null or empty text hides its label.
			txt1.SetActive(!string.IsNullOrEmpty(txt1Str));
			txt2.SetActive(!string.IsNullOrEmpty(txt2Str));
			txt1.text = txt1Str;
			txt2.text = txt2Str;
			for (int i = 0; i < items.Count; i++)
			{
				// Slots beyond the reward count are hidden; rewards beyond the third slot are not
				// shown.
				if (i < rewardList.Count)
				{
					items[i].SetActive(true);
					uint key = rewardList[i].key;
					items[i].setGoods(key);
					items[i].setItemCount(rewardList[i].val, true);
					items[i].updateGoodsSprite();
					items[i].gameObject.FindInChild<UILabel>("name").text = BaseDataMgr.instance.getGoodsVo(key).name;
					continue;
				}
				items[i].SetActive(false);
			}
			grid.Reposition();
			// An empty list hides all three buttons and shows the none marker instead.
			if (rewardList.Count > 0)
			{
				btnFree.SetActive(true);
				btnDouble.SetActive(true);
				btn_damage.SetActive(isShowBtnDamage);
				none.SetActive(false);
				FindInChild<UILabel>("top/rank_up/btn_duobei/reward/num").text = doubleDiam.ToString();
			}
			else
			{
				btnFree.SetActive(false);
				btnDouble.SetActive(false);
				btn_damage.SetActive(false);
				none.SetActive(true);
			}
		}

        public void OpenView(Proto.DungeonTrialRewardMsg_8_42 msg)
        {
            this.panelId = 53;
            this.rewardList = msg.goods;
            this.txt1Str = LanguageManager.GetWord("FiveRefineRewardView_500") + "[279800]" + msg.cost + "[-]";
            // One color tag is used when every wave was cleared and another when some remain.
            string color = (msg.info.wave >= msg.info.waveSum) ? "[279800]" : "[ff0000]" ;
            this.txt2Str = LanguageManager.GetWord("FiveRefineRewardView_600") + color + msg.info.wave + "/" + msg.info.waveSum+"[-]";
            uint totalNum = 0;
            // Sums the counts of all rewards as the base for the double price: counts 10 and 5
            // give 15.
            for (int i = 0; i < this.rewardList.Count; i++)
            {
                totalNum += this.rewardList[i].val;
            }
            this.doubleDiam = Singleton<FiveRefineMode>.Instance.GetDoubleSweepPirce(totalNum);
            // Free requests reward type 0 and double requests type 1 through FiveRefineMode.
            btnFreeCallBack = () =>
            {
                Singleton<FiveRefineMode>.Instance.GetReward(0);
            };
            btnDoubleCallback = () =>
                 {
                     Singleton<FiveRefineMode>.Instance.GetReward(1);
                 };
            OpenView();
        }

        public void OpenView(List<PCustomDataType.PKeyValue> rewardList,
            string txt1,
            string txt2,
            int doubleDiam,
            Action btnFreeCallBack,
            Action btnDoubleCallback,
            bool isShowBtnDamage = true,
            bool isCloseViewWhenDoubleClick = true)
        {
            this.rewardList = rewardList;
            this.btnFreeCallBack = btnFreeCallBack;
            this.btnDoubleCallback = btnDoubleCallback;
            this.txt1Str = txt1;
            this.txt2Str = txt2;
            this.isShowBtnDamage = isShowBtnDamage;
            this.isCloseViewWhenDoubleClick = isCloseViewWhenDoubleClick;
            this.doubleDiam = doubleDiam;
            OpenView();
        }

		/// <summary>
		/// Scales the header in, then plays star 1 at once, star 2 after 0.3 seconds and star 3
		/// after 0.6 seconds, each only when grade reaches its number. Each finished tween
		/// activates a child under the matching gray node.
		/// </summary>
		private void ShowStars(int grade)
		{
			tweenScaleTop.PlayForward();
			if (grade >= 1)
			{
				EventDelegate.Add(tweenStar1.onFinished, delegate
				{
					FindChild("winHead/stars/gray1/30042").SetActive(true);
				});
				star1.SetActive(true);
				tweenStar1.PlayForward();
				SoundMgr.Instance.PlayUIAudio("3013");
			}
			if (grade >= 2)
			{
				vp_Timer.In(0.3f, delegate
				{
					EventDelegate.Add(tweenStar2.onFinished, delegate
					{
						FindChild("winHead/stars/gray2/30042").SetActive(true);
					});
					star2.SetActive(true);
					tweenStar2.PlayForward();
					SoundMgr.Instance.PlayUIAudio("3013", 0f, true);
				});
			}
			if (grade >= 3)
			{
				vp_Timer.In(0.6f, delegate
				{
					EventDelegate.Add(tweenStar3.onFinished, delegate
					{
						FindChild("winHead/stars/gray3/30042").SetActive(true);
					});
					star3.SetActive(true);
					tweenStar3.PlayForward();
					SoundMgr.Instance.PlayUIAudio("3013", 0f, true);
				});
			}
		}
    }
}
