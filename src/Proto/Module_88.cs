/*
 * Builds module 88 request bodies; four methods write nothing, and write_88_6 writes one
 * prompt-type byte, 0 or 1.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_88
	{
		public Module_88()
		{
		}

		public static void   write_88_1(MemoryStream msdata)
		{
		}

		public static void   write_88_2(MemoryStream msdata)
		{
		}

		public static void   write_88_3(MemoryStream msdata)
		{
		}

		public static void   write_88_4(MemoryStream msdata)
		{
		}

		public static void   write_88_6(MemoryStream msdata, byte type)
		{
			proto_util.writeUByte(msdata, type);   //0-绑定提示，1-等级不足提示
		}
	}
}
