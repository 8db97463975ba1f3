/*
 * Main refine panel: Init builds five FiveRefineItem cards with indices 0 to 4, and each open
 * refreshes the energy label and requests stage info from the server. FiveRefineMode's dataUpdated
 * codes drive later refreshes. Energy codes rewrite the label, and info codes push each stage's
 * data and monster into its card, with each card gated by an earlier one. Destroy disposes every
 * card's model before the base teardown.
 */
using com.game.module.test;
using Com.Game.Module.Waiting;
using Com.Game.Module.FiveRefine;
using com.game.vo;
using com.game.consts;
using com.game.Public.Message;
using com.game.Public.Rules;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using com.game;
using com.game.manager;
using UnityEngine;

namespace Com.Game.Module.FiveRefine
{
	public class FiveRefineView : BaseView<FiveRefineView>
	{
		private ItemAsynCreater refineList;

		private UILabel labEnergy;

		public override string url
		{
			get
			{
				return "UI/FiveRefine/FiveRefineView.assetbundle";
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
				return ViewType.CityView;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override int panelID
		{
			get
			{
				return 53;
			}
		}

		public override bool IsShowMoney
		{
			get
			{
				return true;
			}
		}

		protected override void Init()
		{
			FindInChild<UIWidgetContainer>("head/btn_close").onClick = delegate(GameObject obj)
			{
				CloseView();
			};
			labEnergy = FindInChild<UILabel>("head/info/jingli");
			UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("ExperienceAtlas");
			UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>(true);
			// Sprites with no atlas are given ExperienceAtlas; sprites that already have one keep
			// it.
			foreach (UISprite sprite in sprites)
			{
				if (sprite.atlas == null)
				{
					sprite.atlas = atlas;
				}
			}
			refineList = FindChild("main/Items/Grid").AddMissingComponent<ItemAsynCreater>();
			refineList.itemTemplete = refineList.gameObject.FindChild("item");
			InitItemList();
			FindInChild<UIWidgetContainer>("head/rule").onClick = delegate(GameObject go)
			{
				RulesView.instance.ShowWindow(panelID);
			};
		}

		protected override void HandleAfterOpenView()
		{
			UpdateEnergy();
			Singleton<FiveRefineMode>.Instance.RequestRefineInfo();
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<FiveRefineMode>.Instance.dataUpdated += UpdateInfoHandler;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<FiveRefineMode>.Instance.dataUpdated -= UpdateInfoHandler;
		}

		private void UpdateInfoHandler(object sender, int code)
		{
			if (code == Singleton<FiveRefineMode>.Instance.UPDATE_ENERGY)
			{
				UpdateEnergy();
			}
			else if (code == Singleton<FiveRefineMode>.Instance.UPDATE_REFINE_INFO)
			{
				UpdateRefineList();
			}
		}

		private void InitItemList()
		{
			for (int i = 1; i <= 5; i++)
			{
				FiveRefineItem component = refineList.Add<FiveRefineItem>();
				// Index i - 1 ties card 0 to the first entry of RefineMapIds, RefineMonsterIds and
				// RefineMonsterScales.
				component.Init(i - 1);
			}
			refineList.Reposition();
		}

		private void UpdateEnergy()
		{
			// The maximum shown is a fixed 100.
			labEnergy.text = ColorConst.Color2Text(LanguageManager.GetWord("FiveRefineView_200")) + ColorConst.Color1Text(Singleton<FiveRefineMode>.Instance.CurEnergy + "/" + 100);
		}

		private void UpdateRefineList()
		{
			// Holds an earlier stage's info for locking; a card whose info is null is skipped and
			// keeps its old display.
			PCustomDataType.PTrialInfo preInfo = null;
			for (int i = 0; i < refineList.itemList.Count; i++)
			{
				FiveRefineItem component = refineList.itemList[i].GetComponent<FiveRefineItem>();
				PCustomDataType.PTrialInfo refineInfo = Singleton<FiveRefineMode>.Instance.GetRefineInfo(Singleton<FiveRefineMode>.Instance.RefineMapIds[i]);
				if (refineInfo != null)
				{
					component.SetInfo(refineInfo, preInfo);
					component.InitMonster(Singleton<FiveRefineMode>.Instance.RefineMonsterIds[i]);
				}
				// preInfo stops advancing after index 2, so cards 3 and 4 are both gated on stage
				// 2's info. A null entry at index 0 to 2 makes the next card treat itself as
				// unlocked.
				if (i < 3)
				{
					preInfo = refineInfo;
				}
			}
			preInfo = null;
		}
        
		public override void Destroy()
		{
			if (refineList != null)
			{
				// Each card's model is disposed before the view goes away.
				foreach (UnityEngine.GameObject item in refineList.itemList)
				{
					FiveRefineItem component = item.GetComponent<FiveRefineItem>();
					component.Destroy();
				}
			}
			base.Destroy();
		}
		
		
	}
}
