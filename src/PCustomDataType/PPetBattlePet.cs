/*
 * Reads and writes one small record of five fixed-width numeric fields through proto_util, and
 * serves as the element type of PPetBattleInfo.petList. It holds no references, so ShallowCopy and
 * DeepCopy both give independent objects with equal values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPetBattlePet
	{
		public uint petId;
		public byte quality;
		public ushort lvl;
		public byte state;
		public byte seq;
		public PPetBattlePet()
		{
		}

		public void read(MemoryStream msdata)
		{
			petId = proto_util.readUInt(msdata);
			quality = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			state = proto_util.readUByte(msdata);
			seq = proto_util.readUByte(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, petId);
			proto_util.writeUByte(msdata, quality);
			proto_util.writeUShort(msdata, lvl);
			proto_util.writeUByte(msdata, state);
			proto_util.writeUByte(msdata, seq);
		}

		public static void readLoop(MemoryStream msdata,List<PPetBattlePet> p)
		{
			// The count is read as a signed 16-bit value, so a stream that writeLoop wrote with 3
			// pets yields three new objects, appended to p in stream order.
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPetBattlePet pcd = new PPetBattlePet();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPetBattlePet> p)
		{
			// Count is cast to short before writing, the same width readLoop expects.
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPetBattlePet pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPetBattlePet ShallowCopy()
		{
			return (PPetBattlePet)this.MemberwiseClone();
		}

		public PPetBattlePet DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			tempStream.Position = 0;
			PPetBattlePet temp =new PPetBattlePet();
			temp.read(tempStream);
			return temp;
		}
	}
}
