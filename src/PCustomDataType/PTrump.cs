// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes a record of 25 fields mixing single values, four uint lists, two ulong lists, a
	/// byte list, a PTrumpMark list and a PKeyValue list, and offers a member-wise copy. Lists sit
	/// between scalar fields, so where a later field lies on the stream depends on how many entries
	/// each earlier list holds. read and write must keep the same sequence, and a new field must be
	/// added at the same point in both.
	/// </summary>
	public class PTrump
	{
		public uint id;
		public byte quality;
		public ushort level;
		/// <summary>
		/// isAssist is a signed int rather than a bool, so any int value round-trips.
		/// </summary>
		public int isAssist;
		public List<uint> assistList = new List<uint>();
		public uint trumpId;
		public uint talentSkill;
		public ushort magic;
		public uint callMark;
		public string name = string.Empty;
		public ulong fightPoint;
		public ushort evolution;
		/// <summary>
		/// Filled by PTrumpMark.readLoop, which only appends, so read belongs on a fresh PTrump.
		/// </summary>
		public List<PCustomDataType.PTrumpMark> mark = new List<PCustomDataType.PTrumpMark>();
		public List<uint> equips = new List<uint>();
		public List<uint> gotSkills = new List<uint>();
		public uint gotSkillGrid;
		/// <summary>
		/// rebirthSkill1 and rebirthSkill2 are not adjacent on the stream: trainLvl, both train
		/// lists, praise and normalSkills lie between them.
		/// </summary>
		public uint rebirthSkill1;
		public ushort trainLvl;
		/// <summary>
		/// trainAttr and trainSumAttr are separate lists of the same element type, read one after
		/// the other; nothing here ties their lengths together.
		/// </summary>
		public List<ulong> trainAttr = new List<ulong>();
		public List<ulong> trainSumAttr = new List<ulong>();
		public uint praise;
		public List<uint> normalSkills = new List<uint>();
		public uint rebirthSkill2;
		public List<byte> guardList = new List<byte>();
		public List<PCustomDataType.PKeyValue> fetterEvo = new List<PCustomDataType.PKeyValue>();

		public void read(MemoryStream msdata)
		{
			id = Proto.proto_util.readUInt(msdata);
			quality = Proto.proto_util.readUByte(msdata);
			level = Proto.proto_util.readUShort(msdata);
			isAssist = Proto.proto_util.readInt(msdata);
			Proto.proto_util.readLoopUInt(msdata, assistList);
			trumpId = Proto.proto_util.readUInt(msdata);
			talentSkill = Proto.proto_util.readUInt(msdata);
			magic = Proto.proto_util.readUShort(msdata);
			callMark = Proto.proto_util.readUInt(msdata);
			name = Proto.proto_util.readString(msdata);
			fightPoint = Proto.proto_util.readULong(msdata);
			evolution = Proto.proto_util.readUShort(msdata);
			PCustomDataType.PTrumpMark.readLoop(msdata, mark);
			Proto.proto_util.readLoopUInt(msdata, equips);
			Proto.proto_util.readLoopUInt(msdata, gotSkills);
			gotSkillGrid = Proto.proto_util.readUInt(msdata);
			rebirthSkill1 = Proto.proto_util.readUInt(msdata);
			trainLvl = Proto.proto_util.readUShort(msdata);
			Proto.proto_util.readLoopULong(msdata, trainAttr);
			Proto.proto_util.readLoopULong(msdata, trainSumAttr);
			praise = Proto.proto_util.readUInt(msdata);
			Proto.proto_util.readLoopUInt(msdata, normalSkills);
			rebirthSkill2 = Proto.proto_util.readUInt(msdata);
			Proto.proto_util.readLoopUByte(msdata, guardList);
			PCustomDataType.PKeyValue.readLoop(msdata, fetterEvo);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUByte(msdata, quality);
			Proto.proto_util.writeUShort(msdata, level);
			Proto.proto_util.writeInt(msdata, isAssist);
			Proto.proto_util.writeLoopUInt(msdata, assistList);
			Proto.proto_util.writeUInt(msdata, trumpId);
			Proto.proto_util.writeUInt(msdata, talentSkill);
			Proto.proto_util.writeUShort(msdata, magic);
			Proto.proto_util.writeUInt(msdata, callMark);
			Proto.proto_util.writeString(msdata, name);
			Proto.proto_util.writeULong(msdata, fightPoint);
			Proto.proto_util.writeUShort(msdata, evolution);
			PCustomDataType.PTrumpMark.writeLoop(msdata, mark);
			Proto.proto_util.writeLoopUInt(msdata, equips);
			Proto.proto_util.writeLoopUInt(msdata, gotSkills);
			Proto.proto_util.writeUInt(msdata, gotSkillGrid);
			Proto.proto_util.writeUInt(msdata, rebirthSkill1);
			Proto.proto_util.writeUShort(msdata, trainLvl);
			Proto.proto_util.writeLoopULong(msdata, trainAttr);
			Proto.proto_util.writeLoopULong(msdata, trainSumAttr);
			Proto.proto_util.writeUInt(msdata, praise);
			Proto.proto_util.writeLoopUInt(msdata, normalSkills);
			Proto.proto_util.writeUInt(msdata, rebirthSkill2);
			Proto.proto_util.writeLoopUByte(msdata, guardList);
			PCustomDataType.PKeyValue.writeLoop(msdata, fetterEvo);
		}

		public static void readLoop(MemoryStream msdata, List<PTrump> p)
		{
			// A count of 0 leaves p unchanged.
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PTrump tmp = new PTrump();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PTrump> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}

		/// <summary>
		/// MemberwiseClone copies field values, so the nine list fields end up shared: adding to
		/// the copy's equips also changes the original's. Scalars and name stay independent, since
		/// strings cannot be changed in place.
		/// </summary>
		public PTrump ShallowCopy()
		{
			return (PTrump)MemberwiseClone();
		}
	}
}
