// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PEquipPos
	{
		public byte grade;
		public byte stren;
		public byte refine;
		/// <summary>
		/// attrs is the first of four uint lists, and all of them go through readLoopUInt and
		/// writeLoopUInt.
		/// </summary>
		public List<uint> attrs = new List<uint>();
		public byte pos;
		public byte luck;
		public uint luckExp;
		public byte extractLvl;
		/// <summary>
		/// marks and equipStarSoul are nested object lists, each with its own count prefix, read in
		/// that order right after extractLvl.
		/// </summary>
		public List<PCustomDataType.PMarks> marks = new List<PCustomDataType.PMarks>();
		public List<PCustomDataType.PEquipStarSoul> equipStarSoul = new List<PCustomDataType.PEquipStarSoul>();
		public uint starSoulLvl;
		public uint starSoulExp;
		/// <summary>
		/// gemList is the third uint list and sits between starSoulExp and extractExp.
		/// </summary>
		public List<uint> gemList = new List<uint>();
		public ushort extractExp;
		public uint strenRate;
		public ushort trainLvl;
		public ushort polishLvl;
		/// <summary>
		/// temperAttrs is the last nested object list, and only trainAttr follows it.
		/// </summary>
		public List<PCustomDataType.PTemper> temperAttrs = new List<PCustomDataType.PTemper>();
		public List<uint> trainAttr = new List<uint>();

		/// <summary>
		/// The wire order is as follows. First come three bytes: grade, stren, refine. Then the
		/// attrs list, the bytes pos and luck, the uint luckExp, and the byte extractLvl. The marks
		/// and equipStarSoul lists follow, then the uints starSoulLvl and starSoulExp, and then
		/// gemList. After that come the ushort extractExp, the uint strenRate, and the ushorts
		/// trainLvl and polishLvl. The entry ends with the temperAttrs and trainAttr lists. The
		/// field declarations are in this same order.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			grade = Proto.proto_util.readUByte(msdata);
			stren = Proto.proto_util.readUByte(msdata);
			refine = Proto.proto_util.readUByte(msdata);
			Proto.proto_util.readLoopUInt(msdata, attrs);
			pos = Proto.proto_util.readUByte(msdata);
			luck = Proto.proto_util.readUByte(msdata);
			luckExp = Proto.proto_util.readUInt(msdata);
			extractLvl = Proto.proto_util.readUByte(msdata);
			PCustomDataType.PMarks.readLoop(msdata, marks);
			PCustomDataType.PEquipStarSoul.readLoop(msdata, equipStarSoul);
			starSoulLvl = Proto.proto_util.readUInt(msdata);
			starSoulExp = Proto.proto_util.readUInt(msdata);
			Proto.proto_util.readLoopUInt(msdata, gemList);
			extractExp = Proto.proto_util.readUShort(msdata);
			strenRate = Proto.proto_util.readUInt(msdata);
			trainLvl = Proto.proto_util.readUShort(msdata);
			polishLvl = Proto.proto_util.readUShort(msdata);
			PCustomDataType.PTemper.readLoop(msdata, temperAttrs);
			Proto.proto_util.readLoopUInt(msdata, trainAttr);
		}

		/// <summary>
		/// write emits the same sequence that read consumes, so each field change needs matching
		/// edits in both places at the same position.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUByte(msdata, grade);
			Proto.proto_util.writeUByte(msdata, stren);
			Proto.proto_util.writeUByte(msdata, refine);
			Proto.proto_util.writeLoopUInt(msdata, attrs);
			Proto.proto_util.writeUByte(msdata, pos);
			Proto.proto_util.writeUByte(msdata, luck);
			Proto.proto_util.writeUInt(msdata, luckExp);
			Proto.proto_util.writeUByte(msdata, extractLvl);
			PCustomDataType.PMarks.writeLoop(msdata, marks);
			PCustomDataType.PEquipStarSoul.writeLoop(msdata, equipStarSoul);
			Proto.proto_util.writeUInt(msdata, starSoulLvl);
			Proto.proto_util.writeUInt(msdata, starSoulExp);
			Proto.proto_util.writeLoopUInt(msdata, gemList);
			Proto.proto_util.writeUShort(msdata, extractExp);
			Proto.proto_util.writeUInt(msdata, strenRate);
			Proto.proto_util.writeUShort(msdata, trainLvl);
			Proto.proto_util.writeUShort(msdata, polishLvl);
			PCustomDataType.PTemper.writeLoop(msdata, temperAttrs);
			Proto.proto_util.writeLoopUInt(msdata, trainAttr);
		}

		/// <summary>
		/// Positions are appended after a short count. Each one consumes six variable-length lists,
		/// so the byte size differs from entry to entry.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PEquipPos> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PEquipPos tmp = new PEquipPos();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count is written as a short, and each position is then written with all of its
		/// lists.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PEquipPos> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
