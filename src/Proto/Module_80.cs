/*
 * Builds module 80 request bodies around a chapter byte; write_80_1 and write_80_3 write nothing.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_80
	{
		public Module_80()
		{
		}

		public static void   write_80_1(MemoryStream msdata)
		{
		}

		/// <summary>
		/// id is written before type; write_80_5 sends the chapter byte on its own.
		/// </summary>
		public static void   write_80_2(MemoryStream msdata, byte id, byte type)
		{
			proto_util.writeUByte(msdata, id);   //章节
			proto_util.writeUByte(msdata, type);   //1:剧情战斗  2:准备战斗 3:战斗失败重新挑战；4:战败 5:战胜
		}

		public static void   write_80_3(MemoryStream msdata)
		{
		}

		public static void   write_80_5(MemoryStream msdata, byte id)
		{
			proto_util.writeUByte(msdata, id);   //章节
		}
	}
}
