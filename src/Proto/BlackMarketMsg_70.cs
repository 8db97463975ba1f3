/*
 * Decodes black market replies: a coin value, a buy result with a pos byte, and full or refreshed
 * listings of PBlackMarket records. Ids use the same suffix rule as the other message files, so
 * BlackMarketRefreshMsg_70_4 returns 70*256+4 = 17924.
 */
using System.IO;

namespace Proto
{

	/// <summary>
	/// auto gen file, Do not modefy manual!
	/// </summary>



	///黑市币
	public class BlackMarketBlackCoinMsg_70_1
	{
		public uint coin;
		public BlackMarketBlackCoinMsg_70_1()
		{
		}
		public static int getCode()
		{
			return 17921;
		}
		public void read(MemoryStream msdata)
		{
			coin = proto_util.readUInt(msdata);
		}
	}

	///黑市-购买
	public class BlackMarketBuyMsg_70_3
	{
		public ushort code;		public byte pos;
		public BlackMarketBuyMsg_70_3()
		{
		}
		public static int getCode()
		{
			return 17923;
		}
		public void read(MemoryStream msdata)
		{
			// code comes first, then the single pos byte.
			code = proto_util.readUShort(msdata);			pos = proto_util.readUByte(msdata);
		}
	}

	///黑市信息
	public class BlackMarketInfoMsg_70_2
	{
		/// <summary>
		/// The info and refresh replies share the diamRefreshCount, diamRefreshMaxCount and posInfo
		/// layout; info opens with nextTimeRe where refresh opens with code.
		/// </summary>
		public ushort nextTimeRe;		public ushort diamRefreshCount;		public ushort diamRefreshMaxCount;
		public System.Collections.Generic.List<PCustomDataType.PBlackMarket> posInfo = new System.Collections.Generic.List<PCustomDataType.PBlackMarket>();
		public BlackMarketInfoMsg_70_2()
		{
		}
		public static int getCode()
		{
			return 17922;
		}
		public void read(MemoryStream msdata)
		{
			nextTimeRe = proto_util.readUShort(msdata);			diamRefreshCount = proto_util.readUShort(msdata);			diamRefreshMaxCount = proto_util.readUShort(msdata);
			// posInfo is read last, after the three ushorts.
			PCustomDataType.PBlackMarket.readLoop(msdata, posInfo);
		}
	}

	///黑市-刷新
	public class BlackMarketRefreshMsg_70_4
	{
		public ushort code;		public ushort diamRefreshCount;		public ushort diamRefreshMaxCount;
		public System.Collections.Generic.List<PCustomDataType.PBlackMarket> posInfo = new System.Collections.Generic.List<PCustomDataType.PBlackMarket>();
		public BlackMarketRefreshMsg_70_4()
		{
		}
		public static int getCode()
		{
			return 17924;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);			diamRefreshCount = proto_util.readUShort(msdata);			diamRefreshMaxCount = proto_util.readUShort(msdata);
			PCustomDataType.PBlackMarket.readLoop(msdata, posInfo);
		}
	}

}
