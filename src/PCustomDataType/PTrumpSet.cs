// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes a group byte, a set byte and a uint id in that order, with static helpers that
	/// read or write a short-counted list of these.
	/// </summary>
	public class PTrumpSet
	{
		public byte group;
		public byte set;
		public uint id;

		public void read(MemoryStream msdata)
		{
			group = Proto.proto_util.readUByte(msdata);
			set = Proto.proto_util.readUByte(msdata);
			id = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, group);
			Proto.proto_util.writeUByte(msdata, set);
			Proto.proto_util.writeUInt(msdata, id);
		}

		public static void readLoop(MemoryStream msdata, List<PTrumpSet> p)
		{
			// Appends to p; for a count of 2 the stream must hold two complete group, set and id
			// triples after the count.
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PTrumpSet tmp = new PTrumpSet();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PTrumpSet> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
