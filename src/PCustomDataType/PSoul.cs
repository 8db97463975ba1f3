// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes one record of five values and can copy itself by round-tripping through a fresh
	/// MemoryStream. DeepCopy depends on read and write matching exactly: it writes this object,
	/// rewinds the stream, and reads the same bytes into a new PSoul.
	/// </summary>
	public class PSoul
	{
		public uint soulId;
		public ushort lvl;
		public uint id;
		public byte pos;
		public uint exp;

		public void read(MemoryStream msdata)
		{
			soulId = Proto.proto_util.readUInt(msdata);
			lvl = Proto.proto_util.readUShort(msdata);
			id = Proto.proto_util.readUInt(msdata);
			pos = Proto.proto_util.readUByte(msdata);
			exp = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, soulId);
			Proto.proto_util.writeUShort(msdata, lvl);
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUByte(msdata, pos);
			Proto.proto_util.writeUInt(msdata, exp);
		}

		public static void readLoop(MemoryStream msdata, List<PSoul> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PSoul tmp = new PSoul();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PSoul> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}

		public PSoul DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// Rewinding is required: after write the position sits at the end of the data, and
			// read would start there instead of at soulId.
			stream.Position = 0;
			PSoul copy = new PSoul();
			copy.read(stream);
			// Every field is a value type, so the copy shares nothing with the original.
			return copy;
		}
	}
}
