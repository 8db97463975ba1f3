// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// Carries only a PDailyGoal list, the same shape DailyGoalUpdateMsg_44_2 reads, so the two
	/// differ on the wire only by their getCode value.
	/// </summary>
	public class DailyGoalInfoMsg_44_1
	{
		public List<PCustomDataType.PDailyGoal> goalInfo = new List<PCustomDataType.PDailyGoal>();
		public static int getCode() { return 11265; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PDailyGoal.readLoop(msdata, goalInfo);
		}
	}

	public class DailyGoalUpdateMsg_44_2
	{
		public List<PCustomDataType.PDailyGoal> goalInfo = new List<PCustomDataType.PDailyGoal>();
		public static int getCode() { return 11266; }

		public void read(MemoryStream msdata)
		{
			PCustomDataType.PDailyGoal.readLoop(msdata, goalInfo);
		}
	}

	public class DailyGoalGetRewardMsg_44_3
	{
		public ushort code;
		/// <summary>
		/// id is a byte, so ids above 255 cannot be carried in this reply.
		/// </summary>
		public byte id;
		public static int getCode() { return 11267; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUByte(msdata);
		}
	}

	public class DailyGoalFindBackInfoMsg_44_4
	{
		/// <summary>
		/// exp, diam and coin are three uint values read back to back with no count or tag, so
		/// their order here is the only thing that tells them apart.
		/// </summary>
		public uint exp;
		public uint diam;
		public uint coin;
		public static int getCode() { return 11268; }

		public void read(MemoryStream msdata)
		{
			exp = proto_util.readUInt(msdata);
			diam = proto_util.readUInt(msdata);
			coin = proto_util.readUInt(msdata);
		}
	}

	public class DailyGoalDoFindBackMsg_44_5
	{
		public ushort code;
		public byte type;
		public ushort cost;
		public uint exp;
		public static int getCode() { return 11269; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			// cost sits between the byte type and the uint exp; swapping it with exp would misread
			// both.
			cost = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
		}
	}
}
