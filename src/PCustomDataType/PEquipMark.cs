// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PEquipMark
	{
		/// <summary>
		/// markId is a ushort and is read before the uint equipId.
		/// </summary>
		public ushort markId;
		public uint equipId;

		/// <summary>
		/// The read order is ushort then uint, the same order write uses.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			markId = Proto.proto_util.readUShort(msdata);
			equipId = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUShort(msdata, markId);
			Proto.proto_util.writeUInt(msdata, equipId);
		}

		/// <summary>
		/// A short count is read, and the marks are then appended to p without clearing it.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PEquipMark> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PEquipMark tmp = new PEquipMark();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count goes out as a short before the marks.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PEquipMark> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
