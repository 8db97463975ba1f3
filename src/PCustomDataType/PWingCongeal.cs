/*
 * Holds one part record: an id, a level byte and a list of PKeyValue attribute increases. It is
 * encoded in declaration order, with the list count-prefixed by PKeyValue's own loop helpers.
 * readLoop and writeLoop wrap records the same way. DeepCopy gives an independent list by
 * serializing and reading back into a fresh instance.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	[Serializable]
	public class PWingCongeal
	{
		//protocol define variable
		public uint	id;	//部件ID
		public byte	lvl;	//等级
		/// <summary>
		/// read appends to this list without clearing it, so reusing one instance for a second read
		/// keeps the old entries.
		/// </summary>
		public List<PKeyValue> attrList = new List<PKeyValue>();	//属性增加值列表

		public PWingCongeal()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			lvl = proto_util.readUByte(msdata);
			PKeyValue.readLoop(msdata, attrList);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, lvl);
			PKeyValue.writeLoop(msdata, attrList);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PWingCongeal> p)
		{
			// Each of the n records is decoded into a new instance and appended; a zero or
			// negative n adds none.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PWingCongeal v = new PWingCongeal();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PWingCongeal> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWingCongeal v in p)
				v.write(msdata);
		}

		/// <summary>
		/// The copy shares attrList with the original.
		/// </summary>
		public PWingCongeal ShallowCopy()
        {
            return (PWingCongeal)MemberwiseClone();
        }

		public PWingCongeal DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;

			PWingCongeal tt = new PWingCongeal();
			tt.read(stream);
			return tt;
		}
	}
}
