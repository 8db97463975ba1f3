// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	/// <summary>
	/// getCode gives 23809 = 93 × 256 + 1; tenTimes and maxTenTimes are two uints read in that
	/// order.
	/// </summary>
	public class MultiDuelInfoMsg_93_1
	{
		public uint tenTimes;
		public uint maxTenTimes;
		public static int getCode() { return 23809; }

		public void read(MemoryStream msdata)
		{
			tenTimes = proto_util.readUInt(msdata);
			maxTenTimes = proto_util.readUInt(msdata);
		}
	}

	public class MultiDuelCrossCoinMsg_93_2
	{
		public uint num;
		public static int getCode() { return 23810; }

		public void read(MemoryStream msdata)
		{
			num = proto_util.readUInt(msdata);
		}
	}

	/// <summary>
	/// getCode gives 23816 = 93 × 256 + 8. After the result byte come two lists, up then down, each
	/// filled by PMdResult.readLoop, so down can only be read after up is fully consumed.
	/// </summary>
	public class MultiDuelBattleResultMsg_93_8
	{
		public byte result;
		public List<PCustomDataType.PMdResult> up = new List<PCustomDataType.PMdResult>();
		public List<PCustomDataType.PMdResult> down = new List<PCustomDataType.PMdResult>();
		public static int getCode() { return 23816; }

		public void read(MemoryStream msdata)
		{
			result = proto_util.readUByte(msdata);
			PCustomDataType.PMdResult.readLoop(msdata, up);
			PCustomDataType.PMdResult.readLoop(msdata, down);
		}
	}
}
