// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes one mark entry of markId, lvl and pos in that order; PTrump reads and writes
	/// lists of these through readLoop and writeLoop, so a change here changes PTrump's layout too.
	/// </summary>
	public class PTrumpMark
	{
		public ushort markId;
		public ushort lvl;
		public byte pos;

		public void read(MemoryStream msdata)
		{
			markId = Proto.proto_util.readUShort(msdata);
			lvl = Proto.proto_util.readUShort(msdata);
			pos = Proto.proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUShort(msdata, markId);
			Proto.proto_util.writeUShort(msdata, lvl);
			Proto.proto_util.writeUByte(msdata, pos);
		}

		public static void readLoop(MemoryStream msdata, List<PTrumpMark> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PTrumpMark tmp = new PTrumpMark();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PTrumpMark> p)
		{
			// The count must stay within 32767 to fit the short it is cast to, so that readLoop
			// reads back the same number of records.
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
