// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Holds one lineup entry as it travels on the wire. read and write visit group, petInfo,
	/// petAttr, set and hp in the same order with nothing marking where one field ends, so a new
	/// field must go in at the same place in both methods or every later field shifts.
	/// </summary>
	public class PTrumpSetInfo
	{
		public byte group;
		public List<PCustomDataType.PTrump> petInfo = new List<PCustomDataType.PTrump>();
		public PBaseAttr petAttr = new PBaseAttr();
		public byte set;
		public uint hp;

		public void read(MemoryStream msdata)
		{
			group = Proto.proto_util.readUByte(msdata);
			PCustomDataType.PTrump.readLoop(msdata, petInfo);
			petAttr.read(msdata);
			set = Proto.proto_util.readUByte(msdata);
			hp = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, group);
			PCustomDataType.PTrump.writeLoop(msdata, petInfo);
			petAttr.write(msdata);
			Proto.proto_util.writeUByte(msdata, set);
			Proto.proto_util.writeUInt(msdata, hp);
		}

		/// <summary>
		/// Reads a short count, then that many entries, each through read, appending them to p
		/// without clearing it. A count of zero or less leaves p as it was: with n = 0 the loop
		/// body never runs.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PTrumpSetInfo> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PTrumpSetInfo tmp = new PTrumpSetInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PTrumpSetInfo> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
