/*
 * Reads and writes one record to and from a binary MemoryStream through proto_util, with its roles
 * stored as a nested PPayRankRole list. read and write walk the same fields in the same order, so
 * the two must change together or every later field shifts. readLoop and writeLoop frame a list as
 * a 16-bit count followed by that many records. DeepCopy reuses write and then read to build an
 * independent copy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    [System.Serializable]
	public class PPayRankActivity
	{
		public uint id;
		public byte type;
		public ulong myDiam;
		public string name = string.Empty;
		public uint startTime;
		public uint endTime;
		public string desc = string.Empty;
		public List<PPayRankRole> list = new List<PPayRankRole>();
		public PPayRankActivity()
		{
		}

		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			type = proto_util.readUByte(msdata);
			myDiam = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			startTime = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			desc = proto_util.readString(msdata);
			// The nested roles come last and are appended to list, so reading into an instance
			// that already holds roles keeps the earlier ones.
			PPayRankRole.readLoop(msdata,list);
		}

		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, type);
			proto_util.writeULong(msdata, myDiam);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, startTime);
			proto_util.writeUInt(msdata, endTime);
			proto_util.writeString(msdata, desc);
			PPayRankRole.writeLoop(msdata,list);
		}

		public static void readLoop(MemoryStream msdata,List<PPayRankActivity> p)
		{
			short len = proto_util.readShort(msdata);
			for (int i = 0; i < len; i++)
			{
				PPayRankActivity pcd = new PPayRankActivity();
				pcd.read(msdata);
				p.Add(pcd);
			}
		}

		public static void writeLoop(MemoryStream msdata,List<PPayRankActivity> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PPayRankActivity pcd in p)
			{
				pcd.write(msdata);
			}
		}

		public PPayRankActivity ShallowCopy()
		{
			return (PPayRankActivity)this.MemberwiseClone();
		}

		public PPayRankActivity DeepCopy()
		{
			MemoryStream tempStream = new MemoryStream();
			this.write(tempStream);
			tempStream.Position = 0;
			PPayRankActivity temp =new PPayRankActivity();
			temp.read(tempStream);
			return temp;
		}
	}
}
