// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Describes one login activity with a nested list of PLoginActivityState entries, each
	/// carrying its own reward list. One record therefore holds three levels of counted data.
	/// </summary>
	public class PLoginActivity
	{
		public ushort id;
		public string title = string.Empty;
		public byte type;
		public uint restTime;
		public string desc = string.Empty;
		public List<PCustomDataType.PLoginActivityState> status = new List<PCustomDataType.PLoginActivityState>();
		public uint startTime;
		public uint endTime;

		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readUShort(msdata);
			title = Proto.proto_util.readString(msdata);
			type = Proto.proto_util.readUByte(msdata);
			restTime = Proto.proto_util.readUInt(msdata);
			desc = Proto.proto_util.readString(msdata);
			// status comes before startTime and endTime, so both times can only be reached after
			// every state, and each state's reward list, has been read.
			PCustomDataType.PLoginActivityState.readLoop(msdata, status);
			startTime = Proto.proto_util.readUInt(msdata);
			endTime = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUShort(msdata, id);
			Proto.proto_util.writeString(msdata, title);
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUInt(msdata, restTime);
			Proto.proto_util.writeString(msdata, desc);
			PCustomDataType.PLoginActivityState.writeLoop(msdata, status);
			Proto.proto_util.writeUInt(msdata, startTime);
			Proto.proto_util.writeUInt(msdata, endTime);
		}

		/// <summary>
		/// Each PLoginActivity read here builds its own status list, so entries decoded in one loop
		/// never share state lists.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PLoginActivity> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PLoginActivity tmp = new PLoginActivity();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PLoginActivity> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
