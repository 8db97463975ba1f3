/*
 * Fixes level at 3 before base Init loads that level's grids and positions.
 */
using UnityEngine;
namespace com.game.module.SoulStar
{
	public class Soul_3 : Soul_Button
	{
		public Soul_3()
		{
		}

		public override void Init()
		{
			level = 3;
			base.Init();
		}

	}
}
