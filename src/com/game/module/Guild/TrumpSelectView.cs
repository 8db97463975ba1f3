/*
 * Lists the player's rentable trumps in a scrolling grid, one TrumpSelectItem per trump. The
 * grid's built-in "item" row serves as the template for the rest. setTrumpList runs after each
 * opening and clones the template until there are enough rows. trumpOnClick closes the list and
 * asks for OK/Cancel confirmation, and OK passes the trump id on to ConfirmRentTrump.
 */
using System;
using com.game.module.Trump;
using Com.Game.Module.Trump;
using com.game.module.test;
using com.game.Public.Confirm;
using UnityEngine;
using com.game.vo;
using System.Collections.Generic;
using com.game.manager;

namespace Com.Game.Module.Guild
{
    public class TrumpSelectView : BaseView<TrumpSelectView>
    {
        /// <summary>
        /// Rows are only ever added, never removed, so the pool stays at the largest list shown so
        /// far.
        /// </summary>
        private List<TrumpSelectItem> trumpItems;
        private GameObject trumpObjItem;
        private UIGrid trumpListGrid;
        private UIScrollView trumpListScrollView;

		private Button btnClose;


		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}


        protected override void Init()
        {
            initView();
        }

		private void initView()
		{
			trumpListGrid = FindInChild<UIGrid>("ScrolView/grid");
			trumpListScrollView = FindInChild<UIScrollView>("ScrolView");
			trumpListGrid.onReposition += trumpListScrollView.ResetPosition;

			trumpObjItem = trumpListGrid.transform.Find("item").gameObject;
			trumpItems = new List<TrumpSelectItem>();

			TrumpSelectItem rentTrumpItem = new TrumpSelectItem();
			rentTrumpItem.Init(trumpObjItem);

			trumpItems.Add(rentTrumpItem);
			btnClose = FindInChild<Button>("btn_close");
			btnClose.onClick = closeOnClick;
		}

		private void closeOnClick(GameObject go)
		{
			CloseView();
		}

		/// <summary>
		/// The view closes before the confirm dialog appears, so cancelling leaves neither open.
		/// </summary>
		public void trumpOnClick(uint trumpId)
		{
			CloseView();
			ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TrumpSelectView_100"), "OK_CANCEL", () =>
			{
				ConfirmRentTrump(trumpId);
			});
		}

		private void ConfirmRentTrump(uint trumpId)
		{
		}


        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            setTrumpList();
        }

        /// <summary>
        /// Returns without changes when GetMyRentTrumps gives null.
        /// </summary>
        public void setTrumpList()
        {
            List<TrumpVo> trumpVoList = Singleton<TrumpMode>.Instance.GetMyRentTrumps(true);
            if (trumpVoList == null)
            {
                return;
            }
            int curItemCount = trumpItems.Count;
            // Clones only the shortfall. With one existing row and four trumps, three are added;
            // if the list is shorter than the pool, none are added.
            int needItemCount = trumpVoList.Count - curItemCount;
            for (int index = 0; index < needItemCount; index++)
            {
                GameObject itemObject = UnityEngine.Object.Instantiate(trumpObjItem) as GameObject;
                itemObject.gameObject.name = trumpObjItem.gameObject.name;
                // Each clone goes under the template's parent with its transform reset and its
                // layer set to NGUI, so the grid lays it out and the UI camera renders it.
                itemObject.transform.parent = trumpObjItem.transform.parent.transform;
                itemObject.transform.localPosition = Vector3.zero;
                itemObject.transform.localRotation = Quaternion.identity;
                itemObject.transform.localScale = Vector3.one;
                NGUITools.SetLayer(itemObject, LayerMask.NameToLayer("NGUI"));
                TrumpSelectItem trumpItem = new TrumpSelectItem();
                trumpItem.Init(itemObject);
                trumpItems.Add(trumpItem);
            }
            for (int index = 0; index < trumpItems.Count; index++)
            {
                // Rows beyond the list length get null, so leftovers from a longer earlier list
                // are handed no trump.
                trumpItems[index].SetTrumpInfo(index < trumpVoList.Count ? trumpVoList[index] : null, SelectFromMode.RentSelectVieMode);
            }
            // Reposition lays out the rows, and through onReposition it also resets the scroll
            // position.
            trumpListGrid.Reposition();
        }
    }
}
