/*
 * Builds module 73 request bodies for actions aimed at another role; the role id is written first,
 * then the action's byte and count fields. write_73_3 and write_73_5 write nothing.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_73
	{
		public Module_73()
		{
		}

		public static void   write_73_1(MemoryStream msdata, ulong roleId, byte flag)
		{
			proto_util.writeULong(msdata, roleId);   //对方玩家roleId
			proto_util.writeUByte(msdata, flag);   //1-好友，2-对手，3-仇人，4-情侣，5-黑名单
		}

		/// <summary>
		/// The layout is roleId, then pos, then num; write_73_4 writes the same first two fields
		/// without num.
		/// </summary>
		public static void   write_73_2(MemoryStream msdata, ulong roleId, byte pos, uint num)
		{
			proto_util.writeULong(msdata, roleId);   //玩家roleId
			proto_util.writeUByte(msdata, pos);   //背包位置
			proto_util.writeUInt(msdata, num);   //数量
		}

		public static void   write_73_3(MemoryStream msdata)
		{
		}

		public static void   write_73_4(MemoryStream msdata, ulong roleId, byte pos)
		{
			proto_util.writeULong(msdata, roleId);   //玩家roleId
			proto_util.writeUByte(msdata, pos);   //背包位置
		}

		public static void   write_73_5(MemoryStream msdata)
		{
		}
	}
}
