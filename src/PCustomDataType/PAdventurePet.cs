// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PAdventurePet
	{
		public uint id;
		/// <summary>
		/// hpRate is the second uint of each entry, directly after id.
		/// </summary>
		public uint hpRate;

		/// <summary>
		/// Exactly two uints are read, id then hpRate, in the same order that write emits them.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readUInt(msdata);
			hpRate = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUInt(msdata, hpRate);
		}

		/// <summary>
		/// The short count is read first. Entries are added to the end of p, which is not emptied
		/// first.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PAdventurePet> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PAdventurePet tmp = new PAdventurePet();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count is written as a short before the entries; readLoop reads it back the same way.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PAdventurePet> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
