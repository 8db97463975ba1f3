// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PAdventureInfo
	{
		public ushort adventureId;
		/// <summary>
		/// This byte holds an EPAdventureRewardStatus value; Acquired is 2.
		/// </summary>
		public byte rewardState;
		public string name = string.Empty;
		/// <summary>
		/// This byte holds an EPAdventureStatus value: 1 Close, 2 Open, 3 Finish.
		/// </summary>
		public byte status;
		public byte sex;
		public ushort level;
		public string guildName = string.Empty;
		public byte job;
		/// <summary>
		/// The nested snapshot list is read last, so its own count prefix sits right after job on
		/// the wire.
		/// </summary>
		public List<PCustomDataType.PTrumpSetSnapshot> trumps = new List<PCustomDataType.PTrumpSetSnapshot>();

		/// <summary>
		/// The fields have mixed widths. adventureId and level are ushort; rewardState, status, sex
		/// and job are single bytes; name and guildName are strings. Then comes the trumps list.
		/// The reads must keep this exact sequence.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			adventureId = Proto.proto_util.readUShort(msdata);
			rewardState = Proto.proto_util.readUByte(msdata);
			name = Proto.proto_util.readString(msdata);
			status = Proto.proto_util.readUByte(msdata);
			sex = Proto.proto_util.readUByte(msdata);
			level = Proto.proto_util.readUShort(msdata);
			guildName = Proto.proto_util.readString(msdata);
			job = Proto.proto_util.readUByte(msdata);
			PCustomDataType.PTrumpSetSnapshot.readLoop(msdata, trumps);
		}

		/// <summary>
		/// write mirrors read field for field. Any field added to one must be added to the other at
		/// the same position.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUShort(msdata, adventureId);
			Proto.proto_util.writeUByte(msdata, rewardState);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUByte(msdata, status);
			Proto.proto_util.writeUByte(msdata, sex);
			Proto.proto_util.writeUShort(msdata, level);
			Proto.proto_util.writeString(msdata, guildName);
			Proto.proto_util.writeUByte(msdata, job);
			PCustomDataType.PTrumpSetSnapshot.writeLoop(msdata, trumps);
		}

		/// <summary>
		/// Entries are appended after a short count, and a negative count reads no entries. Every
		/// entry also consumes its nested trumps list, so the byte length varies from entry to
		/// entry.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PAdventureInfo> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PAdventureInfo tmp = new PAdventureInfo();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The short count is written first, and then each entry is written together with its own
		/// trumps list.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PAdventureInfo> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
