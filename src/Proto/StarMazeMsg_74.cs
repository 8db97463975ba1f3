/*
 * Decodes StarMaze messages with ids 74*256+1 = 18945 through 74*256+11 = 18955. Replies take one
 * of four forms: a ushort code, a single status byte, a code followed by a PKeyValue list for
 * exchange and refresh results, or a remainTime uint followed by a PStarMazeInfo list for the
 * activity info reply.
 */
using System.IO;

namespace Proto
{

	/// <summary>
	/// auto gen file, Do not modefy manual!
	/// </summary>



	///星光迷宫信息
	public class StarMazeActivityInfoMsg_74_8
	{
		public uint remainTime;		public System.Collections.Generic.List<PCustomDataType.PStarMazeInfo> list = new System.Collections.Generic.List<PCustomDataType.PStarMazeInfo>();
		public StarMazeActivityInfoMsg_74_8()
		{
		}
		public static int getCode()
		{
			return 18952;
		}
		public void read(MemoryStream msdata)
		{
			// remainTime is read first, and the PStarMazeInfo list begins right after it.
			remainTime = proto_util.readUInt(msdata);			PCustomDataType.PStarMazeInfo.readLoop(msdata, list);
		}
	}

	///星光迷宫传送
	public class StarMazeEnterMsg_74_1
	{
		public ushort code;
		public StarMazeEnterMsg_74_1()
		{
		}
		public static int getCode()
		{
			return 18945;
		}
		public void read(MemoryStream msdata)
		{
			// The body is only a ushort code, the same layout as the portal reply (id 18946).
			code = proto_util.readUShort(msdata);
		}
	}

	//星光迷宫传送门传送
	public class StarMazeEnterPortalMsg_74_2
	{
		public ushort code;
		public StarMazeEnterPortalMsg_74_2()
		{
		}
		public static int getCode()
		{
			return 18946;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	///星光迷宫兑换奖励信息
	public class StarMazeExchangeInfoMsg_74_4
	{
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> info = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
		public StarMazeExchangeInfoMsg_74_4()
		{
		}
		public static int getCode()
		{
			return 18948;
		}
		public void read(MemoryStream msdata)
		{
			// Unlike the exchange and refresh replies, this info reply has no code, so the
			// PKeyValue list starts at the first byte read.
			PCustomDataType.PKeyValue.readLoop(msdata, info);
		}
	}

	///星光迷宫兑换
	public class StarMazeExchangeMsg_74_3
	{
		public ushort code;
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> reward = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
		public StarMazeExchangeMsg_74_3()
		{
		}
		public static int getCode()
		{
			return 18947;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// reward always comes after code, so readLoop starts right after the ushort.
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}
	}

	///星光迷宫正在活动中
	public class StarMazeIsInActivityMsg_74_7
	{
		public byte info;
		public StarMazeIsInActivityMsg_74_7()
		{
		}
		public static int getCode()
		{
			return 18951;
		}
		public void read(MemoryStream msdata)
		{
			// info is kept as a raw byte; read does not turn it into a bool.
			info = proto_util.readUByte(msdata);
		}
	}

	///星光迷宫是否通关
	public class StarMazeIsPassMsg_74_6
	{
		public byte info;
		public StarMazeIsPassMsg_74_6()
		{
		}
		public static int getCode()
		{
			return 18950;
		}
		public void read(MemoryStream msdata)
		{
			// Same single-byte layout as StarMazeIsInActivityMsg_74_7; only the id, 18950,
			// differs.
			info = proto_util.readUByte(msdata);
		}
	}

	///星光迷宫扫荡
	public class StarMazeMopUpMsg_74_10
	{
		public ushort code;		public byte times;
		public StarMazeMopUpMsg_74_10()
		{
		}
		public static int getCode()
		{
			return 18954;
		}
		public void read(MemoryStream msdata)
		{
			// times is a single byte after code, so it holds at most 255.
			code = proto_util.readUShort(msdata);			times = proto_util.readUByte(msdata);
		}
	}

	///星光迷宫刷新兑换列表
	public class StarMazeRefreshExchangeMsg_74_5
	{
		public ushort code;
		public System.Collections.Generic.List<PCustomDataType.PKeyValue> info = new System.Collections.Generic.List<PCustomDataType.PKeyValue>();
		public StarMazeRefreshExchangeMsg_74_5()
		{
		}
		public static int getCode()
		{
			return 18949;
		}
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// code is read before the refreshed PKeyValue list, the same layout as
			// StarMazeExchangeMsg_74_3.
			PCustomDataType.PKeyValue.readLoop(msdata, info);
		}
	}

	///星光迷宫通关后传送回本房间
	public class StarMazeRightPosMsg_74_11
	{
		public byte pos;
		public StarMazeRightPosMsg_74_11()
		{
		}
		public static int getCode()
		{
			return 18955;
		}
		public void read(MemoryStream msdata)
		{
			// pos is one byte read with readUByte.
			pos = proto_util.readUByte(msdata);
		}
	}

	///星光迷宫今日通关情况
	public class StarMazeTodayPassMsg_74_9
	{
		public byte state;
		public StarMazeTodayPassMsg_74_9()
		{
		}
		public static int getCode()
		{
			return 18953;
		}
		public void read(MemoryStream msdata)
		{
			// state is kept as a raw byte from the stream.
			state = proto_util.readUByte(msdata);
		}
	}

}
