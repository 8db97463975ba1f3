/*
 * Builds module 90 request bodies, which are mostly a single card id byte. The other methods write
 * a level ushort, a role id plus a card id, or a page byte, and write_90_3 writes nothing.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_90
	{
		public Module_90()
		{
		}

		public static void   write_90_3(MemoryStream msdata)
		{
		}

		public static void   write_90_4(MemoryStream msdata, byte resId)
		{
			proto_util.writeUByte(msdata, resId);   //主卡id（1-3）魂器没有
		}

		/// <summary>
		/// The card id precedes type, which says whether the card is a main or a secondary card.
		/// </summary>
		public static void   write_90_5(MemoryStream msdata, byte resId, byte type)
		{
			proto_util.writeUByte(msdata, resId);   //卡id 
			proto_util.writeUByte(msdata, type);   //id 1、主卡 2、副卡
		}

		public static void   write_90_6(MemoryStream msdata, byte resId)
		{
			proto_util.writeUByte(msdata, resId);   //卡id
		}

		public static void   write_90_7(MemoryStream msdata, byte resId)
		{
			proto_util.writeUByte(msdata, resId);   //卡id
		}

		/// <summary>
		/// lvl is a ushort, unlike the byte ids elsewhere in this class, so levels up to 65535 fit.
		/// </summary>
		public static void   write_90_9(MemoryStream msdata, ushort lvl)
		{
			proto_util.writeUShort(msdata, lvl);   //卡等级
		}

		public static void   write_90_10(MemoryStream msdata, byte resId)
		{
			proto_util.writeUByte(msdata, resId);   //卡id
		}

		/// <summary>
		/// The ulong role id goes first, then the card id byte.
		/// </summary>
		public static void   write_90_11(MemoryStream msdata, ulong roleId, byte resId)
		{
			proto_util.writeULong(msdata, roleId);   //玩家roleid
			proto_util.writeUByte(msdata, resId);   //卡id
		}

		public static void   write_90_12(MemoryStream msdata, byte page)
		{
			proto_util.writeUByte(msdata, page);   //1-卡牌，2-魂器
		}
	}
}
