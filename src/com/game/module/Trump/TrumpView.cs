/*
 * Hosts the trump list. Init binds the TrumpListView singleton to the trumplist child, this
 * panel's open and close drive that list's open and close, and Destroy clears it. OpenView records
 * whether the panel counts as full-screen. While registered, a trump-data update with code 14
 * passes changed trump ids to the list view, but only when isShowChuZhan is true. Two static
 * helpers give per-id model offset and scale.
 */
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.consts;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Trump;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections.Generic;

namespace Com.Game.Module.Trump
{
	class TrumpView : BaseView<TrumpView>
	{
		private bool _isFullUI;
		public EventDelegate.Callback UpdateCallback = null;

        public override string url { get { return "UI/Trump/TrumpView.assetbundle"; } }
        public override int panelID { get { return 4; } }

        public override bool IsShowMoney { get { return true; } }

		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
		public override bool IsFullUI { get { return _isFullUI; } }
		public override ViewType viewType { get { return ViewType.CityView; } }
		public override bool waiting { get { return true; } }
		public override bool isDestroy { get { return true; } }

		protected override void Init()
		{
			// Must happen before HandleAfterOpenView, which opens the list view on this object.
			Singleton<TrumpListView>.Instance.gameObject = NGUITools.FindChild(this.gameObject, "trumplist");
		}

		public void OpenView(bool isFullUI = false)
        {
			// Stored before base.OpenView so IsFullUI reports the right value while opening;
			// defaults to false.
			this._isFullUI = isFullUI;
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
            base.HandleAfterOpenView();
            Singleton<TrumpListView>.Instance.OpenView();
		}
		
		protected override void HandleBeforeCloseView()
		{
            base.HandleBeforeCloseView();
            Singleton<TrumpListView>.Instance.CloseView();
		}

        public override void RegisterUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if(sender == (object)Singleton<TrumpMode>.Instance && code == 14 && Singleton<TrumpListView>.Instance.isShowChuZhan())
            {
                // Code 14 carries a List<uint> of trump ids; the cast throws if another type
                // arrives.
                List<uint> changeCampTrumpIds = (List<uint>)param;
                Singleton<TrumpListView>.Instance.updateTrumpTagState(changeCampTrumpIds);
            }
        }

		public Button GetGuideButton()
		{
			return null;
		}

		public override void Update()
		{			
		}

		public override void Destroy()
		{
			base.Destroy();
            Singleton<TrumpListView>.Instance.Clear();
		}

        /// <summary>
        /// Only id 199 gets a vertical offset, -52; every other id returns 0.
        /// </summary>
        public static int ModelDisplayYOffset(uint id)
        {
            if(id == 199)
            {
                return -52;
            }
            return 0;
        }

        /// <summary>
        /// Ids 103 and 192 get scale 1, 200 and 201 get 1.5, and every other id gets 1.8.
        /// </summary>
        public static float ModelDisplayScale(uint id)
        {
            if (id == 103u || id == 192u)
            {
                return 1f;
            }
            else if (id == 200u || id == 201u)
            {

                return 1.5f;
            }


            return 1.8f;
		}
	}
}
