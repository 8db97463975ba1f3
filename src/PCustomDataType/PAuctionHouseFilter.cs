// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PAuctionHouseFilter
	{
		/// <summary>
		/// filter is read first, then name, then type.
		/// </summary>
		public byte filter;
		public string name = string.Empty;
		public byte type;

		/// <summary>
		/// The read order is a byte, a string, then a byte, and write keeps the same sequence.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			filter = Proto.proto_util.readUByte(msdata);
			name = Proto.proto_util.readString(msdata);
			type = Proto.proto_util.readUByte(msdata);
		}

		/// <summary>
		/// write mirrors read, so a filter that is written and read back keeps all three fields in
		/// place.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, filter);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUByte(msdata, type);
		}

		/// <summary>
		/// The short count is read first, and the filters are then appended to p without clearing
		/// it.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PAuctionHouseFilter> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PAuctionHouseFilter tmp = new PAuctionHouseFilter();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The list count goes out as a short before the filters.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PAuctionHouseFilter> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
