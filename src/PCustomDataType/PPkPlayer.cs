/*
 * Serializes one record of identity, appearance ids, a 64-bit fight value and a win counter to and
 * from a MemoryStream through proto_util. read mirrors write field for field, and readLoop and
 * writeLoop extend that to lists with a leading 16-bit count. Every field is a value or an
 * immutable string, so ShallowCopy already gives an independent copy, and DeepCopy reaches the
 * same state through a stream round trip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPkPlayer
	{
		public ulong id;
		public string name = string.Empty;
		public ushort lvl;
		public byte job;
		public uint weapon;
		public uint fashion;
		public uint wing;
		public ulong fightPoint;
		public uint win;
		public PPkPlayer()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			lvl = proto_util.readUShort(msdata);
			job = proto_util.readUByte(msdata);
			weapon = proto_util.readUInt(msdata);
			fashion = proto_util.readUInt(msdata);
			wing = proto_util.readUInt(msdata);
			fightPoint = proto_util.readULong(msdata);
			win = proto_util.readUInt(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUInt(msdata, weapon);
			proto_util.writeUInt(msdata, fashion);
			proto_util.writeUInt(msdata, wing);
			proto_util.writeULong(msdata, fightPoint);
			proto_util.writeUInt(msdata, win);
		}

		public static void readLoop(MemoryStream msdata,List<PPkPlayer> p)
		{
			// Each pass builds a fresh PPkPlayer, so the records in p never share state, and p is
			// appended to, not cleared.
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPkPlayer pcd = new PPkPlayer();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPkPlayer> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPkPlayer pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPkPlayer ShallowCopy()
		{
			return (PPkPlayer)this.MemberwiseClone();
		}

		public PPkPlayer DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			// Rewinding makes read start at the first written byte, not at the stream's current
			// position.
			tempStream.Position = 0;
			PPkPlayer temp =new PPkPlayer();
			temp.read(tempStream);
			return temp;
		}
	}
}
