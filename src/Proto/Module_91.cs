/*
 * Builds module 91 request bodies: counts, room ids, ready options, a shout string and a role id,
 * each written in parameter order. write_91_3, 11, 12 and 16 write nothing.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_91
	{
		public Module_91()
		{
		}

		/// <summary>
		/// type picks the instance kind (1-5), and useNum, a uint count, is written after it.
		/// </summary>
		public static void   write_91_1(MemoryStream msdata, byte type, uint useNum)
		{
			proto_util.writeUByte(msdata, type);   //副本类型:1.挖矿;2.试炼;3.除魔;4.军团副本;5.体力
			proto_util.writeUInt(msdata, useNum);   //具体消耗次数
		}

		public static void   write_91_3(MemoryStream msdata)
		{
		}

		/// <summary>
		/// roomId is written for both join modes, so a quick join still sends one.
		/// </summary>
		public static void   write_91_4(MemoryStream msdata, byte joinType, ushort roomId)
		{
			proto_util.writeUByte(msdata, joinType);   //请求方式 1-普通请求（快速加入），2-精准请求
			proto_util.writeUShort(msdata, roomId);   //房间id
		}

		public static void   write_91_5(MemoryStream msdata, ushort roomId)
		{
			proto_util.writeUShort(msdata, roomId);   //房间id
		}

		public static void   write_91_6(MemoryStream msdata, byte opt)
		{
			proto_util.writeUByte(msdata, opt);   //1:准备 2:取消准备
		}

		/// <summary>
		/// words is written by proto_util.writeString, which decides its encoding.
		/// </summary>
		public static void   write_91_8(MemoryStream msdata, string words)
		{
			proto_util.writeString(msdata, words);   //喊话内容 7003消息
		}

		public static void   write_91_11(MemoryStream msdata)
		{
		}

		public static void   write_91_12(MemoryStream msdata)
		{
		}

		public static void   write_91_15(MemoryStream msdata, ulong rid)
		{
			proto_util.writeULong(msdata, rid);   //角色id
		}

		public static void   write_91_16(MemoryStream msdata)
		{
		}
	}
}
