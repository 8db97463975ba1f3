// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PActivityNotice
	{
		/// <summary>
		/// The string fields start as string.Empty rather than null.
		/// </summary>
		public string title = string.Empty;
		public string content = string.Empty;
		public uint order;
		public string tag = string.Empty;

		/// <summary>
		/// The wire order is title, content, order, tag, and write emits the same sequence.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			title = Proto.proto_util.readString(msdata);
			content = Proto.proto_util.readString(msdata);
			order = Proto.proto_util.readUInt(msdata);
			tag = Proto.proto_util.readString(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeString(msdata, title);
			Proto.proto_util.writeString(msdata, content);
			Proto.proto_util.writeUInt(msdata, order);
			Proto.proto_util.writeString(msdata, tag);
		}

		/// <summary>
		/// Each notice is read completely before the next one starts. One misread field misaligns
		/// every notice after it, and new notices are appended to whatever p already holds.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PActivityNotice> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PActivityNotice tmp = new PActivityNotice();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// p.Count is written as a short prefix ahead of the notices.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PActivityNotice> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
