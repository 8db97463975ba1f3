// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes one record of id, name, sex, level and job to a MemoryStream through
	/// Proto.proto_util, with read mirroring write field for field.
	/// </summary>
	public class PRole
	{
		public ulong id;
		public string name = string.Empty;
		public byte sex;
		public ushort level;
		public byte job;

		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readULong(msdata);
			name = Proto.proto_util.readString(msdata);
			sex = Proto.proto_util.readUByte(msdata);
			level = Proto.proto_util.readUShort(msdata);
			job = Proto.proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeULong(msdata, id);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUByte(msdata, sex);
			Proto.proto_util.writeUShort(msdata, level);
			Proto.proto_util.writeUByte(msdata, job);
		}

		public static void readLoop(MemoryStream msdata, List<PRole> p)
		{
			// For a count of 3 this reads three records and adds three PRole objects to the end of
			// p in stream order; a negative count adds none.
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PRole tmp = new PRole();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRole> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
