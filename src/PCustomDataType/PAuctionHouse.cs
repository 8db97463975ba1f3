// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	public class PAuctionHouse
	{
		public uint goodsId;
		/// <summary>
		/// Both attribute lists use PEquipAppraise. appraiseAttr is read before holyAppraiseAttr,
		/// unlike PEquip, which reads holyAppraiseAttr first.
		/// </summary>
		public List<PCustomDataType.PEquipAppraise> appraiseAttr = new List<PCustomDataType.PEquipAppraise>();
		public List<PCustomDataType.PEquipAppraise> holyAppraiseAttr = new List<PCustomDataType.PEquipAppraise>();
		public byte transLvl;
		public ushort transExp;
		public uint price;
		public byte remainTime;
		/// <summary>
		/// attentionNum is a signed int, while the other numeric fields are unsigned.
		/// </summary>
		public int attentionNum;
		public byte status;
		public uint id;
		/// <summary>
		/// The single bool is the last field of each entry.
		/// </summary>
		public bool isAttention;

		/// <summary>
		/// The read starts with goodsId and the two nested lists, each with its own count prefix.
		/// Then come the scalars in this order: transLvl, transExp, price, remainTime,
		/// attentionNum, status, id, isAttention. Example: an entry with 2 appraises and 0 holy
		/// appraises reads goodsId, count 2, two PEquipAppraise, count 0, and then the scalars.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			goodsId = Proto.proto_util.readUInt(msdata);
			PCustomDataType.PEquipAppraise.readLoop(msdata, appraiseAttr);
			PCustomDataType.PEquipAppraise.readLoop(msdata, holyAppraiseAttr);
			transLvl = Proto.proto_util.readUByte(msdata);
			transExp = Proto.proto_util.readUShort(msdata);
			price = Proto.proto_util.readUInt(msdata);
			remainTime = Proto.proto_util.readUByte(msdata);
			attentionNum = Proto.proto_util.readInt(msdata);
			status = Proto.proto_util.readUByte(msdata);
			id = Proto.proto_util.readUInt(msdata);
			isAttention = Proto.proto_util.readBool(msdata);
		}

		/// <summary>
		/// write emits the exact field order that read consumes, nested lists included.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, goodsId);
			PCustomDataType.PEquipAppraise.writeLoop(msdata, appraiseAttr);
			PCustomDataType.PEquipAppraise.writeLoop(msdata, holyAppraiseAttr);
			Proto.proto_util.writeUByte(msdata, transLvl);
			Proto.proto_util.writeUShort(msdata, transExp);
			Proto.proto_util.writeUInt(msdata, price);
			Proto.proto_util.writeUByte(msdata, remainTime);
			Proto.proto_util.writeInt(msdata, attentionNum);
			Proto.proto_util.writeUByte(msdata, status);
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeBool(msdata, isAttention);
		}

		/// <summary>
		/// Entries are appended to p after a short count. Because of the nested lists, each entry's
		/// size depends on its own counts.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PAuctionHouse> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PAuctionHouse tmp = new PAuctionHouse();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		/// <summary>
		/// The count is written as a short, and each entry is then written with both of its nested
		/// lists.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PAuctionHouse> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}
	}
}
