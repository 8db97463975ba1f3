// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// One log line: time, id and two string parameters.
	/// </summary>
	public class PLoveLog
	{
		public uint time;
		public uint id;
		/// <summary>
		/// param2 is declared and serialized before param1. Reordering these two fields would swap
		/// the strings the other side sees.
		/// </summary>
		public string param2 = string.Empty;
		public string param1 = string.Empty;

		public void read(MemoryStream msdata)
		{
			time = Proto.proto_util.readUInt(msdata);
			id = Proto.proto_util.readUInt(msdata);
			param2 = Proto.proto_util.readString(msdata);
			param1 = Proto.proto_util.readString(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, time);
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeString(msdata, param2);
			Proto.proto_util.writeString(msdata, param1);
		}

		/// <summary>
		/// A fresh PLoveLog is made for each entry, so its strings start empty and are then
		/// replaced by the decoded text.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PLoveLog> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PLoveLog tmp = new PLoveLog();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PLoveLog> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
