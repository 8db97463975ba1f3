// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PAchieve
	{
		public byte type;
		public byte subtype;
		/// <summary>
		/// Both lists are read and written through readLoopUInt and writeLoopUInt, with doList
		/// first.
		/// </summary>
		public List<uint> doList = new List<uint>();
		public List<uint> doneList = new List<uint>();
		public uint n;

		/// <summary>
		/// The read order must match write exactly. Swapping any two lines shifts every field that
		/// follows, including the fields of later entries in a readLoop.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			type = Proto.proto_util.readUByte(msdata);
			subtype = Proto.proto_util.readUByte(msdata);
			Proto.proto_util.readLoopUInt(msdata, doList);
			Proto.proto_util.readLoopUInt(msdata, doneList);
			n = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUByte(msdata, subtype);
			Proto.proto_util.writeLoopUInt(msdata, doList);
			Proto.proto_util.writeLoopUInt(msdata, doneList);
			Proto.proto_util.writeUInt(msdata, n);
		}

		/// <summary>
		/// A 16-bit count comes first, followed by that many entries. Entries are appended to p
		/// without clearing it, and a zero or negative count adds nothing.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PAchieve> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PAchieve tmp = new PAchieve();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// Count goes out as a short, which is the prefix readLoop expects. The cast keeps only the
		/// low 16 bits.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PAchieve> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
