/*
 * Builds module 95 request bodies keyed by weapon id. write_95_1 writes nothing, write_95_2 to
 * write_95_8 each write one uint weapon id, and write_95_9 and write_95_10 add a second field
 * after it.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_95
	{
		public Module_95()
		{
		}

		public static void   write_95_1(MemoryStream msdata)
		{
		}

		public static void   write_95_2(MemoryStream msdata, uint weaponId)
		{
			proto_util.writeUInt(msdata, weaponId);   //武器id
		}

		/// <summary>
		/// The bodies from write_95_2 through write_95_8 are identical; only the method name tells
		/// them apart.
		/// </summary>
		public static void   write_95_3(MemoryStream msdata, uint weaponId)
		{
			proto_util.writeUInt(msdata, weaponId);   //武器id
		}

		public static void   write_95_4(MemoryStream msdata, uint weaponId)
		{
			proto_util.writeUInt(msdata, weaponId);   //武器id
		}

		public static void   write_95_5(MemoryStream msdata, uint weaponId)
		{
			proto_util.writeUInt(msdata, weaponId);   //武器id
		}

		public static void   write_95_6(MemoryStream msdata, uint weaponId)
		{
			proto_util.writeUInt(msdata, weaponId);   //武器id
		}

		public static void   write_95_7(MemoryStream msdata, uint weaponId)
		{
			proto_util.writeUInt(msdata, weaponId);   //武器id
		}

		public static void   write_95_8(MemoryStream msdata, uint weaponId)
		{
			proto_util.writeUInt(msdata, weaponId);   //武器id
		}

		/// <summary>
		/// goodsId follows weaponId, and its comment lets it be either an item id or a buff id.
		/// </summary>
		public static void   write_95_9(MemoryStream msdata, uint weaponId, uint goodsId)
		{
			proto_util.writeUInt(msdata, weaponId);   //武器id
			proto_util.writeUInt(msdata, goodsId);   //道具id，buffid 
		}

		/// <summary>
		/// index is a byte whose comment limits it to 1-4; other values are written unchanged.
		/// </summary>
		public static void   write_95_10(MemoryStream msdata, uint weaponId, byte index)
		{
			proto_util.writeUInt(msdata, weaponId);   //武器id
			proto_util.writeUByte(msdata, index);   //第几位(1-4)
		}
	}
}
