/*
 * Warehouse window that hosts the WarehouseRight bag panel and the WarehouseLeft warehouse panel.
 * Init gives each panel singleton its child object and opens it. Closing the window closes both
 * panels first. The first time the window is ever opened, it starts the warehouse guide.
 */
using com.game.module.effect;
using com.game;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Warehouse
{
    class WarehouseView: BaseView<WarehouseView>
    {
        public override string url
        {
            get
            {
				return "UI/Warehouse/WarehouseView.assetbundle";
            }
        }

		public override bool IsShowMoney
		{
			get
			{
				return true;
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

		public override bool waiting
		{
			get
			{
				return true;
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
				return (int)GuideFuncType.WarehouseView;
			}
		}

        protected override void Init()
        {
			// The close button closes the window, which runs HandleBeforeCloseView.
			FindInChild<Button>("btn_close").onClick = (e) => CloseView();

			// Each panel gets its child object before OpenView runs for it.
			Singleton<WarehouseRight>.Instance.gameObject = FindChild("right");
			Singleton<WarehouseRight>.Instance.OpenView();

			Singleton<WarehouseLeft>.Instance.gameObject = FindChild("left");
			Singleton<WarehouseLeft>.Instance.OpenView();
        }

		protected override void HandleBeforeCloseView()
		{
			Singleton<WarehouseRight>.Instance.CloseView();
			Singleton<WarehouseLeft>.Instance.CloseView();
		}

		protected override void HandleAfterOpenView()
		{
			// The GUIDE_WAREHOUSE local flag is set before the guide begins, so the guide only
			// starts on an opening where the flag is still unset.
			if (!com.game.Public.LocalVar.LocalVarManager.GetBool("GUIDE_WAREHOUSE")) {
				com.game.Public.LocalVar.LocalVarManager.SetBool("GUIDE_WAREHOUSE", true);
	
				com.game.module.Guide.GuideLogic.GuideManager.Instance.CurrentGuideType = com.game.module.Guide.GuideLogic.GuideModuleType.WAREHOUSE;
	
				com.game.module.Guide.GuideLogic.GuideBase holder = com.game.module.Guide.GuideLogic.GuideManager.Instance.GetGuideLogic (com.game.module.Guide.GuideLogic.GuideModuleType.WAREHOUSE);
				holder.BeginGuide ();
			}
		}
    }
}
