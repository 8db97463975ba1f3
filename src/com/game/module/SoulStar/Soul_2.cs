/*
 * Fixes level at 2 before base Init loads that level's grids and positions.
 */
using UnityEngine;
namespace com.game.module.SoulStar
{
	public class Soul_2 : Soul_Button
	{
		public Soul_2()
		{
		}

		public override void Init()
		{
			level = 2;
			base.Init();
		}
	}
}
