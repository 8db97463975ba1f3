// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// An id followed by a list of unsigned values in fininshRoles. The list is carried by the
	/// readLoopUInt and writeLoopUInt helpers of proto_util instead of a per-type loop.
	/// </summary>
	public class PLoveTask
	{
		public uint id;
		public List<uint> fininshRoles = new List<uint>();

		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readUInt(msdata);
			Proto.proto_util.readLoopUInt(msdata, fininshRoles);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeLoopUInt(msdata, fininshRoles);
		}

		/// <summary>
		/// A count of zero produces no entries, and the loop never reads more records than the
		/// count announces.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PLoveTask> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PLoveTask tmp = new PLoveTask();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PLoveTask> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
