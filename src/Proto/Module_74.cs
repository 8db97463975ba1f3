/*
 * Builds module 74 request bodies. Five of the seven methods write nothing; write_74_2 writes one
 * position byte and write_74_10 writes one count byte.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_74
	{
		public Module_74()
		{
		}

		public static void   write_74_1(MemoryStream msdata)
		{
		}

		public static void   write_74_2(MemoryStream msdata, byte pos)
		{
			proto_util.writeUByte(msdata, pos);   //位置
		}

		public static void   write_74_3(MemoryStream msdata)
		{
		}

		public static void   write_74_4(MemoryStream msdata)
		{
		}

		public static void   write_74_5(MemoryStream msdata)
		{
		}

		public static void   write_74_8(MemoryStream msdata)
		{
		}

		/// <summary>
		/// The byte type caps times at 255.
		/// </summary>
		public static void   write_74_10(MemoryStream msdata, byte times)
		{
			proto_util.writeUByte(msdata, times);   //次数
		}
	}
}
