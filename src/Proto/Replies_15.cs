// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class MallBuyGoodsMsg_15_1
	{
		public ushort code;
		public byte page;
		public uint id;
		public ushort num;
		/// <summary>
		/// 3841 is 15 × 256 + 1, matching the 15_1 suffix. The other codes in this file each add
		/// their sub-id to 3840, ending at 3844 for 15_4.
		/// </summary>
		public static int getCode() { return 3841; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			page = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
			num = proto_util.readUShort(msdata);
		}
	}

	public class MallLimitInfoMsg_15_2
	{
		public byte page;
		public List<PCustomDataType.PLimitGoods> limit = new List<PCustomDataType.PLimitGoods>();
		public List<PCustomDataType.PSubTypeInfo> list = new List<PCustomDataType.PSubTypeInfo>();
		public static int getCode() { return 3842; }

		/// <summary>
		/// page comes before both lists, and limit is read in full before list begins, so the two
		/// readLoop calls must stay in this order.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			page = proto_util.readUByte(msdata);
			PCustomDataType.PLimitGoods.readLoop(msdata, limit);
			PCustomDataType.PSubTypeInfo.readLoop(msdata, list);
		}
	}

	public class MallGiveGoodsMsg_15_3
	{
		public ushort code;
		public byte page;
		public uint id;
		public uint restServerNum;
		/// <summary>
		/// giveMax is the only signed field in these replies and is read with readInt, while the
		/// fields around it are unsigned.
		/// </summary>
		public int giveMax;
		public static int getCode() { return 3843; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			page = proto_util.readUByte(msdata);
			id = proto_util.readUInt(msdata);
			restServerNum = proto_util.readUInt(msdata);
			giveMax = proto_util.readInt(msdata);
		}
	}

	public class MallNoticeGiveMsg_15_4
	{
		/// <summary>
		/// Starts as an empty string, so friendName is never null even if read is never called.
		/// </summary>
		public string friendName = string.Empty;
		public static int getCode() { return 3844; }

		public void read(MemoryStream msdata)
		{
			friendName = proto_util.readString(msdata);
		}
	}
}
