/*
 * Holds a weapon record and encodes it positionally to and from a MemoryStream. The encoded order
 * differs from the declaration order: eatList is declared before refineLvl and isEquip, but read
 * and write both handle it last. Anyone reordering fields must follow the read and write bodies,
 * not the declarations. The loop helpers add a short count, and DeepCopy round-trips through the
 * same codec.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PWeapon
	{
		//protocol define variable
		public uint	id;	//神兵ID
		public byte	grade;	//神兵阶级
		public byte	forgeLvl;	//神兵淬炼水平
		public uint	forgeExp;	//神兵淬炼经验
		/// <summary>
		/// Encoded after isEquip, as the final item of the record, not at this position.
		/// </summary>
		public List<uint> eatList = new List<uint>();	//火魂吞噬列表
		public byte	refineLvl;	//火魂吞噬次数
		public byte	isEquip;	//是否穿戴

		public PWeapon()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			grade = proto_util.readUByte(msdata);
			forgeLvl = proto_util.readUByte(msdata);
			forgeExp = proto_util.readUInt(msdata);
			// refineLvl and isEquip come before eatList, matching the order write uses; swapping
			// either side alone misreads every later value.
			refineLvl = proto_util.readUByte(msdata);
			isEquip = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata, eatList);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, grade);
			proto_util.writeUByte(msdata, forgeLvl);
			proto_util.writeUInt(msdata, forgeExp);
			proto_util.writeUByte(msdata, refineLvl);
			proto_util.writeUByte(msdata, isEquip);
			proto_util.writeLoopUInt(msdata, eatList);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PWeapon> p)
		{
			// Reads the record count; each record is decoded in turn and appended, and a zero or
			// negative count adds nothing.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PWeapon v = new PWeapon();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PWeapon> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWeapon v in p)
				v.write(msdata);
		}

		/// <summary>
		/// The copy shares the eatList instance with the original, so adding to one list shows in
		/// both.
		/// </summary>
		public PWeapon ShallowCopy()
        {
            return (PWeapon)MemberwiseClone();
        }

		public PWeapon DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;

			PWeapon tt = new PWeapon();
			tt.read(stream);
			return tt;
		}

	}

}
