/*
 * Battle overlay that lists the top three damage dealers in a team instance. Init caches three
 * name and damage label pairs. The list is redrawn from TeamCopyMode.damageList when the view
 * opens and on data event code 5. While a PVP robot match is running, Update instead redraws once
 * per second from ListDamages. TryOpen opens the overlay, together with the battle top view and
 * the camera view, only on team-copy maps, and closes it otherwise.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.module.battle;
using PCustomDataType;

namespace Com.Game.Module.TeamCopy
{
	public class TeamCopyTipsView:BaseView<TeamCopyTipsView>,BattleViewNode
	{
		private UILabel[] labTopList = null;
		private UILabel[] labDamageList = null;
		/// <summary>
		/// Time.time at which Update may next redraw. Resetting it to 0 on open makes the first
		/// Update redraw at once.
		/// </summary>
		private float changeTime = 0f;
		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		protected override void Init()
		{
			labTopList = new UILabel[3];
			labDamageList = new UILabel[3];
			for (int i = 0; i < 3; i++)
			{
				labTopList[i] = FindInChild<UILabel>("list/"+(i+1)+"/name");
				labTopList[i].text = null;
				labDamageList[i] = FindInChild<UILabel>("list/"+(i+1)+"/num");
				labDamageList[i].text = null;
			}
		}

		protected override void HandleAfterOpenView()
		{
			changeTime = 0f;
			UpdateDamageList();
		}

		public override void RegisterUpdateHandler()
		{
			TeamCopyMode.Instance.dataUpdated+= UpdateTeamcopyHandler;
			
		}

		public override void CancelUpdateHandler()
		{
			TeamCopyMode.Instance.dataUpdated-= UpdateTeamcopyHandler;
		}

		void UpdateTeamcopyHandler(object sender, int code)
		{
			switch (code)
			{
				case 5:
				{
					UpdateDamageList();
					break;
				}
			}
		}
		private void UpdateDamageList()
		{
			// Slots beyond the number of entries are blanked, so a list of 2 leaves the third row
			// empty.
			for (int i = 0; i < 3; i++)
			{
				if (i < TeamCopyMode.Instance.damageList.Count)
				{
					PMemberDamage info = TeamCopyMode.Instance.damageList[i];
					labTopList[i].text = info.name;
					labDamageList[i].text = info.damage.ToString();

				}
				else
				{
					labTopList[i].text = null;
					labDamageList[i].text = null;
				}
			}
		}

		public override void Update()
		{
			if (Time.time>changeTime)
			{
				if (PlayerRobotMgr.Instance.IsPVPRobot)
				{
					var damages = TeamCopyMode.Instance.ListDamages;
					if (damages.Count != 0)
					{
						// Sorts ListDamages in place, highest DamageAll first. Each row then shows
						// DamageReal, which is not the value used for ranking.
						damages.Sort((first, second)=>
						{
							return -first.DamageAll.CompareTo(second.DamageAll);
						});
						for (int i = 0; i < 3 && i < damages.Count; i++)
						{
							var damage = damages[i];
							labTopList[i].text = damage.Name;
							labDamageList[i].text = damage.DamageReal.ToString();
						}
					}
				}
				// Limits redraws to about one per second, whether or not robot mode is active.
				changeTime = Time.time+1;
			}
		}


        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            if (TeamCopyMode.Instance.IsTeamCopyMap())
            {
                battle.OpenTopView();
                OpenView();
                ChangeCamaraTORView.Instance.OpenView();
              
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }
	}
}
