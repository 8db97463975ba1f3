/*
 * Holds one enchant entry of four scalars. write emits them as type, isPerc, val, color, and read
 * takes them back in the same order. PWardrobe serializes its enchantAttr and recastAttr lists
 * through readLoop and writeLoop here. Because every field is a value type, ShallowCopy and
 * DeepCopy both give a copy independent of the original.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PWardrobeEnchant
	{
		//protocol define variable
		public byte	type;	//类型
		public bool	isPerc;	//是否百分比
		public uint	val;	//值
		public byte	color;	//颜色

		public PWardrobeEnchant()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			isPerc = proto_util.readBool(msdata);
			val = proto_util.readUInt(msdata);
			color = proto_util.readUByte(msdata);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeBool(msdata, isPerc);
			proto_util.writeUInt(msdata, val);
			proto_util.writeUByte(msdata, color);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PWardrobeEnchant> p)
		{
			// The short prefix gives how many entries follow; each one is decoded into a fresh
			// instance and appended, and a zero or negative count adds none.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PWardrobeEnchant v = new PWardrobeEnchant();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PWardrobeEnchant> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWardrobeEnchant v in p)
				v.write(msdata);
		}

		public PWardrobeEnchant ShallowCopy()
        {
            return (PWardrobeEnchant)MemberwiseClone();
        }

		public PWardrobeEnchant DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// Rewinds so read starts at the first byte that write produced.
			stream.Position = 0;

			PWardrobeEnchant tt = new PWardrobeEnchant();
			tt.read(stream);
			return tt;
		}
	}
}
