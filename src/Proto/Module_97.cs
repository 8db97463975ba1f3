/*
 * Builds module 97 request bodies. Four writers send nothing; the rest send an index byte, a page
 * ushort or a uint unique id.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_97
	{
		public Module_97()
		{
		}

		public static void   write_97_3(MemoryStream msdata)
		{
		}

		public static void   write_97_4(MemoryStream msdata)
		{
		}

		public static void   write_97_5(MemoryStream msdata)
		{
		}

		public static void   write_97_6(MemoryStream msdata, byte index)
		{
			proto_util.writeUByte(msdata, index);   //0-4
		}

		public static void   write_97_7(MemoryStream msdata)
		{
		}

		/// <summary>
		/// page is a ushort even though its values, 0 to 3, would fit in a byte.
		/// </summary>
		public static void   write_97_8(MemoryStream msdata, ushort page)
		{
			proto_util.writeUShort(msdata, page);   //0:已生成 1:邀请 2:成员申请 3:已使用
		}

		/// <summary>
		/// write_97_9, 10, 11 and 16 share this one-uint body, and each comment pairs the id with a
		/// different number from 7005 to 7012.
		/// </summary>
		public static void   write_97_9(MemoryStream msdata, uint uniqueId)
		{
			proto_util.writeUInt(msdata, uniqueId);   //7005：自增id
		}

		public static void   write_97_10(MemoryStream msdata, uint uniqueId)
		{
			proto_util.writeUInt(msdata, uniqueId);   //7006：自增id
		}

		public static void   write_97_11(MemoryStream msdata, uint uniqueId)
		{
			proto_util.writeUInt(msdata, uniqueId);   //7007：自增id
		}

		public static void   write_97_16(MemoryStream msdata, uint uniqueId)
		{
			proto_util.writeUInt(msdata, uniqueId);   //7012：自增id
		}
	}
}
