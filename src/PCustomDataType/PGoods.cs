// Written from the callers: only the fields they use; on the wire in the order declared here.
using System.IO;
using System.Collections.Generic;

namespace PCustomDataType
{
	/// <summary>
	/// Carries one goods record with two nested lists, equip and starSoul. Each list is written as
	/// its own run inside the record.
	/// </summary>
	public class PGoods
	{
		public uint goodsId;
		public ushort count;
		public List<PCustomDataType.PEquip> equip = new List<PCustomDataType.PEquip>();
		public uint id;
		public byte pos;
		public uint praise;
		public uint expire;
		public byte set;
		public List<PCustomDataType.PStarSoul> starSoul = new List<PCustomDataType.PStarSoul>();
		public uint auctionTime;

		public void read(MemoryStream msdata)
		{
			goodsId = Proto.proto_util.readUInt(msdata);
			count = Proto.proto_util.readUShort(msdata);
			// The equip list sits between count and id, so a reader must finish every equip entry
			// before it reaches id.
			PCustomDataType.PEquip.readLoop(msdata, equip);
			id = Proto.proto_util.readUInt(msdata);
			pos = Proto.proto_util.readUByte(msdata);
			praise = Proto.proto_util.readUInt(msdata);
			expire = Proto.proto_util.readUInt(msdata);
			set = Proto.proto_util.readUByte(msdata);
			PCustomDataType.PStarSoul.readLoop(msdata, starSoul);
			auctionTime = Proto.proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			Proto.proto_util.writeUInt(msdata, goodsId);
			Proto.proto_util.writeUShort(msdata, count);
			PCustomDataType.PEquip.writeLoop(msdata, equip);
			Proto.proto_util.writeUInt(msdata, id);
			Proto.proto_util.writeUByte(msdata, pos);
			Proto.proto_util.writeUInt(msdata, praise);
			Proto.proto_util.writeUInt(msdata, expire);
			Proto.proto_util.writeUByte(msdata, set);
			PCustomDataType.PStarSoul.writeLoop(msdata, starSoul);
			Proto.proto_util.writeUInt(msdata, auctionTime);
		}

		public static void readLoop(MemoryStream msdata, List<PGoods> p)
		{
			short n = Proto.proto_util.readShort(msdata);
			for (int i = 0; i < n; ++i)
			{
				PGoods tmp = new PGoods();
				tmp.read(msdata);
				p.Add(tmp);
			}
		}

		public static void writeLoop(MemoryStream msdata, List<PGoods> p)
		{
			Proto.proto_util.writeShort(msdata, (short)p.Count);
			foreach (var item in p) item.write(msdata);
		}

		/// <summary>
		/// MemberwiseClone copies the field values, so the clone shares the same equip and starSoul
		/// list objects with this instance. Adding to one list shows in both.
		/// </summary>
		public PGoods ShallowCopy()
		{
			return (PGoods)MemberwiseClone();
		}

		/// <summary>
		/// Round-trips this instance through a new MemoryStream. write serializes every field,
		/// Position is reset to 0 because writing leaves it at the end, and read fills a fresh
		/// PGoods. The copy's lists are new objects, so it shares no list with the original.
		/// </summary>
		public PGoods DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PGoods copy = new PGoods();
			copy.read(stream);
			return copy;
		}
	}
}
