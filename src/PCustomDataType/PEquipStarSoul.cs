// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PEquipStarSoul
	{
		public uint goodsId;
		public byte pos;
		/// <summary>
		/// smeltLvl is a signed int, while the other numeric fields are unsigned.
		/// </summary>
		public int smeltLvl;
		public byte carveColor;
		public uint id;
		/// <summary>
		/// smeltAttr is a nested PEquipAppraise list read between id and proAdd, so proAdd comes
		/// after that list's entries.
		/// </summary>
		public List<PCustomDataType.PEquipAppraise> smeltAttr = new List<PCustomDataType.PEquipAppraise>();
		public uint proAdd;

		/// <summary>
		/// The wire order is goodsId, pos, smeltLvl, carveColor, id, smeltAttr (a count followed by
		/// its appraises), and proAdd. Example: with 2 smelt attributes, the reads go five scalars,
		/// short 2, two PEquipAppraise, then proAdd.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			goodsId = Proto.proto_util.readUInt(msdata);
			pos = Proto.proto_util.readUByte(msdata);
			smeltLvl = Proto.proto_util.readInt(msdata);
			carveColor = Proto.proto_util.readUByte(msdata);
			id = Proto.proto_util.readUInt(msdata);
			PCustomDataType.PEquipAppraise.readLoop(msdata, smeltAttr);
			proAdd = Proto.proto_util.readUInt(msdata);
		}

		/// <summary>
		/// write mirrors read, including the nested smeltAttr list in the same position.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, goodsId);
			Proto.proto_util.writeUByte(msdata, pos);
			Proto.proto_util.writeInt(msdata, smeltLvl);
			Proto.proto_util.writeUByte(msdata, carveColor);
			Proto.proto_util.writeUInt(msdata, id);
			PCustomDataType.PEquipAppraise.writeLoop(msdata, smeltAttr);
			Proto.proto_util.writeUInt(msdata, proAdd);
		}

		/// <summary>
		/// Star souls are appended after a short count, and p is not cleared first. PEquipPos calls
		/// this for its equipStarSoul list.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PEquipStarSoul> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PEquipStarSoul tmp = new PEquipStarSoul();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count is written as a short, and each star soul is then written with its smeltAttr
		/// list.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PEquipStarSoul> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
