// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace Proto
{
	public class PowerStarInfoMsg_57_1
	{
		public uint remTimes;
		/// <summary>
		/// showList and recoList are two ushort lists read one after the other, so recoList begins
		/// where showList ended.
		/// </summary>
		public List<ushort> showList = new List<ushort>();
		public List<ushort> recoList = new List<ushort>();
		/// <summary>
		/// recoIndex is a byte, so it can take values 0 to 255.
		/// </summary>
		public byte recoIndex;
		/// <summary>
		/// updateTimes is the only signed field here and is read with readInt, so it can hold a
		/// negative value where the uint counters cannot.
		/// </summary>
		public int updateTimes;
		public uint remBuyTimes;
		public static int getCode() { return 14593; }

		public void read(MemoryStream msdata)
		{
			remTimes = proto_util.readUInt(msdata);
			proto_util.readLoopUShort(msdata, showList);
			proto_util.readLoopUShort(msdata, recoList);
			recoIndex = proto_util.readUByte(msdata);
			updateTimes = proto_util.readInt(msdata);
			remBuyTimes = proto_util.readUInt(msdata);
		}
	}

	/// <summary>
	/// Repeats the remTimes, showList, recoList and recoIndex run of PowerStarInfoMsg_57_1, with
	/// code in front and without updateTimes or remBuyTimes.
	/// </summary>
	public class PowerStarHitMsg_57_2
	{
		public ushort code;
		public uint remTimes;
		public List<ushort> showList = new List<ushort>();
		public List<ushort> recoList = new List<ushort>();
		public byte recoIndex;
		public static int getCode() { return 14594; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			remTimes = proto_util.readUInt(msdata);
			proto_util.readLoopUShort(msdata, showList);
			proto_util.readLoopUShort(msdata, recoList);
			recoIndex = proto_util.readUByte(msdata);
		}
	}

	public class PowerStarUpdateMsg_57_3
	{
		public ushort code;
		public int updateTimes;
		public List<ushort> showList = new List<ushort>();
		public static int getCode() { return 14595; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			updateTimes = proto_util.readInt(msdata);
			proto_util.readLoopUShort(msdata, showList);
		}
	}

	public class PowerStarBuyMsg_57_4
	{
		public ushort code;
		public uint remBuyTimes;
		public static int getCode() { return 14596; }

		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			// remBuyTimes has the same uint width as the field of that name in
			// PowerStarInfoMsg_57_1.
			remBuyTimes = proto_util.readUInt(msdata);
		}
	}
}
