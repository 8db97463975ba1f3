// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// A small record of count, value and id. It holds no strings or lists, so each entry is just
	/// three numbers in this order.
	/// </summary>
	public class PLiveness
	{
		public byte count;
		/// <summary>
		/// value is the signed field, read with readInt, unlike count and id.
		/// </summary>
		public int value;
		public uint id;

		public void read(MemoryStream msdata)
		{
			count = Proto.proto_util.readUByte(msdata);
			value = Proto.proto_util.readInt(msdata);
			id = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, count);
			Proto.proto_util.writeInt(msdata, value);
			Proto.proto_util.writeUInt(msdata, id);
		}

		public static void readLoop(MemoryStream msdata, List<PLiveness> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PLiveness tmp = new PLiveness();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// Writes the item count first so readLoop knows how many records follow. An empty list
		/// writes only a count of zero.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PLiveness> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
