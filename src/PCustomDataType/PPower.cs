/*
 * Reads and writes one eight-field numeric record through proto_util, mixing 32-bit, 8-bit and
 * 16-bit values in a fixed order. read and write must list the fields the same way, because the
 * stream has no tags. readLoop and writeLoop carry lists behind a 16-bit count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPower
	{
		public uint id;
		public uint powerId;
		public uint count;
		public byte repos;
		public byte pos;
		public ushort level;
		public uint exp;
		public uint fight;
		public PPower()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			powerId = proto_util.readUInt(msdata);
			count = proto_util.readUInt(msdata);
			// repos and pos are single bytes and level is a ushort, so changing a field's type
			// here changes how many bytes are consumed and shifts exp and fight.
			repos = proto_util.readUByte(msdata);
			pos = proto_util.readUByte(msdata);
			level = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			fight = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, powerId);
			proto_util.writeUInt(msdata, count);
			proto_util.writeUByte(msdata, repos);
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUShort(msdata, level);
			proto_util.writeUInt(msdata, exp);
			proto_util.writeUInt(msdata, fight);
		}

		public static void readLoop(MemoryStream msdata,List<PPower> p)
		{
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPower pcd = new PPower();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPower> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPower pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPower ShallowCopy()
		{
			return (PPower)this.MemberwiseClone();
		}

		public PPower DeepCopy()
		{
			// write and then read on a fresh stream yields a new PPower with equal field values.
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			tempStream.Position = 0;
			PPower temp =new PPower();
			temp.read(tempStream);
			return temp;
		}
	}
}
