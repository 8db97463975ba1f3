/*
 * Plain data holder with public fields and no methods; every numeric field starts at zero unless
 * assigned.
 */
using UnityEngine;
using Com.Game.Utils;
using Com.Game.Module.Manager;
using com.game.sound;

namespace Com.Game.Module.Trump
{
	public class TrumpSpecialEffectVo
    {
		public int value = 0;

		public int startEffect;

		public bool rotationForMain;

		public float effectTime;

		public int rate = 0;

		public int intArg1 = 0;

		public int intArg2 = 0;

		public int intArg3 = 0;

		public string strArg = string.Empty;

		/// <summary>
		/// Stays null until assigned, unlike strArg, which starts as an empty string.
		/// </summary>
		public int[] effects;

		public int skillId;
	}
}
