/*
 * Builds module 79 request bodies; only write_79_2 writes anything, a single seat position byte.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_79
	{
		public Module_79()
		{
		}

		public static void   write_79_1(MemoryStream msdata)
		{
		}

		/// <summary>
		/// pos is the target seat, sent as a byte.
		/// </summary>
		public static void   write_79_2(MemoryStream msdata, byte pos)
		{
			proto_util.writeUByte(msdata, pos);   //转移座位
		}

		public static void   write_79_3(MemoryStream msdata)
		{
		}

		public static void   write_79_4(MemoryStream msdata)
		{
		}
	}
}
