// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// getCode gives 22529 = 88 × 256 + 1; read takes time, then state, in declaration order.
	/// </summary>
	public class CastleStateMsg_88_1
	{
		public uint time;
		public byte state;
		public static int getCode() { return 22529; }

		public void read(MemoryStream msdata)
		{
			time = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
		}
	}

	public class CastleRoleNumMsg_88_2
	{
		public byte num;
		public static int getCode() { return 22530; }

		public void read(MemoryStream msdata)
		{
			num = proto_util.readUByte(msdata);
		}
	}

	public class CastleTaskMsg_88_3
	{
		public uint monId;
		public byte cur;
		public uint num;
		public byte phase;
		public static int getCode() { return 22531; }

		/// <summary>
		/// cur is read as a byte between two uint reads, so the four reads must keep this order to
		/// stay aligned with the sender.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			monId = proto_util.readUInt(msdata);
			cur = proto_util.readUByte(msdata);
			num = proto_util.readUInt(msdata);
			phase = proto_util.readUByte(msdata);
		}
	}

	public class CastleScoreMsg_88_4
	{
		public uint score;
		public static int getCode() { return 22532; }

		public void read(MemoryStream msdata)
		{
			score = proto_util.readUInt(msdata);
		}
	}

	public class CastleRewardMsg_88_5
	{
		/// <summary>
		/// reward is never null; PKeyValue.readLoop reads the list from msdata into it, and the
		/// list is the message's whole body.
		/// </summary>
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();
		public static int getCode() { return 22533; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}
	}

	/// <summary>
	/// Only a ushort code comes back, so callers learn the outcome from code alone.
	/// </summary>
	public class CastleGetRewardMsg_88_6
	{
		public ushort code;
		public static int getCode() { return 22534; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
		}
	}
}
