/*
 * Converts one record of an id and two 64-bit values between objects and a proto_util binary
 * stream, and readLoop and writeLoop handle lists behind a 16-bit count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPetHp
	{
		public uint id;
		public ulong hp;
		public ulong hpFull;
		public PPetHp()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			// hp is read before hpFull, as in write, and swapping the order on one side only would
			// exchange the two values without any error.
			hp = proto_util.readULong(msdata);
			hpFull = proto_util.readULong(msdata);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeULong(msdata, hp);
			proto_util.writeULong(msdata, hpFull);
		}

		public static void readLoop(MemoryStream msdata,List<PPetHp> p)
		{
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPetHp pcd = new PPetHp();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPetHp> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPetHp pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPetHp ShallowCopy()
		{
			return (PPetHp)this.MemberwiseClone();
		}

		public PPetHp DeepCopy()
		{
			// All fields are values, so this round trip gives the same result as ShallowCopy, only
			// by way of the stream.
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			tempStream.Position = 0;
			PPetHp temp =new PPetHp();
			temp.read(tempStream);
			return temp;
		}
	}
}
