/*
 * Sets up the list of other guilds. Opening the view first asks GuildMode for page 1 of
 * other-guild data. The list is then redrawn after the view opens and whenever GuildMode reports
 * UPDATE_OTHERGUILD_LIST.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.vo;
using com.net;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Guild
{
	public class OtherGuildView : BaseView<OtherGuildView>
	{
		private Button btnClose;
		private UIGrid applyListGrid;
		private UIScrollView applyListScrollView;
		/// <summary>
		/// Row pool: the grid's built-in "item" row is kept as the template and as the first entry.
		/// </summary>
		private List<GameObject> applyItemList;
		private GameObject applyItemObj;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		protected override void Init()
		{
			btnClose = FindInChild<Button>("btn_return");
			applyListGrid = FindInChild<UIGrid>("content/ScrolView/grid");
			applyListScrollView = FindInChild<UIScrollView>("content/ScrolView");
			// Each re-layout of the grid also resets the scroll view to its start.
			applyListGrid.onReposition += applyListScrollView.ResetPosition;

			applyItemList = new List<GameObject>();
			applyItemObj = applyListGrid.transform.Find("item").gameObject;
			applyItemList.Add(applyItemObj);

			btnClose.onClick = CloseOnClick;
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated += UpdateOtherGuildListHandle;
		}
		public override void CancelUpdateHandler()
		{
			Singleton<GuildMode>.Instance.dataUpdated -= UpdateOtherGuildListHandle;
		}

		private void UpdateOtherGuildListHandle(System.Object sender, int type)
		{
			if (Singleton<GuildMode>.Instance.UPDATE_OTHERGUILD_LIST == type)
			{
				UpdateOtherGuildList();
			}
		}

		private void UpdateOtherGuildList()
		{

		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			UpdateOtherGuildList();
		}
		public override void OpenView()
		{
			// The request goes out before base.OpenView, so the reply may arrive while the view is
			// still opening.
			Singleton<GuildMode>.Instance.GetOtherGuildInfo(1);
			base.OpenView();
		}

		void CloseOnClick(GameObject go)
		{
			CloseView();
		}
	}
}
