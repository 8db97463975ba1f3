// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PEquip
	{
		/// <summary>
		/// Four nested lists come first on the wire, and each carries its own count prefix.
		/// </summary>
		public List<PCustomDataType.PEquipAppraise> holyAppraiseAttr = new List<PCustomDataType.PEquipAppraise>();
		public List<PCustomDataType.PKeyValue> wingAttr = new List<PCustomDataType.PKeyValue>();
		public List<PCustomDataType.PRingAttr> ringAttr = new List<PCustomDataType.PRingAttr>();
		/// <summary>
		/// appraiseAttr is the fourth list and comes after ringAttr, while PAuctionHouse reads
		/// appraiseAttr first. The two layouts are not interchangeable.
		/// </summary>
		public List<PCustomDataType.PEquipAppraise> appraiseAttr = new List<PCustomDataType.PEquipAppraise>();
		public byte pos;
		public byte transLvl;
		public ushort transExp;
		/// <summary>
		/// fightPoint is a 64-bit unsigned value and is read last.
		/// </summary>
		public ulong fightPoint;

		/// <summary>
		/// The four lists are read before any scalar. With 1 holy appraise, 0 wing attributes, 0
		/// ring attributes and 2 appraises, the reads go: count 1 and one PEquipAppraise, count 0,
		/// count 0, count 2 and two PEquipAppraise, then pos, transLvl, transExp and fightPoint.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			PCustomDataType.PEquipAppraise.readLoop(msdata, holyAppraiseAttr);
			PCustomDataType.PKeyValue.readLoop(msdata, wingAttr);
			PCustomDataType.PRingAttr.readLoop(msdata, ringAttr);
			PCustomDataType.PEquipAppraise.readLoop(msdata, appraiseAttr);
			pos = Proto.proto_util.readUByte(msdata);
			transLvl = Proto.proto_util.readUByte(msdata);
			transExp = Proto.proto_util.readUShort(msdata);
			fightPoint = Proto.proto_util.readULong(msdata);
		}

		/// <summary>
		/// Each list is written by its own element type's writeLoop, in the same order that read
		/// consumes them.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			PCustomDataType.PEquipAppraise.writeLoop(msdata, holyAppraiseAttr);
			PCustomDataType.PKeyValue.writeLoop(msdata, wingAttr);
			PCustomDataType.PRingAttr.writeLoop(msdata, ringAttr);
			PCustomDataType.PEquipAppraise.writeLoop(msdata, appraiseAttr);
			Proto.proto_util.writeUByte(msdata, pos);
			Proto.proto_util.writeUByte(msdata, transLvl);
			Proto.proto_util.writeUShort(msdata, transExp);
			Proto.proto_util.writeULong(msdata, fightPoint);
		}

		/// <summary>
		/// Equips are appended after a short count, and each one consumes all four of its nested
		/// lists.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PEquip> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PEquip tmp = new PEquip();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count is written as a short, and each equip is then written with its nested lists.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PEquip> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
