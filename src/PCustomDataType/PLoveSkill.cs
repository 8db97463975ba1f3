// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Three unsigned numbers, sum, skillid and id, written in that order with no length or tag.
	/// Both sides must agree on this exact sequence.
	/// </summary>
	public class PLoveSkill
	{
		public uint sum;
		public uint skillid;
		public uint id;

		public void read(MemoryStream msdata)
		{
			sum = Proto.proto_util.readUInt(msdata);
			skillid = Proto.proto_util.readUInt(msdata);
			id = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, sum);
			Proto.proto_util.writeUInt(msdata, skillid);
			Proto.proto_util.writeUInt(msdata, id);
		}

		/// <summary>
		/// Each decoded entry is added to the end of p in stream order, so list index i matches the
		/// i-th record written by writeLoop.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PLoveSkill> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PLoveSkill tmp = new PLoveSkill();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PLoveSkill> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
