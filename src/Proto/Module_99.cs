/*
 * Builds module 99 bodies: two writers send nothing, and write_99_3 sends one ulong achievement
 * target id.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_99
	{
		public Module_99()
		{
		}

		public static void   write_99_1(MemoryStream msdata)
		{
		}

		public static void   write_99_2(MemoryStream msdata)
		{
		}

		public static void   write_99_3(MemoryStream msdata, ulong id)
		{
			proto_util.writeULong(msdata, id);   //成就目标ID
		}
	}
}
