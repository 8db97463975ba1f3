/*
 * Holds a challenger's display and ranking data, plus a comparer that orders challengers by rank.
 */
using System;
using System.Collections.Generic;

namespace Com.Game.Module.Arena
{
	public class ChallengerVo
	{
		public ulong roleId;

		public uint weapon;

		public ushort rank;

		public string name;

		public uint level;

		public ulong fightNum;

		public byte job;

		public byte sex;

		public uint fashion;

		public uint wing;

		public byte weaponStar;

		public byte fashionStar;

		public byte wingStar;
	}
	public class ICChallengerVo : IComparer<ChallengerVo>
	{
		/// <summary>
		/// Sorts descending by rank, so ranks 3, 1, 2 come out as 3, 2, 1; a null argument throws
		/// when its rank is read.
		/// </summary>
		public int Compare(ChallengerVo x, ChallengerVo y)
		{
			return y.rank.CompareTo(x.rank);
		}
	}
}
