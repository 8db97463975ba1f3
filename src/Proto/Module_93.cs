/*
 * Holds the module 93 reply codes, each equal to 93 * 256 plus a message number, and one empty
 * request writer.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_93
	{
		// Reply codes the controls register, module * 256 + message.
		public const ushort IS_MULTI_DUEL_INFO_93_1 = 93 * 256 + 1;
		/// <summary>
		/// 93 * 256 = 23808, so these codes run from 23809 to 23818; module 255 with message 255
		/// gives 65535, the most a ushort can hold.
		/// </summary>
		public const ushort CROSS_COIN_INFO_93_2 = 93 * 256 + 2;
		public const ushort IS_MULTI_DUEL_STATE_93_3 = 93 * 256 + 3;
		public const ushort CROSS_MUTIL_DUEL_FUMBLE_93_6 = 93 * 256 + 6;
		public const ushort CROSS_MUTIL_DUEL_START_FIGHT_93_7 = 93 * 256 + 7;
		public const ushort CROSS_MULTI_DUEL_BATTLE_93_8 = 93 * 256 + 8;
		public const ushort CROSS_MULTI_DUEL_STAT_RESULT_93_9 = 93 * 256 + 9;
		public const ushort CROSS_MULTI_DUEL_RANK_INFO_93_10 = 93 * 256 + 10;

		public Module_93()
		{
		}

		/// <summary>
		/// Writes nothing; it shares message number 10 with CROSS_MULTI_DUEL_RANK_INFO_93_10.
		/// </summary>
		public static void   write_93_10(MemoryStream msdata)
		{
		}
	}
}
