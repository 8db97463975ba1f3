/*
 * Encodes and decodes a three-field record (id, name and a 64-bit fight value) through proto_util
 * on a MemoryStream, with lists framed by a 16-bit count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPkRoom
	{
		public uint id;
		public string name = string.Empty;
		public ulong fightPoint;
		public PPkRoom()
		{
		}

		public void read(MemoryStream msdata)
		{
			// The field order id, name, fightPoint must match write, and changing one method
			// without the other misaligns the stream for every record that follows.
			id = proto_util.readUInt(msdata);
			name = proto_util.readString(msdata);
			fightPoint = proto_util.readULong(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeULong(msdata, fightPoint);
		}

		public static void readLoop(MemoryStream msdata,List<PPkRoom> p)
		{
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPkRoom pcd = new PPkRoom();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPkRoom> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPkRoom pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPkRoom ShallowCopy()
		{
			// All fields are values or strings, so the clone shares no mutable state with the
			// original.
			return (PPkRoom)this.MemberwiseClone();
		}

		public PPkRoom DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			tempStream.Position = 0;
			PPkRoom temp =new PPkRoom();
			temp.read(tempStream);
			return temp;
		}
	}
}
