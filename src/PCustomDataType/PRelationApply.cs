// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// One relation request: roleId, name, job, lvl, vip and fightpoint. roleId and fightpoint are
	/// ulong values, the widest numbers in the record.
	/// </summary>
	public class PRelationApply
	{
		public ulong roleId;
		public string name = string.Empty;
		public byte job;
		/// <summary>
		/// Here job, lvl and vip go out in that order, which differs from PKwFinalRole, where lvl
		/// is sent before job.
		/// </summary>
		public ushort lvl;
		public byte vip;
		public ulong fightpoint;

		public void read(MemoryStream msdata)
		{
			roleId = Proto.proto_util.readULong(msdata);
			name = Proto.proto_util.readString(msdata);
			job = Proto.proto_util.readUByte(msdata);
			lvl = Proto.proto_util.readUShort(msdata);
			vip = Proto.proto_util.readUByte(msdata);
			fightpoint = Proto.proto_util.readULong(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeULong(msdata, roleId);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUByte(msdata, job);
			Proto.proto_util.writeUShort(msdata, lvl);
			Proto.proto_util.writeUByte(msdata, vip);
			Proto.proto_util.writeULong(msdata, fightpoint);
		}

		/// <summary>
		/// Each request is read into a new object and appended, so p grows by exactly the count
		/// read from the stream when that count is positive.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PRelationApply> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PRelationApply tmp = new PRelationApply();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PRelationApply> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
