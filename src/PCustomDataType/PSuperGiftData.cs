// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes one entry of five byte fields, a signed int value and a list of PKeyValue
	/// rewards, in that order. The rewards list comes last, framed by PKeyValue's own loops, so the
	/// end of this record is only known after all rewards are read.
	/// </summary>
	public class PSuperGiftData
	{
		public byte index;
		public byte count;
		public byte state;
		public byte limit;
		public byte vip;
		/// <summary>
		/// value is signed, while the five fields before it are unsigned bytes limited to 0 to 255.
		/// </summary>
		public int value;
		public List<PCustomDataType.PKeyValue> reward = new List<PCustomDataType.PKeyValue>();

		public void read(MemoryStream msdata)
		{
			index = Proto.proto_util.readUByte(msdata);
			count = Proto.proto_util.readUByte(msdata);
			state = Proto.proto_util.readUByte(msdata);
			limit = Proto.proto_util.readUByte(msdata);
			vip = Proto.proto_util.readUByte(msdata);
			value = Proto.proto_util.readInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, reward);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, index);
			Proto.proto_util.writeUByte(msdata, count);
			Proto.proto_util.writeUByte(msdata, state);
			Proto.proto_util.writeUByte(msdata, limit);
			Proto.proto_util.writeUByte(msdata, vip);
			Proto.proto_util.writeInt(msdata, value);
			PCustomDataType.PKeyValue.writeLoop(msdata, reward);
		}

		public static void readLoop(MemoryStream msdata, List<PSuperGiftData> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PSuperGiftData tmp = new PSuperGiftData();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PSuperGiftData> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
