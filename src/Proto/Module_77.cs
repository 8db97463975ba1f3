/*
 * Builds module 77 request bodies field by field through proto_util, with no state kept between
 * calls. Ten methods write nothing: write_77_6, 10, 11, 12, 14, 17, 18, 22, 23 and 24. The rest
 * write one to three small fields, whose meanings are given beside each write.
 */
namespace Proto
{
	using System.IO;
	using UnityEngine;
	
	public class Module_77
	{
		public Module_77()
		{
		}

		public static void   write_77_1(MemoryStream msdata, ulong roleId)
		{
			proto_util.writeULong(msdata, roleId);   //申请加入roleId
		}

		/// <summary>
		/// Both fields are always written, whatever value type holds.
		/// </summary>
		public static void   write_77_2(MemoryStream msdata, byte type, bool isForce)
		{
			proto_util.writeUByte(msdata, type);   //申请类型：1，创建 2，加入指定
			proto_util.writeBool(msdata, isForce);   //是否强制修改名字
		}

		/// <summary>
		/// The layout is the type byte, the role id, then the agree flag; the role id is sent for
		/// both reply kinds.
		/// </summary>
		public static void   write_77_3(MemoryStream msdata, byte type, ulong roleId, bool isAgree)
		{
			proto_util.writeUByte(msdata, type);   //请求方式：1，队长回复 2，队员回复
			proto_util.writeULong(msdata, roleId);   //申请加入roleId
			proto_util.writeBool(msdata, isAgree);   //是否同意
		}

		public static void   write_77_6(MemoryStream msdata)
		{
		}

		public static void   write_77_8(MemoryStream msdata, byte type)
		{
			proto_util.writeUByte(msdata, type);   //1申请协战 2取消协战请求 3同意 4拒绝
		}

		public static void   write_77_9(MemoryStream msdata, byte level)
		{
			proto_util.writeUByte(msdata, level);   //难度
		}

		public static void   write_77_10(MemoryStream msdata)
		{
		}

		public static void   write_77_11(MemoryStream msdata)
		{
		}

		public static void   write_77_12(MemoryStream msdata)
		{
		}

		public static void   write_77_13(MemoryStream msdata, byte id)
		{
			proto_util.writeUByte(msdata, id);   //减伤技能编号
		}

		public static void   write_77_14(MemoryStream msdata)
		{
		}

		/// <summary>
		/// answer is written as given; this method does not limit it to 0-6, so callers must keep
		/// it in range.
		/// </summary>
		public static void   write_77_15(MemoryStream msdata, byte answer)
		{
			proto_util.writeUByte(msdata, answer);   //0-6：0不送
		}

		public static void   write_77_17(MemoryStream msdata)
		{
		}

		public static void   write_77_18(MemoryStream msdata)
		{
		}

		public static void   write_77_19(MemoryStream msdata, uint id)
		{
			proto_util.writeUInt(msdata, id);   //奸商礼包id
		}

		public static void   write_77_21(MemoryStream msdata, byte progressId)
		{
			proto_util.writeUByte(msdata, progressId);   //1:提交神器 2:回合结束
		}

		public static void   write_77_22(MemoryStream msdata)
		{
		}

		public static void   write_77_23(MemoryStream msdata)
		{
		}

		public static void   write_77_24(MemoryStream msdata)
		{
		}

		/// <summary>
		/// id is a byte and num is a uint, and id is written first.
		/// </summary>
		public static void   write_77_25(MemoryStream msdata, byte id, uint num)
		{
			proto_util.writeUByte(msdata, id);   //0-3
			proto_util.writeUInt(msdata, num);
		}

		/// <summary>
		/// Writes a single byte that the comment limits to 0 or 1; any other value is written
		/// unchanged.
		/// </summary>
		public static void   write_77_26(MemoryStream msdata, byte id)
		{
			proto_util.writeUByte(msdata, id);   //0,1
		}
	}
}
