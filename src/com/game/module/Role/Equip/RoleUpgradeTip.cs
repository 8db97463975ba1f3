/*
 * Level-up popup that shows newly opened functions one at a time. CheckAndOpenTip fills the queue
 * and opens the view. HandleAfterOpenView shows the first entry, each Know click shows the next,
 * and the view closes once the queue is empty.
 */
using UnityEngine;
using com.game.manager;
using com.game.data;
using System;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.module.test;
namespace com.game.module.Role.Equip
{
	//玩家升级弹框
	class RoleUpgradeTip : BaseView<RoleUpgradeTip>
	{

		private Button btnKnow;
		private UILabel txtTips;
		List<SysFunctionOpen> list = new List<SysFunctionOpen>();
		public override string url { get { return "UI/Equip/RoleUpgradeTip.assetbundle"; } }
		public override bool isDestroy { get { return true;} }
		public override ViewLayer layerType {get{ return ViewLayer.TopUILabyer;} }
		public override ViewType viewType {get{ return ViewType.CityView;} }

		protected override void Init()
		{
			btnKnow = FindInChild<Button>("anchor/btn_know");
			txtTips = FindInChild<UILabel>("anchor/name");
			btnKnow.onClick = knowClick;
		}


		/// <summary>
		/// Queues functions with hid 0 whose level lies in the range (oldlevel, level]. For
		/// example, going from 9 to 12 takes levels 10, 11 and 12. At most four entries are added
		/// per call.
		/// </summary>
		public void CheckAndOpenTip(int oldlevel,int level)
		{
			//遍历表数据得到新开放的
			Dictionary<uint, object> dic = BaseDataMgr.instance.GetSysOpenFunction();
			int countNum = 0;
			foreach (KeyValuePair<uint, object> kv in dic)
			{
				SysFunctionOpen sysOpen = kv.Value as SysFunctionOpen;
				//根据基础等级、功能开关进行过滤，开放功能提示当前等级开放的功能
				if (sysOpen.hid == 0 && sysOpen.level > oldlevel && sysOpen.level <= level)
				{
					if (++countNum > 4)
					{
						continue;
					}
					list.Add(sysOpen);
				}
			}
			// If the view is already open, new entries just join the queue behind the current one.
			if (list.Count > 0 && !IsOpened)
			{
				//先把数据填好，在OpenView
				OpenView();
			}

		}

		//调用OpenView方法后，触发
		protected override void HandleAfterOpenView()
		{
			showItem ();
		}

		private void showItem()
		{
			// An empty queue, or a view whose label is not found yet, closes the popup.
			if (list.Count <= 0 || txtTips == null)
			{
				CloseView ();
				return;
			}
			SysFunctionOpen itemVo = list[0];
			list.RemoveAt (0);
			// Slashes in the description become backslashes before display.
			txtTips.text = itemVo.desc.Replace('/','\\');

		}
		private void knowClick(GameObject obj)
		{
			showItem();
		}
	}
}
