// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes a record holding a subset of PTrump's fields (id, name, trumpId, level,
	/// talentSkill, normalSkills, both rebirth skills, quality, evolution, magic) in an order of
	/// its own. Because the order differs from PTrump's, bytes written by one class cannot be read
	/// by the other even where the fields overlap. The only list, normalSkills, follows
	/// talentSkill, so every field after it shifts with its length.
	/// </summary>
	public class PTrumpBattle
	{
		public uint id;
		public string name = string.Empty;
		public uint trumpId;
		public ushort level;
		public uint talentSkill;
		/// <summary>
		/// Starts empty; read hands it to Proto.proto_util.readLoopUInt instead of assigning a new
		/// list, so the object keeps the same list instance.
		/// </summary>
		public List<uint> normalSkills = new List<uint>();
		public uint rebirthSkill1;
		public uint rebirthSkill2;
		public byte quality;
		public ushort evolution;
		public ushort magic;

		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readUInt(msdata);
			name = Proto.proto_util.readString(msdata);
			trumpId = Proto.proto_util.readUInt(msdata);
			level = Proto.proto_util.readUShort(msdata);
			talentSkill = Proto.proto_util.readUInt(msdata);
			Proto.proto_util.readLoopUInt(msdata, normalSkills);
			rebirthSkill1 = Proto.proto_util.readUInt(msdata);
			rebirthSkill2 = Proto.proto_util.readUInt(msdata);
			quality = Proto.proto_util.readUByte(msdata);
			evolution = Proto.proto_util.readUShort(msdata);
			magic = Proto.proto_util.readUShort(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeUInt(msdata, trumpId);
			Proto.proto_util.writeUShort(msdata, level);
			Proto.proto_util.writeUInt(msdata, talentSkill);
			Proto.proto_util.writeLoopUInt(msdata, normalSkills);
			Proto.proto_util.writeUInt(msdata, rebirthSkill1);
			Proto.proto_util.writeUInt(msdata, rebirthSkill2);
			Proto.proto_util.writeUByte(msdata, quality);
			Proto.proto_util.writeUShort(msdata, evolution);
			Proto.proto_util.writeUShort(msdata, magic);
		}

		public static void readLoop(MemoryStream msdata, List<PTrumpBattle> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PTrumpBattle tmp = new PTrumpBattle();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PTrumpBattle> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
