/*
 * Builds module 87 bodies: write_87_1 writes nothing, and write_87_2 writes one uint item id.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_87
	{
		public Module_87()
		{
		}

		public static void   write_87_1(MemoryStream msdata)
		{
		}

		public static void   write_87_2(MemoryStream msdata, uint id)
		{
			proto_util.writeUInt(msdata, id);   //道具ID
		}
	}
}
