// Written for the build: the fields its callers use, in the order of first use on the wire.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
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

	public class MultiDuelBattleResultMsg_93_8
	{
		public byte result;
		public List<uint> up = new List<uint>();
		public List<uint> down = new List<uint>();
		public static int getCode() { return 23816; }

		public void read(MemoryStream msdata)
		{
			result = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata, up);
			proto_util.readLoopUInt(msdata, down);
		}
	}
}
