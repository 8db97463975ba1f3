// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes a bossType, hour and min triple in that order, with hour carried as a uint and
	/// min as a ushort.
	/// </summary>
	public class PSummonNextTime
	{
		public uint bossType;
		public uint hour;
		public ushort min;

		public void read(MemoryStream msdata)
		{
			bossType = Proto.proto_util.readUInt(msdata);
			hour = Proto.proto_util.readUInt(msdata);
			min = Proto.proto_util.readUShort(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, bossType);
			Proto.proto_util.writeUInt(msdata, hour);
			Proto.proto_util.writeUShort(msdata, min);
		}

		public static void readLoop(MemoryStream msdata, List<PSummonNextTime> p)
		{
			// For a count of 2 this reads bossType, hour and min twice and appends two objects to
			// p, leaving the stream just past the second min.
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PSummonNextTime tmp = new PSummonNextTime();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PSummonNextTime> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
