// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Serializes a lock flag, a byte, a signed int, a list of PEquipAppraise and a uint, reading
	/// and writing them in that order. The nested list is framed by PEquipAppraise's own readLoop
	/// and writeLoop, so proAdd follows the last appraise record on the stream.
	/// </summary>
	public class PStarSoul
	{
		public bool isLocked;
		public byte carveColor;
		/// <summary>
		/// Signed, unlike most fields here, so negative values survive the round trip.
		/// </summary>
		public int smeltLvl;
		public List<PCustomDataType.PEquipAppraise> smeltAttr = new List<PCustomDataType.PEquipAppraise>();
		public uint proAdd;

		public void read(MemoryStream msdata)
		{
			isLocked = Proto.proto_util.readBool(msdata);
			carveColor = Proto.proto_util.readUByte(msdata);
			smeltLvl = Proto.proto_util.readInt(msdata);
			PCustomDataType.PEquipAppraise.readLoop(msdata, smeltAttr);
			proAdd = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeBool(msdata, isLocked);
			Proto.proto_util.writeUByte(msdata, carveColor);
			Proto.proto_util.writeInt(msdata, smeltLvl);
			PCustomDataType.PEquipAppraise.writeLoop(msdata, smeltAttr);
			Proto.proto_util.writeUInt(msdata, proAdd);
		}

		public static void readLoop(MemoryStream msdata, List<PStarSoul> p)
		{
			// Entries are appended to p, and a negative count adds none.
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PStarSoul tmp = new PStarSoul();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PStarSoul> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
