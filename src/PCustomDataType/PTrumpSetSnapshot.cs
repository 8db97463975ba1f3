// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Pairs a group and a set byte with one PTrumpSnapshot. The bytes run group, set, then the
	/// snapshot's own fields, and write mirrors read step for step.
	/// </summary>
	public class PTrumpSetSnapshot
	{
		public byte group;
		public byte set;
		public PCustomDataType.PTrumpSnapshot petSnapshot = new PCustomDataType.PTrumpSnapshot();

		public void read(MemoryStream msdata)
		{
			group = Proto.proto_util.readUByte(msdata);
			set = Proto.proto_util.readUByte(msdata);
			petSnapshot.read(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, group);
			Proto.proto_util.writeUByte(msdata, set);
			petSnapshot.write(msdata);
		}

		public static void readLoop(MemoryStream msdata, List<PTrumpSetSnapshot> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PTrumpSetSnapshot tmp = new PTrumpSetSnapshot();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count goes out as a short before any item so that readLoop on the reading side knows
		/// how many reads to make. It is taken from p.Count at the moment of the call.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PTrumpSetSnapshot> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
