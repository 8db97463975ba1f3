/*
 * Builds module 83 request bodies; three methods write nothing, and write_83_4 writes one
 * direction byte, 1 or 2.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_83
	{
		public Module_83()
		{
		}

		public static void   write_83_1(MemoryStream msdata)
		{
		}

		public static void   write_83_2(MemoryStream msdata)
		{
		}

		public static void   write_83_3(MemoryStream msdata)
		{
		}

		public static void   write_83_4(MemoryStream msdata, byte type)
		{
			proto_util.writeUByte(msdata, type);   //1:铜币转金币 2:金币转铜币
		}
	}
}
