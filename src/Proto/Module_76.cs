/*
 * Builds module 76 request bodies, which are mostly a role id, a string, a page number or settings
 * bytes. Each method writes through proto_util in parameter order and keeps no state between
 * calls. write_76_8 and write_76_12 write nothing.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_76
	{
		public Module_76()
		{
		}

		/// <summary>
		/// roleId is unsigned, so the -1 named in the comment has to be passed as
		/// unchecked((ulong)-1), which is ulong.MaxValue, 18446744073709551615.
		/// </summary>
		public static void   write_76_1(MemoryStream msdata, ulong roleId)
		{
			proto_util.writeULong(msdata, roleId);   //玩家roleId，-1表示自己
		}

		public static void   write_76_2(MemoryStream msdata, ulong roleId, byte page)
		{
			proto_util.writeULong(msdata, roleId);   //role_id
			proto_util.writeUByte(msdata, page);   //分页
		}

		public static void   write_76_3(MemoryStream msdata, ulong roleId)
		{
			proto_util.writeULong(msdata, roleId);   //玩家roleId
		}

		public static void   write_76_4(MemoryStream msdata, string info)
		{
			proto_util.writeString(msdata, info);   //搜索信息
		}

		public static void   write_76_5(MemoryStream msdata, ulong roleId)
		{
			proto_util.writeULong(msdata, roleId);   //玩家roleId
		}

		/// <summary>
		/// roleId precedes message, and the reader must take them in that order.
		/// </summary>
		public static void   write_76_6(MemoryStream msdata, ulong roleId, string message)
		{
			proto_util.writeULong(msdata, roleId);   //玩家roleId
			proto_util.writeString(msdata, message);   //私聊内容
		}

		/// <summary>
		/// num is a uint even though it holds a page, unlike the byte page in write_76_2.
		/// </summary>
		public static void   write_76_7(MemoryStream msdata, uint num)
		{
			proto_util.writeUInt(msdata, num);   //分页：0,1都为第一页
		}

		public static void   write_76_8(MemoryStream msdata)
		{
		}

		public static void   write_76_9(MemoryStream msdata, uint id)
		{
			proto_util.writeUInt(msdata, id);   //道具id
		}

		public static void   write_76_10(MemoryStream msdata, byte messageSetting)
		{
			proto_util.writeUByte(msdata, messageSetting);   //消息屏蔽设置
		}

		/// <summary>
		/// Writes two bytes in order: the chat channel, then the show/hide flag.
		/// </summary>
		public static void   write_76_11(MemoryStream msdata, byte chatType, byte showType)
		{
			proto_util.writeUByte(msdata, chatType);   //聊天显示设置:1:全服 2:队伍 3:帮派 4:密聊
			proto_util.writeUByte(msdata, showType);   //聊天窗口显示隐藏(0:显示,1:隐藏)
		}

		public static void   write_76_12(MemoryStream msdata)
		{
		}

		public static void   write_76_13(MemoryStream msdata, byte sex)
		{
			proto_util.writeUByte(msdata, sex);   //编辑性别(0:男;1:女)
		}

		public static void   write_76_14(MemoryStream msdata, string city)
		{
			proto_util.writeString(msdata, city);   //编辑城市
		}
	}
}
