/*
 * Builds module 82 request bodies. Seven of the ten methods write nothing; write_82_4 writes a
 * uint weapon id, write_82_7 a ulong friend role id and write_82_30 a page byte.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_82
	{
		public Module_82()
		{
		}

		public static void   write_82_1(MemoryStream msdata)
		{
		}

		public static void   write_82_2(MemoryStream msdata)
		{
		}

		public static void   write_82_3(MemoryStream msdata)
		{
		}

		public static void   write_82_4(MemoryStream msdata, uint id)
		{
			proto_util.writeUInt(msdata, id);   //武器id
		}

		public static void   write_82_6(MemoryStream msdata)
		{
		}

		/// <summary>
		/// The id here is a ulong, wider than the uint id in write_82_4.
		/// </summary>
		public static void   write_82_7(MemoryStream msdata, ulong id)
		{
			proto_util.writeULong(msdata, id);   //好友角色id
		}

		public static void   write_82_9(MemoryStream msdata)
		{
		}

		public static void   write_82_20(MemoryStream msdata)
		{
		}

		public static void   write_82_30(MemoryStream msdata, byte page)
		{
			proto_util.writeUByte(msdata, page);   //0，1- 竖排主动技，2 - 横排被动技能，
		}

		public static void   write_82_31(MemoryStream msdata)
		{
		}
	}
}
