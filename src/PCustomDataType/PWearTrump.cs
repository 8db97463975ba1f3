using System.Collections.Generic;
using System.IO;
using System;

using Proto;

namespace PCustomDataType {
	/// <summary>
	/// Worn treasure slot: id, location and wear position. Not marked Serializable and has no copy
	/// helpers, unlike the other records here.
	/// </summary>
	public class PWearTrump
	{
		//protocol define variable
		public uint	id;	//法宝ID
		public byte	location;	//对应武将位置
		public byte	pos;	//对应穿戴位置

		public PWearTrump()
		{
		} 

		//read struct from stream
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			location = proto_util.readUByte(msdata);
			pos = proto_util.readUByte(msdata);
		}

		//write struct to stream
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, location);
			proto_util.writeUByte(msdata, pos);
		}

		//read list from stream
		public static void readLoop(MemoryStream msdata, List<PWearTrump> p)
		{
			// Entries are appended to p; a zero or negative count adds none.
			short n = proto_util.readShort(msdata);
			for(int i=0; i < n; i++)
			{
				PWearTrump v = new PWearTrump();
				v.read(msdata);
				p.Add(v);
			}
		}

		//write list to stream
		public static void writeLoop(MemoryStream msdata, List<PWearTrump> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PWearTrump v in p)
				v.write(msdata);
		}

	}

}
