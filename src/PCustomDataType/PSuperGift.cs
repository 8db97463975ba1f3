// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes an entry whose data field is a nested list of PSuperGiftData, which in turn nests
	/// PKeyValue rewards, so a single read walks three levels of records. The stream order is id,
	/// subdesc, desc, startTime, endTime, the data list, type and tag; type and tag can only be
	/// read once every nested record has been consumed.
	/// </summary>
	public class PSuperGift
	{
		public uint id;
		public string subdesc = string.Empty;
		public string desc = string.Empty;
		public uint startTime;
		public uint endTime;
		/// <summary>
		/// Filled by appending, so read is meant for a fresh PSuperGift; a second read into the
		/// same object would double the entries.
		/// </summary>
		public List<PCustomDataType.PSuperGiftData> data = new List<PCustomDataType.PSuperGiftData>();
		public byte type;
		public string tag = string.Empty;

		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readUInt(msdata);
			subdesc = Proto.proto_util.readString(msdata);
			desc = Proto.proto_util.readString(msdata);
			startTime = Proto.proto_util.readUInt(msdata);
			endTime = Proto.proto_util.readUInt(msdata);
			PCustomDataType.PSuperGiftData.readLoop(msdata, data);
			type = Proto.proto_util.readUByte(msdata);
			tag = Proto.proto_util.readString(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeString(msdata, subdesc);
			Proto.proto_util.writeString(msdata, desc);
			Proto.proto_util.writeUInt(msdata, startTime);
			Proto.proto_util.writeUInt(msdata, endTime);
			PCustomDataType.PSuperGiftData.writeLoop(msdata, data);
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeString(msdata, tag);
		}

		public static void readLoop(MemoryStream msdata, List<PSuperGift> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PSuperGift tmp = new PSuperGift();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PSuperGift> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
