/*
 * Battle overlay for refine maps: BattleView calls TryOpen, which opens the overlay only when the
 * current map is one of FiveRefineMode's stage maps. Over shows an end text and arms a two-second
 * timer. Update then quits the copy, or calls CopyFailView.ReviveReturnCity when the player's HP
 * is 0.
 */
using com.game;
using com.game.vo;
using Com.Game.Module.Copy;
using com.game.module.test;
using com.game.module.battle;
using com.game.Public.Message;

namespace Com.Game.Module.FiveRefine
{
	public class FiveRefineTipsView : BaseView<FiveRefineTipsView>, BattleViewNode ,IView
	{
		private UILabel labOver;

		private float quitTime;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		protected override void Init()
		{
			labOver = FindInChild<UILabel>("over");
		}

		protected override void HandleAfterOpenView()
		{
			labOver.SetActive(false);
			// Zero means no quit is pending.
			quitTime = 0f;
		}

		public override void RegisterUpdateHandler()
		{
		}

		public override void CancelUpdateHandler()
		{
		}

		private void UpdateBossHandler(object sender, int code)
		{
		}

		public override void Update()
		{
			if (quitTime > 0f && UnityEngine.Time.time > quitTime)
			{
				// Cleared first so the quit runs only once.
				quitTime = 0f;
				if (MeVo.instance.CurHp > 0)
				{
					Singleton<CopyMode>.Instance.ApplyQuitCopy();
				}
				else
				{
					Singleton<CopyFailView>.Instance.ReviveReturnCity();
				}
			}
		}

		public void Over(byte type)
		{
			switch (type)
			{
			case 1:
				labOver.text = LanguageManager.GetWord("FiveRefineTipsView_300");
				break;
			case 2:
				labOver.text = LanguageManager.GetWord("FiveRefineTipsView_400");
				break;
			case 3:
				labOver.text = LanguageManager.GetWord("FiveRefineTipsView_500");
				break;
			default:
				// Types other than 1 to 3 show nothing and set no timer.
				return;
			}
			labOver.SetActive(true);
			labOver.transform.localScale = new UnityEngine.Vector3(3f, 3f, 3f);
			// Pops the label from triple size down to normal over 0.2 seconds.
			TweenScale.Begin(labOver.gameObject, 0.2f, UnityEngine.Vector3.one);
			quitTime = UnityEngine.Time.time + 2f;
		}

		public bool TryOpen(BattleView battle)
		{
			if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(MapParser.Instance.MapId))
			{
				battle.OpenTopView();
				OpenView();
				battle.SetDropItemPos(new UnityEngine.Vector3(-55f, -184.6f, 0f));
				battle.SetDropItemIocn("100001");
				return true;
			}
			// Off the refine maps the view closes and reports false.
			CloseView();
			return false;
		}
	}
}
