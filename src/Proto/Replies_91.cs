// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// getCode gives 23297 = 91 × 256 + 1; code, gotNum and type are read in that order, as a
	/// ushort, a uint and a byte.
	/// </summary>
	public class ChainExchangeMsg_91_1
	{
		public ushort code;
		public uint gotNum;
		public byte type;
		public static int getCode() { return 23297; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			gotNum = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
		}
	}

	public class ChainSilverInfoMsg_91_2
	{
		public uint num;
		public static int getCode() { return 23298; }

		public void read(MemoryStream msdata)
		{
			num = proto_util.readUInt(msdata);
		}
	}

	public class ChainRoomListMsg_91_3
	{
		/// <summary>
		/// This list is the whole body; PChainRoom.readLoop fills it and it is never null.
		/// </summary>
		public List<PCustomDataType.PChainRoom> list = new List<PCustomDataType.PChainRoom>();
		public static int getCode() { return 23299; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PChainRoom.readLoop(msdata, list);
		}
	}

	public class ChainJoinRoomMsg_91_4
	{
		public ushort code;
		/// <summary>
		/// roomId here is a ushort, read after code and before the player list.
		/// </summary>
		public ushort roomId;
		public List<PCustomDataType.PChainPlayer> list = new List<PCustomDataType.PChainPlayer>();
		public static int getCode() { return 23300; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			roomId = proto_util.readUShort(msdata);
			PCustomDataType.PChainPlayer.readLoop(msdata, list);
		}
	}

	public class ChainInviteMsg_91_5
	{
		public ushort code;
		public ulong roleId;
		/// <summary>
		/// roomId is read as a uint here, wider than the ushort roomId of ChainJoinRoomMsg_91_4.
		/// Each message must be read with its own width, or name would start at the wrong place.
		/// </summary>
		public uint roomId;
		public string name = string.Empty;
		public byte sex;
		public byte job;
		public ushort lvl;
		public byte vip;
		public static int getCode() { return 23301; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			roomId = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			sex = proto_util.readUByte(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
		}
	}

	public class ChainUpdateStateMsg_91_6
	{
		public ushort code;
		public ulong roleId;
		public byte state;
		public static int getCode() { return 23302; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			state = proto_util.readUByte(msdata);
		}
	}

	public class ChainNotifyToSendPacketMsg_91_7
	{
		public byte round;
		public byte num;
		public uint silver;
		public static int getCode() { return 23303; }

		public void read(MemoryStream msdata)
		{
			// round and num are single bytes, so each is 0 to 255; silver follows as a uint.
			round = proto_util.readUByte(msdata);
			num = proto_util.readUByte(msdata);
			silver = proto_util.readUInt(msdata);
		}
	}

	public class ChainSendRedPacketMsg_91_8
	{
		public ushort code;
		public static int getCode() { return 23304; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class ChainWaitPacketMsg_91_9
	{
		public byte round;
		public ulong roleId;
		public string name = string.Empty;
		public uint silver;
		public static int getCode() { return 23305; }

		public void read(MemoryStream msdata)
		{
			round = proto_util.readUByte(msdata);
			roleId = proto_util.readULong(msdata);
			// name sits between roleId and silver, so silver can only be read once readString has
			// consumed the name.
			name = proto_util.readString(msdata);
			silver = proto_util.readUInt(msdata);
		}
	}

	/// <summary>
	/// The body starts with roleId here, not a code.
	/// </summary>
	public class ChainPacketInfoMsg_91_10
	{
		public ulong roleId;
		public string name = string.Empty;
		public byte job;
		/// <summary>
		/// words is a second string read after job; it starts empty, never null.
		/// </summary>
		public string words = string.Empty;
		public static int getCode() { return 23306; }

		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			words = proto_util.readString(msdata);
		}
	}

	public class ChainGrabPacketMsg_91_11
	{
		public ushort code;
		/// <summary>
		/// silver follows code in every reply, whatever code holds.
		/// </summary>
		public uint silver;
		public static int getCode() { return 23307; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			silver = proto_util.readUInt(msdata);
		}
	}

	public class ChainQuitMsg_91_12
	{
		public ushort code;
		public ulong rid;
		public string name = string.Empty;
		public static int getCode() { return 23308; }

		/// <summary>
		/// read has no branches, so rid and name are always taken after code, whatever code's value
		/// is.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			rid = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
		}
	}

	public class ChainRoundResultMsg_91_13
	{
		public List<PCustomDataType.PChainPlayer> list = new List<PCustomDataType.PChainPlayer>();
		public uint totalAmount;
		public byte num;
		/// <summary>
		/// round is a ushort here, while ChainNotifyToSendPacketMsg_91_7 and
		/// ChainWaitPacketMsg_91_9 read it as a byte; the width follows the message, not the name.
		/// </summary>
		public ushort round;
		public string sendName = string.Empty;
		public ulong bestId;
		public static int getCode() { return 23309; }

		public void read(MemoryStream msdata)
		{
			// Unlike most replies, the list comes first, before totalAmount, num, round, sendName
			// and bestId; everything after it depends on readLoop consuming exactly the list.
			PCustomDataType.PChainPlayer.readLoop(msdata, list);
			totalAmount = proto_util.readUInt(msdata);
			num = proto_util.readUByte(msdata);
			round = proto_util.readUShort(msdata);
			sendName = proto_util.readString(msdata);
			bestId = proto_util.readULong(msdata);
		}
	}

	public class ChainStaticMsg_91_14
	{
		public byte round;
		public ushort bestLuck;
		public uint sendTimes;
		public uint lostSilver;
		/// <summary>
		/// gotSilver alone is signed and read with readInt, so it can hold a negative total, while
		/// lostSilver and the rest are unsigned.
		/// </summary>
		public int gotSilver;
		public static int getCode() { return 23310; }

		public void read(MemoryStream msdata)
		{
			round = proto_util.readUByte(msdata);
			bestLuck = proto_util.readUShort(msdata);
			sendTimes = proto_util.readUInt(msdata);
			lostSilver = proto_util.readUInt(msdata);
			gotSilver = proto_util.readInt(msdata);
		}
	}

	public class ChainKickMsg_91_15
	{
		public ushort code;
		public ulong rid;
		public static int getCode() { return 23311; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// rid comes after code as a ulong; both are always read.
			rid = proto_util.readULong(msdata);
		}
	}

	public class ChainStartMsg_91_16
	{
		public ushort code;
		public static int getCode() { return 23312; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class ChainSilverLackMsg_91_17
	{
		public static int getCode() { return 23313; }

		/// <summary>
		/// No body: read consumes nothing, and receiving code 23313 = 91 × 256 + 17 is the whole
		/// message.
		/// </summary>
		public void read(MemoryStream msdata)
		{
		}
	}

	public class ChainDailyRestCanExchangeMsg_91_18
	{
		/// <summary>
		/// rest is a uint, so it ranges from 0 to 4294967295.
		/// </summary>
		public uint rest;
		public static int getCode() { return 23314; }

		public void read(MemoryStream msdata)
		{
			rest = proto_util.readUInt(msdata);
		}
	}
}
