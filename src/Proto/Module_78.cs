/*
 * Builds module 78 request bodies from type and id bytes; write_78_3 writes nothing.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_78
	{
		public Module_78()
		{
		}

		public static void   write_78_1(MemoryStream msdata, byte type)
		{
			proto_util.writeUByte(msdata, type);   //1.锻造；2.进阶；3.融合
		}

		/// <summary>
		/// id is written for every type, although its comment gives it a meaning only when type is
		/// 2.
		/// </summary>
		public static void   write_78_2(MemoryStream msdata, byte type, byte id)
		{
			proto_util.writeUByte(msdata, type);   //1.锻造；2.进阶；3.融合
			proto_util.writeUByte(msdata, id);   //类型为2时，id为进阶类型（0.颜色进阶，1.魂侍进阶）
		}

		public static void   write_78_3(MemoryStream msdata)
		{
		}

		public static void   write_78_4(MemoryStream msdata, byte type)
		{
			proto_util.writeUByte(msdata, type);   //类型：1.转动 2.锁定/解锁 
		}
	}
}
