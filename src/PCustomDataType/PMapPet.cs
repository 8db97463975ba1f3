/*
 * Carries one map pet's id, model, quality, health and name and moves it through a MemoryStream
 * with proto_util. write and read handle the six fields in the same fixed order, so any change
 * must be made at the same position in both. readLoop and writeLoop frame a list as a short count
 * followed by the items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	[Serializable]
	public class PMapPet
	{
		//	宠物id
		public uint id;

		//	模型id
		public uint modelId;

		//	品质
		public byte quality;

		//	当前血量
		public ulong hp;

		//	满血
		public ulong hpFull;

		//	宠物名字
		public string name = string.Empty;

		public PMapPet ()
		{
		}

		public void read (MemoryStream msdata)
		{
			id = proto_util.readUInt (msdata);
			modelId = proto_util.readUInt (msdata);
			quality = proto_util.readUByte (msdata);
			hp = proto_util.readULong (msdata);
			hpFull = proto_util.readULong (msdata);
			name = proto_util.readString (msdata);
		}

		public void write (MemoryStream msdata)
		{
			proto_util.writeUInt (msdata, id);
			proto_util.writeUInt (msdata, modelId);
			proto_util.writeUByte (msdata, quality);
			proto_util.writeULong (msdata, hp);
			proto_util.writeULong (msdata, hpFull);
			proto_util.writeString (msdata, name);
		}

		/// <summary>
		/// Appends to p without clearing it; a count of zero or below adds nothing.
		/// </summary>
		public static void readLoop (MemoryStream msdata, List<PMapPet> p)
		{
			int count = proto_util.readShort (msdata);
			for (int i = 0; i < count; i ++) {
				PMapPet lp = new PMapPet ();
				lp.read (msdata);
				p.Add (lp);
			}
		}

		public static void writeLoop (MemoryStream msdata, List<PMapPet> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PMapPet i in p) {
				i.write (msdata);
			}
		}

		public PMapPet ShallowCopy ()
		{
			return (PMapPet)MemberwiseClone ();
		}

		/// <summary>
		/// Clones by writing into a scratch stream, rewinding to 0 so read starts at the first
		/// field, and reading into a new object.
		/// </summary>
		public PMapPet DeepCopy ()
		{
			MemoryStream ms = new MemoryStream ();
			write (ms);
			ms.Position = 0;
			PMapPet copy = new PMapPet ();
			copy.read (ms);
			return copy;
		}
	}
}
