/*
 * Serialises module 72 request bodies, with each write_72_N appending its arguments to msdata
 * through proto_util in parameter order. The methods keep no state and can be called in any order.
 * write_72_8 and write_72_11 add nothing, which leaves the body empty.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;
	using UnityEngine;
	
	public class Module_72
	{
		public Module_72()
		{
		}

		/// <summary>
		/// type is a byte parameter, so a page number above 255 cannot be passed.
		/// </summary>
		public static void   write_72_1(MemoryStream msdata, byte type)
		{
			proto_util.writeUByte(msdata, type);   //商品分页
		}

		public static void   write_72_2(MemoryStream msdata, uint id)
		{
			proto_util.writeUInt(msdata, id);   //道具类型
		}

		/// <summary>
		/// Has the same body as write_72_2 and write_72_4, a single uint id; only the method name
		/// tells the three apart.
		/// </summary>
		public static void   write_72_3(MemoryStream msdata, uint id)
		{
			proto_util.writeUInt(msdata, id);   //道具类型
		}

		public static void   write_72_4(MemoryStream msdata, uint id)
		{
			proto_util.writeUInt(msdata, id);   //道具类型
		}

		/// <summary>
		/// Writes three fields in a fixed order: the shop id, the purchase count as a byte (0-255),
		/// then the auto-buy flag.
		/// </summary>
		public static void   write_72_5(MemoryStream msdata, uint id, byte times, bool isAutoBuy)
		{
			proto_util.writeUInt(msdata, id);   //商店ID
			proto_util.writeUByte(msdata, times);   //购买次数
			proto_util.writeBool(msdata, isAutoBuy);   //封装消耗不足时自动购买
		}

		/// <summary>
		/// Writes id, the auto flag and the colour byte first. The lockPos byte list and the
		/// goodsCost key/value list go last, each through its own loop writer.
		/// </summary>
		public static void   write_72_6(MemoryStream msdata, uint id, bool isAuto, byte saveColor, List<byte> lockPos, List<PCustomDataType.PKeyValue> goodsCost)
		{
			proto_util.writeUInt(msdata, id);   //道具ID
			proto_util.writeBool(msdata, isAuto);   //自动购买
			proto_util.writeUByte(msdata, saveColor);   //保存到背包颜色
			proto_util.writeLoopUByte(msdata, lockPos);   //锁定位置
			PCustomDataType.PKeyValue.writeLoop(msdata, goodsCost);   //道具_数量
		}

		public static void   write_72_7(MemoryStream msdata, uint id, byte type)
		{
			proto_util.writeUInt(msdata, id);   //道具ID
			proto_util.writeUByte(msdata, type);   //类型：1，玩家创建，2点击领取
		}

		public static void   write_72_8(MemoryStream msdata)
		{
		}

		/// <summary>
		/// Unlike write_72_6, this method puts the lockPos list between id and the trailing ushort
		/// num, so num follows however many positions the list holds.
		/// </summary>
		public static void   write_72_9(MemoryStream msdata, uint id, List<byte> lockPos, ushort num)
		{
			proto_util.writeUInt(msdata, id);   //道具ID
			proto_util.writeLoopUByte(msdata, lockPos);   //锁定位置
			proto_util.writeUShort(msdata, num);   //数量
		}

		public static void   write_72_10(MemoryStream msdata, uint id)
		{
			proto_util.writeUInt(msdata, id);   //道具ID
		}

		public static void   write_72_11(MemoryStream msdata)
		{
		}

		/// <summary>
		/// multi is a byte, so a multiplier above 255 cannot be expressed.
		/// </summary>
		public static void   write_72_12(MemoryStream msdata, uint id, byte multi)
		{
			proto_util.writeUInt(msdata, id);   //道具ID
			proto_util.writeUByte(msdata, multi);   //倍数
		}

		public static void   write_72_13(MemoryStream msdata, uint id)
		{
			proto_util.writeUInt(msdata, id);   //道具ID
		}
	}
}
