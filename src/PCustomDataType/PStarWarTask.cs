// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes one entry of taskId, state, num and max in that order, with list helpers that
	/// frame several entries behind a short count.
	/// </summary>
	public class PStarWarTask
	{
		public uint taskId;
		public byte state;
		/// <summary>
		/// num is a signed int while max is a byte, so num can exceed max or be negative; nothing
		/// here compares them.
		/// </summary>
		public int num;
		public byte max;

		public void read(MemoryStream msdata)
		{
			taskId = Proto.proto_util.readUInt(msdata);
			state = Proto.proto_util.readUByte(msdata);
			num = Proto.proto_util.readInt(msdata);
			max = Proto.proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, taskId);
			Proto.proto_util.writeUByte(msdata, state);
			Proto.proto_util.writeInt(msdata, num);
			Proto.proto_util.writeUByte(msdata, max);
		}

		public static void readLoop(MemoryStream msdata, List<PStarWarTask> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PStarWarTask tmp = new PStarWarTask();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PStarWarTask> p)
		{
			// Each entry is written whole before the next, matching readLoop's
			// one-record-at-a-time reading.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
