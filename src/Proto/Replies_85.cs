// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// Every class here pairs a static getCode with a read of one message. getCode equals the first
	/// number in the class name times 256 plus the second, so 21761 = 85 × 256 + 1. read must take
	/// the fields in exactly this order, since each read starts where the previous one stopped.
	/// </summary>
	public class ConvoyInfoMsg_85_1
	{
		public byte state;
		/// <summary>
		/// restTime is read as a uint between single-byte fields; moving it would misalign
		/// freeTimes and everything after it.
		/// </summary>
		public uint restTime;
		public byte freeTimes;
		public byte restConvoyTimes;
		public byte restRobTimes;
		public byte fairy;
		public static int getCode() { return 21761; }

		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
			restTime = proto_util.readUInt(msdata);
			freeTimes = proto_util.readUByte(msdata);
			restConvoyTimes = proto_util.readUByte(msdata);
			restRobTimes = proto_util.readUByte(msdata);
			fairy = proto_util.readUByte(msdata);
		}
	}

	public class ConvoyDoubleStateMsg_85_2
	{
		public byte state;
		public static int getCode() { return 21762; }

		public void read(MemoryStream msdata)
		{
			state = proto_util.readUByte(msdata);
		}
	}

	public class ConvoyRefreshFairyMsg_85_3
	{
		public ushort code;
		public byte freeTimes;
		public byte fairy;
		public static int getCode() { return 21763; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			freeTimes = proto_util.readUByte(msdata);
			fairy = proto_util.readUByte(msdata);
		}
	}

	public class ConvoyStartMsg_85_4
	{
		public ushort code;
		public byte restConvoyTimes;
		public static int getCode() { return 21764; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			restConvoyTimes = proto_util.readUByte(msdata);
		}
	}

	public class ConvoyQuitMsg_85_5
	{
		public ushort code;
		public static int getCode() { return 21765; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class ConvoyCommitMsg_85_6
	{
		public ushort code;
		public static int getCode() { return 21766; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class ConvoyFailMsg_85_8
	{
		public static int getCode() { return 21768; }

		/// <summary>
		/// The message has no body, so read consumes nothing and the arrival of code 21768 = 85 ×
		/// 256 + 8 is the whole signal.
		/// </summary>
		public void read(MemoryStream msdata)
		{
		}
	}

	public class ConvoyCallMsg_85_9
	{
		public ushort code;
		public byte fairy;
		public static int getCode() { return 21769; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			fairy = proto_util.readUByte(msdata);
		}
	}

	public class ConvoyUpdateBeRobbedTimesMsg_85_10
	{
		/// <summary>
		/// The list is created with the object, so robRoles is never null; readLoopULong fills it
		/// before id and times are read, so those two follow the list on the wire.
		/// </summary>
		public List<ulong> robRoles = new List<ulong>();
		public uint id;
		public byte times;
		public static int getCode() { return 21770; }

		public void read(MemoryStream msdata)
		{
			proto_util.readLoopULong(msdata, robRoles);
			id = proto_util.readUInt(msdata);
			times = proto_util.readUByte(msdata);
		}
	}

	public class ConvoySeekForHelpMsg_85_11
	{
		public ushort code;
		public ulong roleId;
		/// <summary>
		/// Starts as string.Empty, so an unread message gives an empty name, never null.
		/// </summary>
		public string name = string.Empty;
		public byte sex;
		public byte job;
		public ushort lvl;
		public byte vip;
		public static int getCode() { return 21771; }

		/// <summary>
		/// roleId is a ulong and lvl a ushort among byte fields; changing any field's type changes
		/// what read takes and shifts every field after it.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			sex = proto_util.readUByte(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			vip = proto_util.readUByte(msdata);
		}
	}

	public class ConvoyFlyToMeMsg_85_12
	{
		public ushort code;
		public static int getCode() { return 21772; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}

	public class ConvoyFairyBeKilledMsg_85_13
	{
		/// <summary>
		/// Like name in ConvoySeekForHelpMsg_85_11, this starts empty rather than null until read
		/// fills it.
		/// </summary>
		public string name = string.Empty;
		public static int getCode() { return 21773; }

		public void read(MemoryStream msdata)
		{
			name = proto_util.readString(msdata);
		}
	}

	public class ConvoyOneKeyMsg_85_14
	{
		public ushort code;
		public byte restConvoyTimes;
		public static int getCode() { return 21774; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			restConvoyTimes = proto_util.readUByte(msdata);
		}
	}
}
