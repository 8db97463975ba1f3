/*
 * Decodes auction house messages: each class pairs a static getCode id with a read method that
 * fills its public fields from a MemoryStream in declaration order. The id is the first suffix
 * number times 256 plus the second, so AuctionHouseAmountMsg_71_22 returns 71*256+22 = 18198.
 * Scalar fields are always read before any list. Lists are filled by the element type's readLoop
 * or by proto_util's loop readers. List fields are created with the object, so before read they
 * are empty rather than null.
 */
using System.IO;

namespace Proto
{

	/// <summary>
	/// auto gen file, Do not modefy manual!
	/// </summary>



	///拍卖行物品交易总数
	public class AuctionHouseAmountMsg_71_22
	{
		public uint num;
		public AuctionHouseAmountMsg_71_22()
		{
		}
		public static int getCode()
		{
			return 18198;
		}
		/// <summary>
		/// Consumes one uint and nothing more, so any bytes after it stay unread in the stream.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			num = proto_util.readUInt(msdata);
		}
	}

	///关注物品
	public class AuctionHouseAttemtionMsg_71_6
	{
		public AuctionHouseAttemtionMsg_71_6()
		{
		}
		public static int getCode()
		{
			return 18182;
		}
		/// <summary>
		/// Reads nothing, so the stream position is the same after the call as before it.
		/// </summary>
		public void read(MemoryStream msdata)
		{
		}
	}

	///关注物品信息
	public class AuctionHouseAttentionInfoMsg_71_7
	{
		/// <summary>
		/// Filled by PAuctionHouse.readLoop, the same element type used by the booth, info and
		/// search replies.
		/// </summary>
		public System.Collections.Generic.List<PCustomDataType.PAuctionHouse> items = new System.Collections.Generic.List<PCustomDataType.PAuctionHouse>();
		public AuctionHouseAttentionInfoMsg_71_7()
		{
		}
		public static int getCode()
		{
			return 18183;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PAuctionHouse.readLoop(msdata, items);
		}
	}

	///关注物品
	public class AuctionHouseAttentionMsg_71_6
	{
		/// <summary>
		/// Read strictly as code, then itemId, then type; swapping any two reads would shift every
		/// value after them.
		/// </summary>
		public ushort code;		public uint itemId;		public byte type;
		public AuctionHouseAttentionMsg_71_6()
		{
		}
		public static int getCode()
		{
			return 18182;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);			itemId = proto_util.readUInt(msdata);			type = proto_util.readUByte(msdata);
		}
	}

	///摊位信息
	public class AuctionHouseBoothMsg_71_2
	{
		public System.Collections.Generic.List<PCustomDataType.PAuctionHouse> items = new System.Collections.Generic.List<PCustomDataType.PAuctionHouse>();
		public AuctionHouseBoothMsg_71_2()
		{
		}
		public static int getCode()
		{
			return 18178;
		}
		public void read(MemoryStream msdata)
		{
			// The whole body is the item list, so readLoop starts at the first byte of the
			// message.
			PCustomDataType.PAuctionHouse.readLoop(msdata, items);
		}
	}

	///购买物品
	public class AuctionHouseBuyMsg_71_5
	{
		public ushort code;
		public AuctionHouseBuyMsg_71_5()
		{
		}
		public static int getCode()
		{
			return 18181;
		}
		public void read(MemoryStream msdata)
		{
			// The body is a single ushort code with no item data.
			code = proto_util.readUShort(msdata);
		}
	}

	///清除拍卖行记录
	public class AuctionHouseClearLogMsg_71_9
	{
		public AuctionHouseClearLogMsg_71_9()
		{
		}
		public static int getCode()
		{
			return 18185;
		}
		/// <summary>
		/// Has no body; only getCode 18185, which is 71*256+9, identifies it.
		/// </summary>
		public void read(MemoryStream msdata)
		{
		}
	}

	///获取拍卖行的物品筛选类型信息
	public class AuctionHouseFilterInfoMsg_71_20
	{
		/// <summary>
		/// typeInfo is read first and filter second, so filter's data starts where
		/// PAuctionHouseType.readLoop stops.
		/// </summary>
		public System.Collections.Generic.List<PCustomDataType.PAuctionHouseType> typeInfo = new System.Collections.Generic.List<PCustomDataType.PAuctionHouseType>();		public System.Collections.Generic.List<PCustomDataType.PAuctionHouseFilter> filter = new System.Collections.Generic.List<PCustomDataType.PAuctionHouseFilter>();
		public AuctionHouseFilterInfoMsg_71_20()
		{
		}
		public static int getCode()
		{
			return 18196;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PAuctionHouseType.readLoop(msdata, typeInfo);			PCustomDataType.PAuctionHouseFilter.readLoop(msdata, filter);
		}
	}

	///获取关注物品的ids
	public class AuctionHouseGoodsIdsMsg_71_21
	{
		public System.Collections.Generic.List<uint> list = new System.Collections.Generic.List<uint>();
		public AuctionHouseGoodsIdsMsg_71_21()
		{
		}
		public static int getCode()
		{
			return 18197;
		}
		public void read(MemoryStream msdata)
		{
			// Ids arrive as plain uints through proto_util.readLoopUInt, not as PAuctionHouse
			// records.
			proto_util.readLoopUInt(msdata, list);
		}
	}

	///拍卖行信息
	public class AuctionHouseInfoMsg_71_1
	{
		/// <summary>
		/// page and pageSum are single bytes, so each holds a value from 0 to 255.
		/// </summary>
		public byte page;		public byte pageSum;
		public System.Collections.Generic.List<PCustomDataType.PAuctionHouse> items = new System.Collections.Generic.List<PCustomDataType.PAuctionHouse>();
		public AuctionHouseInfoMsg_71_1()
		{
		}
		public static int getCode()
		{
			return 18177;
		}
		public void read(MemoryStream msdata)
		{
			// Both page bytes come before the item list, so the list read begins right after
			// pageSum.
			page = proto_util.readUByte(msdata);			pageSum = proto_util.readUByte(msdata);
			PCustomDataType.PAuctionHouse.readLoop(msdata, items);
		}
	}

	///删除密码
	public class AuctionHousePasswdDelMsg_71_32
	{
		public ushort code;
		public AuctionHousePasswdDelMsg_71_32()
		{
		}
		public static int getCode()
		{
			return 18208;
		}
		public void read(MemoryStream msdata)
		{
			// Like the set and modify replies (ids 18207 and 18209), the body is only a ushort
			// code.
			code = proto_util.readUShort(msdata);
		}
	}

	///拍卖行密码信息
	public class AuctionHousePasswdInfoMsg_71_30
	{
		public byte isSet;
		public AuctionHousePasswdInfoMsg_71_30()
		{
		}
		public static int getCode()
		{
			return 18206;
		}
		public void read(MemoryStream msdata)
		{
			// isSet is kept as a raw byte; read does not turn it into a bool.
			isSet = proto_util.readUByte(msdata);
		}
	}

	///修改密码
	public class AuctionHousePasswdModifyMsg_71_33
	{
		public ushort code;
		public AuctionHousePasswdModifyMsg_71_33()
		{
		}
		public static int getCode()
		{
			return 18209;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	///设置密码
	public class AuctionHousePasswdSetMsg_71_31
	{
		public ushort code;
		public AuctionHousePasswdSetMsg_71_31()
		{
		}
		public static int getCode()
		{
			return 18207;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	///重新出售
	public class AuctionHouseSaleAgainMsg_71_12
	{
		public ushort code;
		public AuctionHouseSaleAgainMsg_71_12()
		{
		}
		public static int getCode()
		{
			return 18188;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	///拍卖行销售信息
	public class AuctionHouseSaleInfoMsg_71_3
	{
		/// <summary>
		/// num is a ushort and the three prices are uints; avePrice is taken from the stream as
		/// sent, not computed from minPrice and maxPrice.
		/// </summary>
		public ushort num;		public uint minPrice;		public uint maxPrice;		public uint avePrice;
		public AuctionHouseSaleInfoMsg_71_3()
		{
		}
		public static int getCode()
		{
			return 18179;
		}
		public void read(MemoryStream msdata)
		{
			num = proto_util.readUShort(msdata);			minPrice = proto_util.readUInt(msdata);			maxPrice = proto_util.readUInt(msdata);			avePrice = proto_util.readUInt(msdata);
		}
	}

	///出售物品
	public class AuctionHouseSaleMsg_71_4
	{
		public ushort code;
		public AuctionHouseSaleMsg_71_4()
		{
		}
		public static int getCode()
		{
			return 18180;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	///下架物品
	public class AuctionHouseSaleOffMsg_71_10
	{
		public ushort code;
		public AuctionHouseSaleOffMsg_71_10()
		{
		}
		public static int getCode()
		{
			return 18186;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	///查询物品
	public class AuctionHouseSearchMsg_71_11
	{
		public byte tag;		public byte type;		public byte subtype;		public byte filter;
		public System.Collections.Generic.List<PCustomDataType.PAuctionHouse> items = new System.Collections.Generic.List<PCustomDataType.PAuctionHouse>();
		public AuctionHouseSearchMsg_71_11()
		{
		}
		public static int getCode()
		{
			return 18187;
		}
		public void read(MemoryStream msdata)
		{
			// The four byte fields tag, type, subtype and filter are read in that order before
			// items.
			tag = proto_util.readUByte(msdata);			type = proto_util.readUByte(msdata);			subtype = proto_util.readUByte(msdata);			filter = proto_util.readUByte(msdata);
			PCustomDataType.PAuctionHouse.readLoop(msdata, items);
		}
	}

	///交易记录
	public class AuctionHouseTradeLogMsg_71_8
	{
		/// <summary>
		/// saleLog is read before buyLog; both hold PTradeLog records, so only their position in
		/// the stream tells them apart.
		/// </summary>
		public System.Collections.Generic.List<PCustomDataType.PTradeLog> saleLog = new System.Collections.Generic.List<PCustomDataType.PTradeLog>();		public System.Collections.Generic.List<PCustomDataType.PTradeLog> buyLog = new System.Collections.Generic.List<PCustomDataType.PTradeLog>();
		public AuctionHouseTradeLogMsg_71_8()
		{
		}
		public static int getCode()
		{
			return 18184;
		}
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PTradeLog.readLoop(msdata, saleLog);			PCustomDataType.PTradeLog.readLoop(msdata, buyLog);
		}
	}

}
