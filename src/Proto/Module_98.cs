/*
 * Builds module 98 request bodies. Seven writers send nothing, write_98_7 sends a key/value list,
 * and write_98_9 and write_98_12 each send a page byte.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;
	using UnityEngine;
	
	public class Module_98
	{
		public Module_98()
		{
		}

		public static void   write_98_2(MemoryStream msdata)
		{
		}

		public static void   write_98_3(MemoryStream msdata)
		{
		}

		public static void   write_98_4(MemoryStream msdata)
		{
		}

		public static void   write_98_5(MemoryStream msdata)
		{
		}

		public static void   write_98_6(MemoryStream msdata)
		{
		}

		/// <summary>
		/// The whole body is this list, written by PKeyValue.writeLoop, with each pair holding an
		/// item id and a count.
		/// </summary>
		public static void   write_98_7(MemoryStream msdata, List<PCustomDataType.PKeyValue> list)
		{
			PCustomDataType.PKeyValue.writeLoop(msdata, list);   //道具id_数量
		}

		public static void   write_98_9(MemoryStream msdata, byte page)
		{
			proto_util.writeUByte(msdata, page);   //0:全部 1:神灵魂器 2:道具
		}

		public static void   write_98_10(MemoryStream msdata)
		{
		}

		public static void   write_98_11(MemoryStream msdata)
		{
		}

		/// <summary>
		/// Uses the same single-byte layout as write_98_9.
		/// </summary>
		public static void   write_98_12(MemoryStream msdata, byte page)
		{
			proto_util.writeUByte(msdata, page);   //4:同上
		}
	}
}
