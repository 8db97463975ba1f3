// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Basic data of one mail: ids and status bytes, three strings, then the attachment list. A
	/// reader reaches attach only after title, sender and content.
	/// </summary>
	public class PMailBasicInfo
	{
		public uint id;
		public byte sort;
		/// <summary>MailConst.readStatus and MailConst.attachStatus.</summary>
		public byte readStatus;
		public byte attachStatus;
		public string title = string.Empty;
		public string sender = string.Empty;
		public string content = string.Empty;
		/// <summary>The attached goods (goods id, count), at most MailConst.ATTACHITEM_COUNT.</summary>
		public List<PKeyValue> attach = new List<PKeyValue>();

		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readUInt(msdata);
			sort = Proto.proto_util.readUByte(msdata);
			readStatus = Proto.proto_util.readUByte(msdata);
			attachStatus = Proto.proto_util.readUByte(msdata);
			title = Proto.proto_util.readString(msdata);
			sender = Proto.proto_util.readString(msdata);
			content = Proto.proto_util.readString(msdata);
			// attach is filled through PKeyValue.readLoop into the list made at construction. This
			// is why readLoop below creates a new PMailBasicInfo for every mail instead of reusing
			// one.
			PKeyValue.readLoop(msdata, attach);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUByte(msdata, sort);
			Proto.proto_util.writeUByte(msdata, readStatus);
			Proto.proto_util.writeUByte(msdata, attachStatus);
			Proto.proto_util.writeString(msdata, title);
			Proto.proto_util.writeString(msdata, sender);
			Proto.proto_util.writeString(msdata, content);
			PKeyValue.writeLoop(msdata, attach);
		}

		public static void readLoop(MemoryStream msdata, List<PMailBasicInfo> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PMailBasicInfo tmp = new PMailBasicInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// Writes the number of mails as a short, then each mail in list order. readLoop rebuilds
		/// the list in that same order.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PMailBasicInfo> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
