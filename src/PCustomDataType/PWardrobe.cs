/*
 * Holds one wardrobe record and converts it to and from a MemoryStream in a fixed field order.
 * read and write go through the same sequence of scalars and three count-prefixed lists. The two
 * enchant lists are handled by PWardrobeEnchant and the pour slots by proto_util. readLoop and
 * writeLoop wrap that per-record codec with a short count, and DeepCopy reuses it as a round trip.
 * A field added to read must therefore be added to write at the same position, and the reverse.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PWardrobe
	{
		//protocol define variable
		public uint	id;	//衣橱ID
		public byte	type;	//衣橱类型
		public bool	isEquip;	//是否装备
		public uint	expire;	//超时时间
		public byte	strenLvl;	//强化等级
		public uint	strenExp;	//强化经验
		/// <summary>
		/// Initialized here so read can append into it; read does not clear it, so calling read
		/// twice on the same object accumulates entries.
		/// </summary>
		public List<PWardrobeEnchant> enchantAttr = new List<PWardrobeEnchant>();	//附魔属性列表
		public List<ushort> pourList = new List<ushort>();	//倾注槽列表
		public ushort	recastLvl;	//重塑等级
		public uint	recastExp;	//重塑经验
		public List<PWardrobeEnchant> recastAttr = new List<PWardrobeEnchant>();	//重塑附魔属性列表
		public byte	dyeMulti;	//染色数量

		public PWardrobe()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			isEquip = proto_util.readBool(msdata);
			expire = proto_util.readUInt(msdata);
			strenLvl = proto_util.readUByte(msdata);
			strenExp = proto_util.readUInt(msdata);
			// Appends to enchantAttr rather than replacing it, and consumes its own count prefix
			// before the pour slots that follow.
			PWardrobeEnchant.readLoop(msdata, enchantAttr);
			proto_util.readLoopUShort(msdata, pourList);
			recastLvl = proto_util.readUShort(msdata);
			recastExp = proto_util.readUInt(msdata);
			PWardrobeEnchant.readLoop(msdata, recastAttr);
			dyeMulti = proto_util.readUByte(msdata);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, type);
			proto_util.writeBool(msdata, isEquip);
			proto_util.writeUInt(msdata, expire);
			proto_util.writeUByte(msdata, strenLvl);
			proto_util.writeUInt(msdata, strenExp);
			PWardrobeEnchant.writeLoop(msdata, enchantAttr);
			proto_util.writeLoopUShort(msdata, pourList);
			proto_util.writeUShort(msdata, recastLvl);
			proto_util.writeUInt(msdata, recastExp);
			PWardrobeEnchant.writeLoop(msdata, recastAttr);
			proto_util.writeUByte(msdata, dyeMulti);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PWardrobe> p)
		{
			// A zero or negative count reads nothing; decoded records are appended after whatever
			// p already holds.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PWardrobe v = new PWardrobe();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PWardrobe> p)
		{
			// The count is cast to short, so the prefix only matches p when it has at most 32767
			// records.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWardrobe v in p)
				v.write(msdata);
		}

		/// <summary>
		/// MemberwiseClone copies the list references, so the copy and the original share
		/// enchantAttr, pourList and recastAttr.
		/// </summary>
		public PWardrobe ShallowCopy()
        {
            return (PWardrobe)MemberwiseClone();
        }

		public PWardrobe DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// Rewinds to the first written byte; without this, read would start at the end of the
			// stream where there is nothing left to read.
			stream.Position = 0;

			PWardrobe tt = new PWardrobe();
			tt.read(stream);
			return tt;
		}

	}
}
