// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// One log entry: type, time, name and two title ids. titleId and titleId1 are separate fields
	/// with score between them, so the stream order is titleId, score, titleId1.
	/// </summary>
	public class PPvpLdLog
	{
		public byte type;
		public uint time;
		public string name = string.Empty;
		public uint titleId;
		public uint score;
		public uint titleId1;

		public void read(MemoryStream msdata)
		{
			type = Proto.proto_util.readUByte(msdata);
			time = Proto.proto_util.readUInt(msdata);
			// name is the only variable-length field, so where titleId, score and titleId1 sit in
			// the stream depends on how long the name is.
			name = Proto.proto_util.readString(msdata);
			titleId = Proto.proto_util.readUInt(msdata);
			score = Proto.proto_util.readUInt(msdata);
			titleId1 = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUInt(msdata, time);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUInt(msdata, titleId);
			Proto.proto_util.writeUInt(msdata, score);
			Proto.proto_util.writeUInt(msdata, titleId1);
		}

		public static void readLoop(MemoryStream msdata, List<PPvpLdLog> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PPvpLdLog tmp = new PPvpLdLog();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PPvpLdLog> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
