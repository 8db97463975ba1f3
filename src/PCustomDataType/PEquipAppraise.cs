// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PEquipAppraise
	{
		/// <summary>
		/// isPerc is a bool read before val, and type and color follow as single bytes.
		/// </summary>
		public bool isPerc;
		public uint val;
		public byte type;
		public byte color;

		/// <summary>
		/// The wire order is bool, uint, byte, byte, and write keeps the same order.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			isPerc = Proto.proto_util.readBool(msdata);
			val = Proto.proto_util.readUInt(msdata);
			type = Proto.proto_util.readUByte(msdata);
			color = Proto.proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeBool(msdata, isPerc);
			Proto.proto_util.writeUInt(msdata, val);
			Proto.proto_util.writeUByte(msdata, type);
			Proto.proto_util.writeUByte(msdata, color);
		}

		/// <summary>
		/// This is used by PAuctionHouse, PEquip, PEquipStarSoul and PEquipAppraiseArray to read
		/// their nested appraise lists. It appends after a short count.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PEquipAppraise> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PEquipAppraise tmp = new PEquipAppraise();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count is written as a short, followed by each appraise.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PEquipAppraise> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
