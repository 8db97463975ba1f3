/*
 * Converts one record of a 64-bit id, a type byte, a pet id and two uint coordinates between
 * objects and a proto_util binary stream. readLoop and writeLoop handle lists with a leading
 * 16-bit count. Every field is a value type, so both copy methods produce independent objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPullObject
	{
		public ulong id;
		public byte type;
		public uint petId;
		public uint x;
		public uint y;
		public PPullObject()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			type = proto_util.readUByte(msdata);
			petId = proto_util.readUInt(msdata);
			x = proto_util.readUInt(msdata);
			y = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUInt(msdata, petId);
			proto_util.writeUInt(msdata, x);
			proto_util.writeUInt(msdata, y);
		}

		public static void readLoop(MemoryStream msdata,List<PPullObject> p)
		{
			// A count of 2 reads two records back to back and appends both to p in order, while a
			// count of 0 or below reads nothing more.
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPullObject pcd = new PPullObject();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPullObject> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPullObject pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPullObject ShallowCopy()
		{
			return (PPullObject)this.MemberwiseClone();
		}

		public PPullObject DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			tempStream.Position = 0;
			PPullObject temp =new PPullObject();
			temp.read(tempStream);
			return temp;
		}
	}
}
